/*
 * Pause menu that wires its buttons from a table of child paths and handler names. It shows one of
 * two button panels depending on whether stage select is used, and opens the how-to,
 * recommended-apps and privacy-policy screens. Each of those screens is opened through
 * OnButtonPush and is given this object plus a handler name to call on close. Those close handlers
 * clear ButtonLock so the menu responds again.
 */
using System;
using UnityEngine;

public class UIPauseMenu : UIRetryMenuBase
{
	private	GameObject	m_PanelButton;
	private	GameObject	m_PanelButtonStageSelect;

	/// <summary>
	/// Each entry pairs a child path under this object with a handler given by name. Awake attaches
	/// every entry for both panels, even though Open hides one of them.
	/// </summary>
	private	ButtonCallbackInfo[]	m_ButtonInfo =
	{
		new ButtonCallbackInfo("Panel Button/Button Title"			, "OnPushStageSelect2")		,
		new ButtonCallbackInfo("Panel Button/Button Retry"			, "OnPushReturnTitle")		,
		new ButtonCallbackInfo("Panel Button/HowTo"					, "OnPushHowTo")			,
		new ButtonCallbackInfo("Panel Button/RecommendApplication"	, "OnPushRecommendApplication"),
		new ButtonCallbackInfo("Panel Button/Pricy"					, "OnPushPrivacyPlicy")		,

		new ButtonCallbackInfo("Panel Button StageSelect/Button Title"			, "OnPushReturnTitle")		,
		new ButtonCallbackInfo("Panel Button StageSelect/Button Retry"			, "OnPushRetry")			,
		new ButtonCallbackInfo("Panel Button StageSelect/Button StageSelect"	, "OnPushStageSelect")		,
		new ButtonCallbackInfo("Panel Button StageSelect/HowTo"					, "OnPushHowTo")			,
		new ButtonCallbackInfo("Panel Button StageSelect/RecommendApplication"	, "OnPushRecommendApplication")	,

		new ButtonCallbackInfo("Panel Front/Button Close"							, "OnPushClose")			,
	};
	
	
	void Awake()
	{
		for( int i = 0; i < m_ButtonInfo.GetLength( 0 ); i++ )
		{
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}
		
		m_PanelButton				= transform.FindChild( "Panel Button" ).gameObject;
		m_PanelButtonStageSelect	= transform.FindChild( "Panel Button StageSelect" ).gameObject;

	}

	public override void Open ()
	{
		base.Open();
		if(App.GameControl.UseStageSelect)
		{
			NGUITools.SetActive( m_PanelButton, false );
		}else
		{
			NGUITools.SetActive( m_PanelButtonStageSelect, false );
		}

	}

	private void OnPushRecommendApplication()
	{
		// When offline, a network error message is shown and nothing opens.
		if( !Native.IsConnectedNetwork() )
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}

		// Two markets open an external page in the system browser. Every other market opens the
		// in-app recommendation view.
		if(GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE)
		{
			Application.OpenURL("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_EBIS_ARGUMENT&ai=YOUR_EBIS_AI");
		}else
		if(GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE)
		{
			Application.OpenURL("http://m.neocyon.com/");
		}else
		{
			OnButtonPush(() => {
				App.UI.RecommendApp.Open();
				// The close button will call OnCloseWevbiew on this object by that exact name, so
				// renaming the method breaks closing.
				App.UI.RecommendApp.SetCloseButtonEvent( gameObject, "OnCloseWevbiew");
			});
		}
	}

	void OnEvent(string message){
		if (message.Contains ("http")) {
			Application.OpenURL(message);
		}
	}

	private void OnCloseWevbiew()
	{
		App.UI.RecommendApp.Close();
		ButtonLock = false;
	}

		private void OnPushPrivacyPlicy()
	{
		if( !Native.IsConnectedNetwork() )
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}
		OnButtonPush(() => {
			App.UI.PrivacyPolicy.Open();
			App.UI.PrivacyPolicy.SetCloseButtonEvent( gameObject, "OnCloseWevbiewPrivacyPlicy");
		});
	}

	private void OnCloseWevbiewPrivacyPlicy()
	{
		App.UI.PrivacyPolicy.Close();
		ButtonLock = false;
	}

	private void OnPushHowTo()
	{
		OnButtonPush(() => {
			// Dims the background. OnPushCloseHowTo sets the fade back to 0 and unlocks the
			// buttons.
			App.UI.DispFade( 0.7f );
			App.UI.HowTo.Open();
			App.UI.HowTo.SetCloseButtonCallbackTarget( gameObject );
		});
	}

	private void OnPushCloseHowTo()
	{
		App.UI.DispFade( 0.0f );
		App.UI.HowTo.Close();
		ButtonLock = false;
	}

	private	void	OnPushClose()
	{
		OnButtonPush( () => 
			{
				Close();
				// The game controller is told by message name, after this menu has closed.
				App.GameControl.SendMessage( "OnRequestClosePauseMenu" );
				ButtonLock = false;
			}
		);
	}
}
