using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class RankingController : MonoBehaviour {

	public enum ORDER_TYPE {
		ASC,
		DESC,
		MAX_NUM
	}

	public enum RANKING_TYPE {
		INCREMENT,				//加算
		HIGH_SCORE,				//ハイスコア
		MAX_NUM
	}

	public enum RANKING_TERM {
		TOTAL,					//グランド
		DAYLY,					//デイリー
		WEEKLY,					//ウィークリー
		MAX_NUM	
	}

	public enum SCORE_CONDITION {
		HIGHSCORE,
		BESTTIME,
		MAX_NUM
	}

	public static readonly int ERROR_SCORE = -1;

	private bool				m_IsSendSuccess         = false;		//サーバーに送信したかどうか
	private string 				m_EncryptedUniqueId		= null;			//ユニークＩｄ

	private JSONObject			m_JSONRankingData;						//ランキング取得用
	private JSONObject 			m_SendResponse;							//送信結果

	public bool IsSendSuccess {
		get{return m_IsSendSuccess;}
	}

    void Start () {
		//androidならhash値を取得する
		Native.getUserKey();
	}

    public void getUniqueId(string uniqueId)
    {
		m_EncryptedUniqueId = uniqueId;
	}

	public IEnumerator sendScore(string url,string userKey,string os,int appId,int rankingId,int rankingType,int score,
		int condition, string userName ,string data) {

		//送信前は失敗にしておく
		m_IsSendSuccess = false;

		//オフラインならキャンセル
		if(! Native.IsConnectedNetwork()) {
			yield break;
		}

		//サーバーにハイスコアを送信
		var form = new WWWForm();

		if(userKey == null) {
			userKey = string.Empty;
		}

		form.AddField( "user_key",		userKey				);
		form.AddField( "os", 			os					);
		form.AddField( "app_id", 		appId				);
		form.AddField( "ranking_id", 	rankingId			);
		form.AddField( "ranking_type",	rankingType			);
		form.AddField( "score_condition", condition			);
		form.AddField( "score", 		score				);
		form.AddField( "user_name",		userName			);
		form.AddField( "data", 			data				);
		
		//送信
		WWW www = new WWW(url, form);

		//通信開始
		Native.loadingStart();
		
		//終了してるかチェック
		yield return www;

		//送信結果を取得
		m_SendResponse = new JSONObject(www.text);
		if(www.error == null && m_SendResponse != null && m_SendResponse.GetField( "status" ) != null) {

			if(m_SendResponse.GetField( "status" ).b) {
				var user_name = SaveData.SystemSaveData.UserName;
				if(string.IsNullOrEmpty(user_name))
				{
					SaveData.SystemSaveData.UserName = m_SendResponse.GetField("userName").str;
				}
				//スコア送信成功
				m_IsSendSuccess = true;
			} else if(! m_SendResponse.GetField( "status" ).b && m_SendResponse.GetField( "message" ).str == "User name error") {
				//スコア送信失敗
				m_IsSendSuccess = false;
				
				Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			}

        } else {
            //通信に失敗した場合			
            m_IsSendSuccess = false;
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
        }

		//通信終了
		Native.loadingStop();

	}


	/// <summary>
	/// ランキングデータを取ってくる
	/// </summary>
	/// <returns>The ranking data.</returns>
	public IEnumerator GetRankingData(string url,string userKey,string os,int appId,int rankingId,int rankingType,string order,int limit) {

		//サーバーからランキングを取得
		var form = new WWWForm();
		
		if(userKey == null) {
			userKey = string.Empty;
		}

		form.AddField( "user_key", 		userKey				);
		form.AddField( "os", 			os					);
		form.AddField( "app_id", 		appId				);
		form.AddField( "ranking_id", 	rankingId			);
		form.AddField( "ranking_type", 	rankingType			);
		form.AddField( "ranking_term", 	(int)RANKING_TERM.TOTAL );	//ランキング期間タイプ　0total 1dayly 2weekly
		form.AddField( "order", 		order				);
		form.AddField( "limit", 		limit				);
		
		//送信
		WWW www = new WWW(url, form);

		//通信開始
		Native.loadingStart();
		
		//終了してるかチェック
		yield return www;

		//取得したランキングデータを保存
		m_JSONRankingData = new JSONObject(www.text);
		if(www.error == null && m_JSONRankingData != null && m_JSONRankingData.GetField("status") != null) {

			var rankingDataField = m_JSONRankingData.GetField("rankingData");
			var b = m_JSONRankingData.GetField("status").b
					&& rankingDataField.keys.Contains("rankingData");

			if(b) {
				var in_rankingData = rankingDataField.GetField("rankingData");
				Func<int,RankingData> GetIndexData = (ranking_index) => {
					RankingData data = new RankingData();
					var index_data = in_rankingData.GetField(ranking_index.ToString());
					if(index_data == null) return data;
					data.rank = ranking_index;
					data.name = index_data.GetField("userName").str;
					data.score = App.GameControl.CreateDispRankingData((int)index_data.GetField("score").n);
					data.track_record = index_data.GetField("data").str;
					return data;
				};

				int total_count = in_rankingData.keys.Count;

				List<RankingData> top_100_list = new List<RankingData>();
				int index = 1;
				while ( in_rankingData.keys.Contains(index.ToString()) && index <= 100 ) {
					top_100_list.Add( GetIndexData( index ) );
					index++;
				}

				// 自分の順位を取得
				RankingData my_ranking_data = new RankingData();
				List<RankingData> my_ranking_list = new List<RankingData>();

				int my_rank = 0;

				if(rankingDataField.keys.Contains( "userRanking" )) {
					my_rank = System.Convert.ToInt32(rankingDataField.GetField("userRanking").n);
					int start_index = Mathf.Max(my_rank-50,1);
					int end_index =  my_rank+50;

					my_ranking_data.rank = my_rank;

					if(my_rank == 1) {
						SaveData.SystemSaveData.TrackRecord = SaveData.TRACK_RECORD.MASTER;
						SaveData.Save();
					}

					for(int i = start_index; i < end_index; ++i){
						if(! in_rankingData.keys.Contains(i.ToString())) break;
						my_ranking_list.Add(GetIndexData(i));
						if(i == my_rank) {
							my_ranking_data = GetIndexData(i);
						}
					}
				}

				form = new WWWForm();
				form.AddField( "user_key", 		userKey				);
				form.AddField( "os", 			os					);
				form.AddField( "app_id", 		appId				);
				form.AddField( "ranking_id", 	rankingId			);
				form.AddField( "ranking_type", 	rankingType			);
				form.AddField( "ranking_term", 	(int)RANKING_TERM.WEEKLY );	//ランキング期間タイプ　0total 1dayly 2weekly
				form.AddField( "order", 		order				);
				form.AddField( "limit", 		limit				);

				www = new WWW(url, form);
				yield return www;

				List<RankingData> weekly_list = new List<RankingData>();

				m_JSONRankingData = new JSONObject(www.text);		
				rankingDataField = m_JSONRankingData.GetField("rankingData");
				b = www.error == null && m_JSONRankingData.GetField("status") != null && m_JSONRankingData.GetField("status").b
						&& rankingDataField.keys.Contains("rankingData");

				if(b) {
					in_rankingData = rankingDataField.GetField("rankingData");
					
					int weekly_my_rank = rankingDataField.keys.Contains( "userRanking" ) ? System.Convert.ToInt32(rankingDataField.GetField("userRanking").n) : 0;
					if(0 < weekly_my_rank && weekly_my_rank <= 10 ){
						SaveData.TRACK_RECORD track_record_temp = (SaveData.TRACK_RECORD)weekly_my_rank;
						if(track_record_temp < SaveData.SystemSaveData.TrackRecord 
							|| SaveData.SystemSaveData.TrackRecord == SaveData.TRACK_RECORD.NONE) {
							SaveData.SystemSaveData.TrackRecord = track_record_temp;
							SaveData.Save();
						}
					}

					index = 1;
					while ( in_rankingData.keys.Contains(index.ToString()) && index <= 100 ) {
						weekly_list.Add( GetIndexData(index) );
						index++;
					}
				}

				//ユーザーランキング情報が取得できていなくても、空のデータで更新する
				App.UI.Ranking.UpdateRanking( ref my_ranking_data, weekly_list, top_100_list, my_ranking_list, total_count ); //ランキング情報を更新する
            } else if(!Property.release) {

				List<RankingData> grand_list = new List<RankingData>();
				int ranking_num = UnityEngine.Random.Range(0,100);
				for(int i = 0; i < ranking_num; i++) {	//ランキング情報がなかったので、ダミーデータを生成して更新
					//ランダムでグランドランキングデータを作成
					RankingData data = new RankingData();
					data.rank = i+1;
					data.name = "WWWWW" + UnityEngine.Random.Range(0,1000).ToString();
					data.score = UnityEngine.Random.Range(0,9999999).ToString();
					data.track_record = UnityEngine.Random.Range(0,10).ToString();
					grand_list.Add(data);
				}
				List<RankingData> weekly_list = new List<RankingData>();
				ranking_num = UnityEngine.Random.Range(0,100);
				for(int i = 0; i < ranking_num; i++) {	//ランキング情報がなかったので、ダミーデータを生成して更新
					RankingData data = new RankingData();
					data.rank = i+1;
					data.name = "WWWWW" + UnityEngine.Random.Range(0,1000).ToString();
					data.score = UnityEngine.Random.Range(0,9999999).ToString();
					data.track_record = UnityEngine.Random.Range(0,10).ToString();
					weekly_list.Add(data);
				}


				List<RankingData> my_rank_list = new List<RankingData>();
				ranking_num = UnityEngine.Random.Range(0,100);
				int rank_start = UnityEngine.Random.Range(0,9900);
				for(int i = 0; i < ranking_num; i++) {	//ランキング情報がなかったので、ダミーデータを生成して更新
					RankingData data = new RankingData();
					data.rank = i+rank_start+1;
					data.name = "WWWWW" + UnityEngine.Random.Range(0,1000).ToString();
					data.score = UnityEngine.Random.Range(0,9999999).ToString();
					data.track_record = UnityEngine.Random.Range(0,10).ToString();
					my_rank_list.Add(data);
				}

				int my_rank = UnityEngine.Random.Range(1,100);

				if(App.UI.Ranking != null) {
					RankingData my_rank_data = new RankingData();
					my_rank_data.rank = my_rank;
					my_rank_data.name = SaveData.SystemSaveData.UserName;
					my_rank_data.score = "12345678";
					my_rank_data.track_record = UnityEngine.Random.Range(0,10).ToString();
					App.UI.Ranking.UpdateRanking(ref my_rank_data, grand_list,weekly_list, my_rank_list,5463);
				}
			}
		} else {
			//通信に失敗した場合
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
					App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));

		}

		//通信終了
		Native.loadingStop();
	}

    public void sendScoreData(string userKey,int score,string userName,string data)
    {
        //プラットフォームに合わせてOsを設定する
        string Os = string.Empty;
        #if UNITY_ANDROID
		Os = "android";
        #elif UNITY_IPHONE
		Os = "iOS";
        #endif

		var url = Property.ApiUrl;
		var mode_info = App.GameControl.RankingMode;

		StartCoroutine( sendScore(url + "ranking/send",userKey,Os,
			mode_info.APP_ID,0,(int)mode_info.Type,
			score,(int)mode_info.Condition,userName, data));
    }

    public void getData(string userKey,RANKING_TYPE type,ORDER_TYPE order,int limit)
    {
		string Os = string.Empty;

        #if UNITY_ANDROID
			Os = "android";
        #elif UNITY_IPHONE
			Os = "iOS";
        #endif
		var url = Property.ApiUrl;
		StartCoroutine( GetRankingData(url + "ranking/get", userKey, Os, App.GameControl.RankingMode.APP_ID, 0, (int)type, order.ToString(), limit) );
    }
	
	/// <summary>
	/// ユーザー名登録時　サーバーにスコア送信処理
	/// </summary>
	public void sendDataAndUserCreate(string userName) {
		this.sendScoreData(m_EncryptedUniqueId, SaveData.SystemSaveData.CurrentRankingPoint, userName ,((int)SaveData.SystemSaveData.TrackRecord).ToString() );
	}

	/// <summary>
	/// ゲームオーバー時にサーバーにランキング送信処理
	/// </summary>
	public void sendData() {
		this.sendScoreData(m_EncryptedUniqueId, SaveData.SystemSaveData.CurrentRankingPoint,SaveData.SystemSaveData.UserName ,((int)SaveData.SystemSaveData.TrackRecord).ToString() );
	}

	//トグルで選択されたランキングを取得
	public void getData() {
		var mode_info = App.GameControl.RankingMode;
		getData(m_EncryptedUniqueId, mode_info.Type, mode_info.Order, mode_info.RankingReadNum);
	}
}
