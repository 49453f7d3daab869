/*
 * Shows a share panel for several social networks and posts a prepared message to whichever one
 * the player taps. Open pops the panel in with a scale tween and picks which buttons to show from
 * installed packages and Google+ availability. Each post handler first uses SendMessage to ask
 * App.GameControl for either the result text or the ordinary text, depending on ResultMode, then
 * reads that text back and posts it after switching RewardManager into SNS reward mode. Google+ is
 * handed to its own controller, with a sign-in step first when no connection exists.
 */
using UnityEngine;

/// <summary>
/// SNS画面用コントローラ
/// </summary>
public class UISNS : UIController
{
	/// <summary>
	/// リザルト呼び出し用フラグ
	/// </summary>
	private bool m_ResultMode = false;

	/// <summary>
	/// Scaled from 0.1 up to 1 in Open and back down to 0.1 in OnPushClose.
	/// </summary>
	[SerializeField]
	/// <summary>
	/// スケールオブジェクト
	/// </summary>
	private GameObject m_ScaleObject = null;

	[SerializeField]
    /// <summary>
    /// Twitterボタン
    /// </summary>
	private GameObject m_TwitterButton = null;

	[SerializeField]
    /// <summary>
    /// LINEボタン
    /// </summary>
	private GameObject m_LineButton = null;

	[SerializeField]
    /// <summary>
    /// Facebookボタン
    /// </summary>
	private GameObject m_FacebookButton = null;

	[SerializeField]
    /// <summary>
    /// Google+ボタン
    /// </summary>
	private GameObject m_GooglePlusButton = null;

	[SerializeField]
    /// <summary>
    /// WhatsAppボタン
    /// </summary>
	private GameObject m_WhatsAppButton = null;

	/// <summary>
	/// リザルト呼び出し用プロパティ
	/// </summary>
	public bool ResultMode
	{
		// Set before Open to choose between the result-screen share texts and the ordinary ones;
		// OnPushGooglePlus also copies it to the Google+ controller.
		get{ return m_ResultMode; }
		set{ m_ResultMode = value; }
	}

    /// <summary>
    /// 起動処理
    /// </summary>
    private void Start()
    {
		// Stores the game title and the Android store link from the message table in the shared
		// Facebook info; OnPushFacebook later reads them back along with Description and
		// PictureURL.
		GameControllerBase.FacebookInfo facebook = App.GameControl.Facebook;
		facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
		facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }

    /// <summary>
    /// 開く
    /// </summary>
    public override void Open()
	{
		// Starts at 10% size and grows to full size in 0.3 s; the z scale stays 1.
		m_ScaleObject.transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f );
		iTween.ScaleTo(m_ScaleObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "islocal", true));

		base.Open();

		// Button visibility is checked again on every open, so an app installed or removed between
		// opens is reflected.
		CheckSNSButton();
	}

    /// <summary>
    /// 閉じる
    /// </summary>
	public override void Close()
	{
		// Clears the button lock so the next open starts with usable buttons; OnPushClose reaches
		// here through the tween's oncomplete callback.
		ButtonLock = false;
		
		base.Close();
	}

    /// <summary>
    /// SNSボタンの状態チェック
    /// </summary>
    private void CheckSNSButton()
	{
		bool isGooglePlus = true;

		// LINE and WhatsApp appear only when their packages are installed, while Facebook and
		// Twitter are always shown.
		NGUITools.SetActive( m_LineButton, Native.checkInstallPackage("jp.naver.line.android") );
		NGUITools.SetActive( m_WhatsAppButton, Native.checkInstallPackage("com.whatsapp") );
		m_FacebookButton.SetActive( true );
		m_TwitterButton.SetActive( true );
		isGooglePlus = Native.isEnableGooglePlus();
		NGUITools.SetActive( m_GooglePlusButton, isGooglePlus );

		// LineとWhatsAppはどちらかの表示なので、常にWhatsAppが右の位置に来るように調整
		if( ApplicationManager.CurrentLanguage != MessageData.LANGUAGE.JAPAN ) {
			m_LineButton.transform.localPosition = new Vector3(80.0f, 0, 2);
			m_WhatsAppButton.transform.localPosition = new Vector3(0, 0, 2);
		} else {
			m_LineButton.transform.localPosition = new Vector3(0, 0, 2);
			m_WhatsAppButton.transform.localPosition = new Vector3(80.0f, 0, 2);
		}
	}

    /// <summary>
    /// 閉じるボタン押下処理
    /// </summary>
    private void OnPushClose()
	{
		OnButtonPush( delegate {
			// Shrinks back to 10% over 0.3 s and only then calls Close on this object by name.
			iTween.ScaleTo(m_ScaleObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f, "islocal", true, "oncomplete", "Close", "oncompletetarget", gameObject ));
		} );
	}

	/// <summary>
    /// Facebookボタンが押された時の処理
    /// </summary>
	private void OnPushFacebook()
	{
		Native.SNSTrackPageView( "/facebook" );

		// Unity's SendMessage runs synchronously, so the requested Facebook info is built before
		// it is read below.
		if( m_ResultMode == true ) {
			App.GameControl.SendMessage("OnRequestCreateResultFacebookInfo");
		} else {
			App.GameControl.SendMessage("OnRequestCreateFacebookInfo");
		}
		Singleton<RewardManager>.I.SetSNSRewardMode();

		GameControllerBase.FacebookInfo facebook = App.GameControl.Facebook;
		Native.postFacebook( facebook.LinkURL, facebook.LinkName, facebook.Description, facebook.PictureURL );
	}

	/// <summary>
	/// Twitterボタンが押された時の処理
	/// </summary>
	private void OnPushTwitter()
	{
		Native.SNSTrackPageView( "/twitter" );
		
		// The Twitter text has to be requested before OnButtonPush's action reads
		// App.GameControl.TwitterMessage.
		if( m_ResultMode == true ) {
			App.GameControl.SendMessage("OnRequestCreateResultTwitterMessage");
		} else {
			App.GameControl.SendMessage("OnRequestCreateTwitterMessage");
		}

		OnButtonPush( delegate {
			Singleton<RewardManager>.I.SetSNSRewardMode();
			App.UI.PostTwitter( App.GameControl.TwitterMessage, null );
		});

		ButtonLock = false;
    }

	/// <summary>
    /// LINEボタンが押された時の処理
    /// </summary>
	private void OnPushLine()
	{
		Native.SNSTrackPageView( "/line" );

		if( m_ResultMode == true ) {
			App.GameControl.SendMessage("OnRequestCreateResultLineMessage");
		} else {
			App.GameControl.SendMessage("OnRequestCreateLineMessage");
		}

		OnButtonPush( delegate {
			Singleton<RewardManager>.I.SetSNSRewardMode();
			App.UI.PostLine(App.GameControl.LineMessage, null);
		});

		ButtonLock = false;
	}

	/// <summary>
	/// GooglePlus
	/// </summary>
	private void OnPushGooglePlus()
	{
		// The Google+ controller gets its own copy of the mode, because its share may run later
		// from the sign-in success handler.
		App.UI.GooglePlus.ResultMode = m_ResultMode;

		// 接続してなかったら接続するところまで実行するが、
		// 成功した段階でリザルトモードかを判断してリザルトシェアかを行う
		if( !Native.isConnectedGooglePlus() ) {
			Native.signInGooglePlus();
		} else {
			if( m_ResultMode == false ) {
				App.UI.GooglePlus.Open();
			} else {
				App.UI.GooglePlus.OnPushShare();
			}
		}

        return;
    }

    /// <summary>
    /// WhatsApp
    /// </summary>
    private void OnPushWhatsApp()
	{
		Native.SNSTrackPageView( "/whatsapp" );

		if( m_ResultMode == true ) {
			App.GameControl.SendMessage("OnRequestCreateResultWhatsAppMessage");
		} else {
			App.GameControl.SendMessage("OnRequestCreateWhatsAppMessage");
		}
        
        OnButtonPush( delegate {
			Singleton<RewardManager>.I.SetSNSRewardMode();
			App.UI.PostWhatsApp(App.GameControl.WhatsAppMessage, null);
		});

		ButtonLock = false;
    }

	/// <summary>
	/// ログインの失敗
	/// </summary>
	private void OnFailedSigninGooglePlus()
	{
		ButtonLock = false;
	}

	/// <summary>
	/// ログイン成功
	/// </summary>
	private void OnSuccessSigninGooglePlus()
	{
		ButtonLock = false;

		// Same branch as the connected case in OnPushGooglePlus: ordinary mode opens the Google+
		// panel, and result mode shares at once.
		if( m_ResultMode == false ) {
			App.UI.GooglePlus.Open();
		} else {
			App.UI.GooglePlus.OnPushShare();
		}
	}
}
