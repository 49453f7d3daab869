/*
 * Static entry points that find the scene's shared managers on demand. Sound, State and Ranking
 * are found once with FindObjectOfType and then cached. UI picks the portrait or landscape UI root
 * by the game controller's mode. GameControl is looked up again on every call and is never cached.
 * CreateWebView builds and shows a web view unless the Property setting turns web views off.
 */
using System;
using UnityEngine;

/// <summary>
/// アプリ共通の物への入口.
/// </summary>
public static class App
{
	private static UIManager			m_UI;
	private static SoundManager			m_Sound;
	private static ApplicationManager	m_State;
	private static RankingController	m_Ranking;

	/// <summary>
	/// 表示モード(縦/横)のUIマネージャ. 無ければnull.
	/// </summary>
	public static UIManager UI
	{
		get {
			// The root is cached only once it is found, so while it is missing every access
			// searches again. The landscape mode is read only at that first successful lookup, so
			// a later change of LandscapeMode keeps the old root.
			if( m_UI == null )
			{
				string display_mode = " Portrait";
				GameController game = GameControl;
				if( game != null && game.LandscapeMode ) display_mode = " Landscape";
				GameObject root = GameObject.Find( "Common/UI Root (2D)" + display_mode );
				if( root != null )
				{
					m_UI = root.GetComponent<UIManager>();
				}
			}
			return m_UI;
		}
	}

	/// <summary>
	/// サウンドマネージャ.
	/// </summary>
	public static SoundManager Sound
	{
		get { return Find( ref m_Sound ); }
	}

	/// <summary>
	/// ゲームコントローラ.
	/// </summary>
	public static GameController GameControl
	{
		get {
			GameControllerBase game = GameControllerBase.BaseInstance;
			if( game == null )
			{
				game = UnityEngine.Object.FindObjectOfType( typeof(GameController) ) as GameController;
			}
			return game as GameController;
		}
	}

	/// <summary>
	/// アプリの状態(画面)管理.
	/// </summary>
	public static ApplicationManager State
	{
		get { return Find( ref m_State ); }
	}

	/// <summary>
	/// ランキング通信.
	/// </summary>
	public static RankingController Ranking
	{
		get { return Find( ref m_Ranking ); }
	}

	/// <summary>
	/// シーンにある T を探してキャッシュする.
	/// </summary>
	private static T Find<T>( ref T cache ) where T : UnityEngine.Object
	{
		// Unity's == treats a destroyed object as null, so a manager that was destroyed is
		// searched for again.
		if( cache == null )
		{
			cache = UnityEngine.Object.FindObjectOfType( typeof(T) ) as T;
		}
		return cache;
	}

	/// <summary>
	/// WebViewを作ってURLを読み込む. WebView無効時はnull.
	/// </summary>
	/// <param name="url">読み込むURL</param>
	/// <param name="callback">ページからのメッセージ(リンクのURLなど)を受け取る</param>
	/// <param name="transparent">背景を透過するか</param>
	public static WebViewObject CreateWebView( string url, Action<string> callback, bool transparent )
	{
		if( Property.WebviewDisable )
		{
			return null;
		}
		WebViewObject web_view = new GameObject( "WebViewObject" ).AddComponent<WebViewObject>();
		web_view.Init( callback, transparent );
		web_view.LoadURL( url );
		web_view.SetVisibility( true );
		return web_view;
	}
}
