using UnityEngine;

/// <summary>
/// ゲームコントローラの基底クラス.
/// アプリ共通の設定と、UIからSendMessageで呼ばれるコールバックを持つ.
/// </summary>
public class GameControllerBase : MonoBehaviour
{
	/// <summary>
	/// 配信するマーケット.
	/// </summary>
	public enum MARKET
	{
		GOOGLE_PLAY,
		APP_STORE,
		AU_ONE,
		T_STORE,
	}

	/// <summary>
	/// Facebookへの投稿内容.
	/// </summary>
	[System.Serializable]
	public class FacebookInfo
	{
		public string LinkName		= string.Empty;
		public string LinkURL		= string.Empty;
		public string Description	= string.Empty;
		public string PictureURL	= string.Empty;
	}

	/// <summary>
	/// ランキングの設定.
	/// </summary>
	[System.Serializable]
	public class RankingModeInfo
	{
		public int								APP_ID			= 1;
		public RankingController.RANKING_TYPE	Type			= RankingController.RANKING_TYPE.HIGH_SCORE;
		public RankingController.SCORE_CONDITION	Condition	= RankingController.SCORE_CONDITION.HIGHSCORE;
		public RankingController.ORDER_TYPE		Order			= RankingController.ORDER_TYPE.DESC;
		public int								RankingReadNum	= 100;
	}

	// 現在のゲームコントローラ.
	public static GameControllerBase BaseInstance;

	// 横画面か.
	public bool				LandscapeMode	= false;
	// 広告が上に出るか.
	public bool				AddisUp			= false;
	// ステージセレクトを使うか.
	public bool				UseStageSelect	= true;
	// あそびかたのページ数.
	public int				HowToPanelNum	= 3;
	// サウンドの一覧.
	public SoundList		SoundList;
	// メニューのBGM.
	public string			MenuBGM_Key		= "TITLE";
	// ランキングの設定.
	public RankingModeInfo	RankingMode		= new RankingModeInfo();
	// Facebookへの投稿内容.
	public FacebookInfo		Facebook		= new FacebookInfo();

	// SNSへの投稿メッセージ.
	protected string		m_TwitterMessage	= string.Empty;
	protected string		m_LineMessage		= string.Empty;
	protected string		m_WhatsAppMessage	= string.Empty;
	protected string		m_GooglePlusMessage	= string.Empty;

	public string TwitterMessage
	{
		get { return m_TwitterMessage; }
	}
	public string LineMessage
	{
		get { return m_LineMessage; }
	}
	public string WhatsAppMessage
	{
		get { return m_WhatsAppMessage; }
	}
	public string GooglePlusMessage
	{
		get { return m_GooglePlusMessage; }
	}

	/// <summary>
	/// 配信マーケットの種類.
	/// </summary>
	public static MARKET GetMarketKind()
	{
#if UNITY_IPHONE
		return MARKET.APP_STORE;
#else
		return MARKET.GOOGLE_PLAY;
#endif
	}

	/// <summary>
	/// APIに渡すマーケット名.
	/// </summary>
	public static string MarketName()
	{
		switch( GetMarketKind() )
		{
		case MARKET.APP_STORE:	return "appstore";
		case MARKET.AU_ONE:		return "auone";
		case MARKET.T_STORE:	return "tstore";
		}
		return "googleplay";
	}

	/// <summary>
	/// 表示用のハイスコア.
	/// </summary>
	public string RankingHighScore
	{
		get { return CreateDispRankingData( SaveData.SystemSaveData.CurrentRankingPoint ); }
	}

	/// <summary>
	/// ランキングで受信したスコアを表示用に復号する.
	/// </summary>
	public string CreateDispRankingData( int data )
	{
		return OnRequestDecordRankingRecieveData( data );
	}

	// SNS投稿メッセージの作成(ゲーム側で作る).
	protected virtual void OnRequestCreateTwitterMessage() {}
	protected virtual void OnRequestCreateResultTwitterMessage() {}
	protected virtual void OnRequestCreateLineMessage() {}
	protected virtual void OnRequestCreateResultLineMessage() {}
	protected virtual void OnRequestCreateWhatsAppMessage() {}
	protected virtual void OnRequestCreateResultWhatsAppMessage() {}
	protected virtual void OnRequestCreateGooglePlusMessage() {}
	protected virtual void OnRequestCreateResultGooglePlusMessage() {}
	protected virtual void OnRequestCreateFacebookInfo() {}
	protected virtual void OnRequestCreateResultFacebookInfo() {}

	// ゲーム開始ロゴがフェードアウトした時に呼ばれる.
	protected virtual void OnCompleteGameStartFadeOut() {}
	// ゲーム開始ロゴがフェードインした時に呼ばれる.
	protected virtual void OnCompleteGameStartFadeIn() {}
	// リトライボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected virtual void OnRequestRetryFadeStart() {}
	// リトライボタン押下によるフェードインが終わった時に呼ばれる.
	protected virtual void OnCompleteRetryFadeIn() {}
	// リトライボタン押下によるフェードアウトが終わった時に呼ばれる.
	protected virtual void OnCompleteRetryFadeOut() {}
	// タイトルボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected virtual void OnRequestTitleFadeStart() {}
	// タイトルボタン押下によるフェードアウトが終わった時に呼ばれる.
	protected virtual void OnCompleteTitleFadeOut() {}
	// ステージセレクトボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected virtual void OnRequestStageSelectFadeStart() {}
	// ポーズメニューの閉じるボタンが押された時に呼ばれる.
	protected virtual void OnRequestClosePauseMenu() {}

	// ステージセレクトボタン押下によるフェードアウトが終わった時に呼ばれる.
	// タイトルに戻る時と同じくゲームを片付けて、ステージセレクトを開く.
	protected virtual void OnCompleteStageSelectFadeOut()
	{
		OnCompleteTitleFadeOut();
		App.State.Change( ApplicationManager.STATE.STAGESELECT );
	}

	// 次のステージ(ゲームオーバー後・リザルトから)へのフェードアウトが始まる時に呼ばれる.
	// BGMはそのまま(ステージ開始時にワールドのBGMに替わる).
	protected virtual void OnRequestNextStageFadeStart()
	{
		Time.timeScale = 1f;
	}
	// 次のステージへのフェードアウトが終わった時に呼ばれる. リトライと同じく今のステージを片付ける.
	protected virtual void OnCompleteNextStageFadeOut()
	{
		OnCompleteRetryFadeOut();
	}
	// 次のステージへのフェードインが終わった時に呼ばれる.
	protected virtual void OnCompleteNextStageFadeIn()
	{
		OnCompleteRetryFadeIn();
	}

	// ランキング送信用データを作る(CurrentRankingPointに入れる).
	protected virtual void OnRequestCreateRankingSendData()
	{
		SaveData.SystemSaveData.CurrentRankingPoint = OnRequestEncordRankingSendData();
	}

	// ランキング送信用データの暗号化コールバック
	// 戻り値	： 暗号化したデータ
	protected virtual int OnRequestEncordRankingSendData()
	{
		return SaveData.SystemSaveData.CurrentRankingPoint;
	}
	// ランキング受信データの復号化コールバック
	// 引数　	： data 復号化元データ
	// 戻り値	： 復号化したデータ
	protected virtual string OnRequestDecordRankingRecieveData( int data )
	{
		return data.ToString();
	}
}
