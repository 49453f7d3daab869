/*
 * Shows the privacy policy in a web view, with the current language and app id as query
 * parameters. Ads are hidden while it is open and restored in Close, which also destroys the view.
 */
using System;
using UnityEngine;

public class UIPrivacyPolicy : UIController
{
	public const string POLICY_URL = "http://brarovik.example/app/privacypolicy/";

	private	WebViewObject	m_WebView;
	[SerializeField]	private	UIButtonMessage		m_CloseButtonMessage;

	public override void Open()
	{
		m_WebView = App.CreateWebView(POLICY_URL + "?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier, new Action<string>(OnEvent), true);
		if (m_WebView != null){
			float height = 0.2f;
			if(App.GameControl.LandscapeMode) height = 0.1f;
			// The bottom margin is a fraction of screen width: 20%, or 10% in landscape. A
			// 1080-wide portrait screen gives 216.
			int x = (int)(Screen.width * height);
			m_WebView.SetMargins(0, 0, 0, x);
		}
		Native.enableAds(false);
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
		m_CloseButtonMessage.target		= target;
		m_CloseButtonMessage.functionName	= func_name;
	}
}
