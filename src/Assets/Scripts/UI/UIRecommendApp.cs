/*
 * Shows the recommended-apps list in a web view, built from the API address with the language, app
 * id, window orientation and market name. Ads are hidden while it is open. Close destroys the view
 * and turns ads back on. SetCloseButtonEvent points the close button at a caller's handler by
 * name.
 */
using System;
using UnityEngine;

public class UIRecommendApp : UIController
{
	private	WebViewObject	m_WebView;
	[SerializeField]	private	UIButtonMessage		m_CloseButtonMessage;
	
	public override void Open()
	{
		string display_name = "portrait";
		if(App.GameControl.LandscapeMode)
		{
			display_name = "landscape";
		}
		m_WebView = App.CreateWebView(Property.ApiUrl + "ads/pickuplist?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&window=" + display_name + "&market=" + GameControllerBase.MarketName(), new Action<string>(OnEvent), true);
		
		if (m_WebView != null){
			float height = 0.2f;
			if(App.GameControl.LandscapeMode) height = 0.1f;
			// The bottom margin is 20% of screen width, or 10% in landscape.
			int x = (int)(Screen.width * height);
			m_WebView.SetMargins(0, 0, 0, x);
		}
		Native.enableAds(false);
		
		// The offline warning is shown after the view is created and doesn't stop the screen from
		// opening.
		if (!Native.IsConnectedNetwork()) {
			Native.ShowMessage(	App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
			                 	App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
		                   		App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION) );
		}

		base.Open();
	}
	
	void OnEvent (string message) {
		if (message.Contains ("http")) {
			Application.OpenURL(message);
		}
	}

	public override void Close()
	{
		if (m_WebView != null){
			Destroy(m_WebView.gameObject);
		}
		Native.enableAds(true);
		base.Close();
	}

	public void SetCloseButtonEvent( GameObject target, string func_name )
	{
		if( m_CloseButtonMessage == null )
		{
			return;
		}
		m_CloseButtonMessage.target			= target;
		m_CloseButtonMessage.functionName	= func_name;
	}
}
