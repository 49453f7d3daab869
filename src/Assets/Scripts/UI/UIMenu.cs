/*
 * Drives the title menu screen: opening it sets up platform-specific achievement icons, share
 * buttons and logo, and places an ad web view as a banner strip, while button handlers move the
 * app to stage select, the game, ranking or overlay screens through App.UI and App.State. Most
 * handlers go through OnButtonPush from the base controller. Overlays that return here reset
 * ButtonLock and set m_OneLock, so Update skips its Escape check for one frame. The web view is
 * destroyed when the menu closes or the recommended-apps screen opens, and rebuilt when that
 * screen closes.
 */
using System.Collections;
using UnityEngine;
using Message;

///<summary>
///UIメニュー
///</summary>
public class UIMenu : UIController
{
    [SerializeField]
    private UIButton achievementButton;
	[SerializeField]
	private GameObject playGamesSprite;
	[SerializeField]
	private GameObject gameCenterSprite;
	[SerializeField]
	private UITitleEffect titleEffect;
	[SerializeField]
	private UISprite titleLogo;
	private WebViewObject m_WebView;

	// ステージ選択機能の有無（ビルド時に設定）
	[SerializeField]
	private bool m_UsingStageSelect = true;
	/// <summary>
	/// One-frame skip flag: set when an overlay closes, then cleared by the next Update without
	/// reading input.
	/// </summary>
	private bool m_OneLock=false;

	private void Update()
	{
		if( m_OneLock )
		{
			m_OneLock = false;
			return;
		}
		// Escape quits only while neither the recommended-apps nor the how-to overlay is visible.
		if( App.UI.RecommendApp.gameObject.activeInHierarchy )
			return;
		if( App.UI.HowTo.gameObject.activeInHierarchy )
			return;
		if( UnityEngine.Input.GetKeyDown( KeyCode.Escape ))
		{
			Native.applicationQuit();
		}
	}

	/// <summary>
	/// Open this instance.
	/// </summary>
	public override void Open()
	{
		m_OneLock = false;
		base.Open();
		CreateHeaderWebView();
		// App Store builds show the Game Center sprite and others the Play Games one; the button's
		// tween target follows the visible sprite.
		bool	is_apple = GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.APP_STORE;
		playGamesSprite.SetActive(!is_apple);
		gameCenterSprite.SetActive(is_apple);
		achievementButton.tweenTarget = is_apple ? gameCenterSprite : playGamesSprite;
		this.titleEffect.ApplyEffect();

		// LINE and WhatsApp buttons show only when their packages are installed; a missing child
		// is skipped.
		Transform	line_button = transform.FindChild("Line");
		if( line_button != null)
		{
			NGUITools.SetActive( line_button.gameObject, Native.checkInstallPackage("jp.naver.line.android") );
		}
		Transform	wa_button = transform.FindChild("Whatsapp");
		if( wa_button != null)
		{
			NGUITools.SetActive( wa_button.gameObject, Native.checkInstallPackage("com.whatsapp") );
		}

		// Every language other than Japanese uses the English logo sprite.
		if( ApplicationManager.CurrentLanguage != MessageData.LANGUAGE.JAPAN)
		{
			titleLogo.spriteName = "title_logo_en";
		}
	}

	public void CreateHeaderWebView()
	{
		// T_STORE markets and offline devices get no banner.
		if( GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE)
		{
			return;
		}
		if( Native.IsConnectedNetwork() == true)
		{
			string display_mode = "portrait";
			if( App.GameControl.LandscapeMode) display_mode = "landscape";

			m_WebView = App.CreateWebView( Property.ApiUrl + "ads/create?lang="+ ApplicationManager.CurrentLangQuery +"&version=2&app=" + Property.BundleIdentifier + "&window="+display_mode+"&market="+GameControllerBase.MarketName(), new System.Action<string>(OnEvent), true);
			if( m_WebView != null)
			{
				// The banner is 20% of screen height in portrait and 15% in landscape; e.g. a 1920
				// px portrait screen gives 384 px, so one margin is 1536, and AddisUp picks which
				// margin argument gets it.
				float rate = 0.2f;
				if( App.GameControl.LandscapeMode)
					rate = 0.15f;
				int		height = (int)(Screen.height*rate);
				if( App.GameControl.AddisUp)
				{
					m_WebView.SetMargins(0, Screen.height-height, 0, 0);
				}
				else
				{
					m_WebView.SetMargins(0, 0, 0, Screen.height-height );
				}
			}
		}
	}

	public void DestroyWebView()
	{
		if( m_WebView != null)
		{
			Destroy( m_WebView.gameObject );
		}
	}

	private void OnEvent( string message )
	{
		// Only messages containing "http" are opened in the external browser; others are ignored.
		if( message.Contains( "http" ))
		{
			Application.OpenURL( message );
		}
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public override void Close()
	{
		// The web view is removed before the panel itself closes.
		DestroyWebView();
		base.Close();
	}

	/// <summary>
	/// ゲームスタートが押下したときの処理
	/// </summary>
	private void OnPushGameStart()
	{
		// The reward dialog comes first; with stage select it fades to STAGESELECT and back in,
		// and without it BGM_00 stops over one second and the state switches to GAME after the
		// fade-out, with no FadeIn here.
		OnButtonPush(
			()=>{
				//報酬確認
				Singleton<RewardManager>.I.ShowRewardDialog(
					()=>
					{
						if( m_UsingStageSelect)
						{
							App.UI.FadeOut(() =>
							{
								App.State.Change( ApplicationManager.STATE.STAGESELECT );
								App.UI.FadeIn();
							});
						}
						else
						{
							App.Sound.StopBGM( string.Empty, 1.0f, SoundManager.SOUND_KIND.BGM_00 );
							App.UI.FadeOut(() =>
							{
								App.State.Change( ApplicationManager.STATE.GAME );
							});
						}
					}
				);
			}
		);
	}

	/// <summary>
	/// 遊びかた画面表示
	/// </summary>
	private void OnPushHowTo()
	{
		OnButtonPush( 
			()=>{
				// Dims the background to 0.7 alpha, which also blocks touches behind the how-to
				// screen, and registers this object for the close callback.
				App.UI.DispFade( 0.7f );
				App.UI.HowTo.Open();
				App.UI.HowTo.SetCloseButtonCallbackTarget( this.gameObject );
			}
		 );
	}

	/// <summary>
	/// ランキング登録が押下したときの処理
	/// </summary>
	private void OnPushRanking()
	{
		// With no saved user name, the registration dialog opens first, bypassing OnButtonPush;
		// its OK action unlocks buttons and fades to RANKING, and cancel has no action.
		if( string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) )
		{
			App.UI.RegisterRanking.SetActionPushOKButton( () => 
			                                             {
                App.UI.FadeOut( () =>
                {
				    ButtonLock = false;
				    App.State.Change( ApplicationManager.STATE.RANKING );
                }, 1.0f );
			} );
			App.UI.RegisterRanking.SetActionPushCancelButton(null);
			App.UI.RegisterRanking.Open();
			return;
		}
		OnButtonPush(
			()=>{
                App.UI.FadeOut( () =>
                {
				    App.State.Change( ApplicationManager.STATE.RANKING );
                }, 1.0f );
			}
			);
	}


	/// <summary>
	/// SNS
	/// </summary>
	private void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open();
	}
	
	/// <summary>
	/// 遊びかた画面を閉じる
	/// </summary>
	private void OnPushCloseHowTo()
	{
		App.UI.DispFade( 0.0f );
		App.UI.HowTo.Close();
		ButtonLock = false;
		m_OneLock = true;
	}

	/// <summary>
	/// おすすめアプリを表示する
	/// </summary>
	private void OnPushRecommend()
	{
		if( Native.IsConnectedNetwork() == false)
		{
			// Offline, a native message with the ranking network error texts is shown instead.
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}
		OnButtonPush(
			()=>{
				// AU_ONE and T_STORE open external pages; other markets swap the banner web view
				// for the recommended-apps screen, which calls OnCloseWevbiew by name on close.
				if(GameControllerBase.GetMarketKind ()==GameControllerBase.MARKET.AU_ONE){
					Application.OpenURL ("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_EBIS_ARGUMENT&ai=YOUR_EBIS_AD_ID");

				}else if( GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE)
				{
					Application.OpenURL( "http://m.store-partner.example/" );

				}else{

					DestroyWebView();
					App.UI.RecommendApp.Open();
					App.UI.RecommendApp.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiew" );
				}
			}
			);
	}
	/// <summary>
	/// Invoked by string through SetCloseButtonEvent, so renaming it breaks the close path; it
	/// restores the banner and unlocks the buttons.
	/// </summary>
	private void OnCloseWevbiew()
	{
		App.UI.RecommendApp.Close();
		CreateHeaderWebView();
		ButtonLock = false;
		m_OneLock = true;
	}

	/// <summary>
	/// 実績一覧を表示する
	/// </summary>
	private void OnPushAchievement()
	{
		// Non-release builds return at once.
		if( Property.release == false)
		{
			return;
		}
		if( Native.IsConnectedNetwork() == false)
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}
		// Without the saved login flag, shows an explanatory message and opens achievements after
		// 2 seconds; the key is prefixed with the save version.
		if( PlayerPrefs.GetInt( Property.SaveVersion()+"GP_LOGINED", 0) == 0)
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.ACHIEVEMENT_TITLE),
			                   App.UI.GetCommonMessage(Message.Common_msg.ACHIEVEMENT_MESSAGE),
			                   App.UI.GetCommonMessage(Message.Common_msg.ACHIEVEMENT_BUTTONCAPTION));
			StartCoroutine( ShowAchievements(2.0f) );	
		}
		else
		{
			StartCoroutine( ShowAchievements() );	
		}
	}

	public IEnumerator ShowAchievements(float iDelay=0f)
	{
		yield return new WaitForSeconds( iDelay );
		// Does nothing when no service instance exists.
		if (Singleton<GooglePlayGameService>.GetInstance() != null)
		{		
			Singleton<GooglePlayGameService>.GetInstance().ShowAchievements();
		}
	}
}
