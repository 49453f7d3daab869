// Stand-in for unity-webview's WebViewObject (a native web view over the game), written from the game's calls
// (App.CreateWebView, UIMenu, UIPrivacyPolicy, UIRecommendApp). No page is shown: it keeps the URL it loads, its
// margins and visibility, prints what it is asked, and the host passes a link's URL to the game with CallFromJS.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url;
	public bool visible;
	public bool transparent;
	public int marginLeft, marginTop, marginRight, marginBottom;

	Action<string> m_Callback;

	public void Init(Action<string> cb, bool transparent)
	{
		m_Callback = cb;
		this.transparent = transparent;
	}

	public void LoadURL(string url)
	{
		// Only records the URL; unity-webview loads the page in its native view.
		this.url = url;
		Print("[WebView] LoadURL " + url);
	}

	public void SetVisibility(bool v)
	{
		visible = v;
		Print("[WebView] SetVisibility " + v);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	// what the page's script would send (a pressed link's URL) goes to the game's callback
	public void CallFromJS(string message)
	{
		if (m_Callback != null) m_Callback(message);
	}

	void OnDestroy()
	{
		Print("[WebView] Destroy " + url);
	}

	static void Print(string line)
	{
		if (UnityHost.Output != null) UnityHost.Output(line);
	}
}
