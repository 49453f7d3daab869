/*
 * Grants hint tickets for reviewing, sharing on social media or installing related apps, and
 * schedules a reminder notification whenever the app is paused. Every reward path ends in
 * AddReward, which raises CustomSaveData's hint count, saves it and shows a notice. The share flow
 * runs in order: SetSNSRewardMode stamps SNSPostDate when the share button is pressed, then
 * OnApplicationPause on resume checks how long the player was away and calls AddSNSReward, which
 * limits rewards to one per interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class RewardManager : Singleton<RewardManager> {
	
    public float                LocalPushNotificationIntervalDay;
	
    private bool                m_IsRewardDialogDisplayed	= false;		//リワードダイアログを表示中かどうか
	
    private bool                m_IsPushedSNSButton			= false;		//SNSのボタンが押されたか
	
    private static OnPressedOK  cd;

	/// <summary>
	/// SNSのフィードによるリワードを与えるまでの間隔
	/// </summary>
    public float                SNSFeedRewardIntervalDay            = 1;	  	//1 day
	
    /// <summary>
    /// SNSのフィードに成功した判定とする秒数
    /// </summary>
    public int                  SNSFeedRewardSuccessSeconds         = 20;   //20秒間にゲームから離れたら成功と判定

    /// <summary>
    /// Used as a divisor in ShowRewardDialog, so it must not be zero.
    /// </summary>
    public int                  RewardIntervalBootCount;	                //リワードダイアログ表示間隔の起動回数
    /// <summary>
    /// SNSのフィードボーナス回数
    /// </summary>
    public int                  RewardCountForSNSFeed               = 3;	
    public int                  RewardCountForReview                = 3;
    public int                  RewardCountForInstall               = 3;

    public bool ShowRewardDialog(OnPressedOK action) {

        // With an interval of 5, play counts 0, 5 and 10 qualify, but the flag limits the dialog
        // to once per instance; otherwise the action runs at once.
        if( SaveData.SystemSaveData.PlayCount % RewardIntervalBootCount == 0
            && !m_IsRewardDialogDisplayed ) {
			
            m_IsRewardDialogDisplayed = true;
            App.UI.Dialog.ShowOK(App.UI.GetGameMessage(Message.Game_msg.HINT_INSTALL), action);
            return true;
        }
		
        action.Invoke();
        return false;
    }
	
    /// <summary>
    /// 端末にインストール済みのアプリをカウントし、増えていたらリワードを付与する
    /// </summary>
    public void CheckInstalledPackage() {

        int count = Native.getInstalledBrarovikApplicationCount();

        // A stored 0 counts as a first run: the current count is recorded without a reward, even
        // if it is 0.
        if(SaveData.SystemSaveData.InstalledAppCount == 0)	//新規インストール時
        {
            SaveData.SystemSaveData.InstalledAppCount = count;	//たまたまパッケージが入っていた時にボーナスを与えないように初期値を入れておく
        }
        else if( count > SaveData.SystemSaveData.InstalledAppCount){
            // Only a rise over the stored count rewards. A drop leaves the stored value alone, so
            // reinstalling back up to it gives nothing.
            SaveData.SystemSaveData.InstalledAppCount = count;	//パッケージが入っていた時にボーナスを与えないように初期値を増やす
            AddReward(RewardCountForInstall,"install");			//指定された数分のチケットを取得
        }
        SaveData.Save();
    }
	
	
    //ローカル通知用
    public void OnApplicationPause( bool isPaused )
    {
        if( isPaused ) {
			
            // ローカル通知を登録する
            if(App.UI != null) {
                // Days become whole seconds, so 1.5 days gives 129600.
                int After = ((int)(LocalPushNotificationIntervalDay * 60 * 60 * 24));
                Native.registerLocalNotification(0,App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE), App.UI.GetGameMessage(Message.Game_msg.REMIND),After);
            }

        } else {

			// SNSボタンが押されてからゲームを開始するまでの時間が長ければリワードを付与する
			if((DateTime.Now - SaveData.SystemSaveData.SNSPostDate).TotalSeconds > SNSFeedRewardSuccessSeconds) {
				// With no pending share, SNSPostDate is MinValue and the elapsed time is huge, but
				// AddSNSReward returns early in that case.
				AddSNSReward();
			} else {
				// Returning too soon discards the pending share, so a later resume cannot reward
				// it.
				SaveData.SystemSaveData.SNSPostDate = DateTime.MinValue;
			}
		}
    }

    public void ShowReviewRewardDialog( float delay ,string message,System.Action action)
    {
        StartCoroutine( _ShowReviewRewardDialog( delay, message, action ) );
    }

    // コールバックで下記の処理を実行する
    private IEnumerator _ShowReviewRewardDialog( float delay ,string message,System.Action action)
    {
        // Only YES opens the store, rewards and runs the action; NO leaves the action uncalled.
        yield return new WaitForSeconds( delay );
		
		
        App.UI.Dialog.ShowYesNo(message,
            (DIALOG_BUTTON button) =>
            {
                if( button == DIALOG_BUTTON.YES )
                {
                    // マーケットアプリを開く
                    Application.OpenURL("market://details?id=" + Property.BundleIdentifier);
                    // レビューに対するリワードを付与する
                    AddReward(RewardCountForReview,"review");
			        action();
                }


            } );
    }
    public void ShowClearDialog( float delay ,string message,System.Action action)
    {
        StartCoroutine( _ShowClearDialog( delay, message, action ) );
    }
    
    // コールバックで下記の処理を実行する
    private IEnumerator _ShowClearDialog( float delay ,string message,System.Action action)
    {
        yield return new WaitForSeconds( delay );
        
        
        App.UI.Dialog.ShowYesNo(message,
                                (DIALOG_BUTTON button) =>
                                {
            if( button == DIALOG_BUTTON.YES )
            {
                // マーケットアプリを開く
                Application.OpenURL("market://details?id=" + Property.BundleIdentifier);
                // レビューに対するリワードを付与する
                AddReward(RewardCountForReview,"review");
				action();
            }
            // Unlike the review dialog, both answers continue with the action.
            if( button == DIALOG_BUTTON.NO )
            {
                action();
            }
            
            
        } );
    }

	
	/// <summary>
	/// SNSへシェアボタンが押された時に呼ぶ
	/// </summary>
	public void SetSNSRewardMode() {
		SaveData.SystemSaveData.SNSPostDate = DateTime.Now;
		SaveData.Save();
	}

	/// <summary>
	/// SNSを経由してシェアした状態によるリワードの付与を行う。前回の付与から一定間隔が経過していない場合は付与しない
	/// </summary>
	public void AddSNSReward() {

		// MinValue marks that no share is pending.
		if(SaveData.SystemSaveData.SNSPostDate == DateTime.MinValue) {
			return;
		}

		// The first share is rewarded without an interval check.
		if(SaveData.SystemSaveData.SNSRewardDate == DateTime.MinValue) {	//初めてのシェア
			SaveData.SystemSaveData.SNSRewardDate = DateTime.Now;
		} else {
			// The default of 1 day is 86400 seconds; a reward at 10:00 blocks resumes before 10:00
			// the next day and drops their pending share.
			int intervalSeconds = (int)(SNSFeedRewardIntervalDay * 60f * 60f * 24f);
			if((DateTime.Now - SaveData.SystemSaveData.SNSRewardDate).TotalSeconds < intervalSeconds) {
				SaveData.SystemSaveData.SNSPostDate = DateTime.MinValue;
				SaveData.Save();
				return;
			}
		}

		// The pending share is cleared before granting, so the next resume cannot reward it twice.
		SaveData.SystemSaveData.SNSPostDate = DateTime.MinValue;
		SaveData.SystemSaveData.SNSRewardDate = DateTime.Now;
		SaveData.Save();

		AddReward(RewardCountForSNSFeed,"sns");//SNSの公開に成功したら一定時間ヒントボタンを押せる回数を増やす
	}
	
	/// <summary>
	/// AddReward([ボーナスの種類:レビュー、インストール、ソーシャルネットワークなど])
	/// </summary>
	public void AddReward(int RewardCount, string kind){
		
        Native.TrackPageView("/reward/" + kind);
		// Hints live in the separate custom save data, saved through its own Save.
		CustomSaveData.save_field.hintCount += RewardCount;
		CustomSaveData.Save();
		App.UI.Dialog.ShowOK(App.UI.GetGameMessage(Message.Game_msg.HINT_SHARE), (
			) => {
			});
		
	}
}
