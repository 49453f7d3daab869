/*
 * Builds and owns the game's NGUI screen set: at start it finds each screen controller under its
 * anchor children, loads language-specific message tables, and chooses whether the session opens
 * on the title menu or the fortune-telling screen. That choice waits on the getInterstitial
 * coroutine, which queries the ads endpoint and publishes its answer through the static
 * InterstitialState and InterstitialStateComp fields. Other code reaches screens through the
 * read-only properties, fetches localized strings, drives the shared fade overlay, spawns result
 * or game-over panels, and opens share intents for social apps. An instance whose object name
 * lacks the suffix for the current orientation deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message;


/// <summary>
/// UI管理クラス.
/// </summary>
public class UIManager : MonoBehaviour {

	/// <summary>
	/// Server-driven interstitial modes; getInterstitial maps the "status" string ALWAYS and DAY to
	/// their members and any other value to DISABLE, so NUM never comes from that mapping.
	/// </summary>
	public enum INTERSTITIAL_STATE {
		DISABLE,
		ALWAYS,
		DAY,
		NUM,
	}
	/// <summary>
	/// Raw status string from the last response; keeps its default when offline or when the
	/// response has no status field.
	/// </summary>
	public static string InterstitialStateName = "DISABLE";
	/// <summary>
	/// Starts as DISABLE, the first member, until a successful response sets it; under DISABLE,
	/// Start routes to the menu.
	/// </summary>
	public static INTERSTITIAL_STATE	InterstitialState;
	/// <summary>
	/// Set true once getInterstitial finishes, whether or not the request succeeded; Start polls it
	/// before choosing the first screen.
	/// </summary>
	public static bool					InterstitialStateComp = false;

	// テキストメッセージ.
	private MessageData m_CommonMessageData;
	private MessageData m_GameMessageData;
	// フェードUI.
	[SerializeField]
	private GameObject m_FadeUI;
	/// <summary>
	/// Screen controllers are filled by Start through GetUIController and stay null if the child
	/// path is missing.
	/// </summary>
	private UIMenu m_MenuUI;
	private UIStageSelect m_StageSelectUI;
	private UIController m_GameUI;
	private UIRanking m_RankingUI;
	private UIHowTo m_HowToUI;
	private UIPauseMenu m_PauseMenu;
	private UIGameOver m_GameOver;
	private UIRegisterRanking m_RegisterRanking;
	private UIFortuneTelling m_FortuneTelling;
	private UIRecommendApp m_RecommendApp;
	private UIGooglePlus m_GooglePlus;
	private UISNS m_SNSMenu;
	private UIDialog m_UIDialog;
	private UIPrivacyPolicy m_PrivacyPolicy;
    private UIController m_TutorialUI;
	private UISound m_UISound;
	[SerializeField]
	private GameObject m_ResultClearUI_Prefab_Portrait;
	[SerializeField]
	private GameObject m_ResultClearUI_Prefab_Landscape;
	[SerializeField]
	private GameObject m_GameOverUI_Prefab_Portrait;
	[SerializeField]
	private GameObject m_GameOverUI_Prefab_Landscape;
	[SerializeField]
	private GameObject m_PanelFade;
	/// <summary>
	/// Optional inspector reference; the UICamera property falls back to a child named "Camera"
	/// when this is empty.
	/// </summary>
	[SerializeField]
	private GameObject m_UICamera;

	// 初期化.
	IEnumerator Start ()
	{
        // Activated before anything else, while the controllers are collected and the interstitial
        // answer arrives.
        m_PanelFade.SetActive( true );
		string display_mode = "portrait";
		if( App.GameControl.LandscapeMode) display_mode = "landscape";
		// Query parameters carry language, bundle id, orientation and market name; the response is
		// parsed in getInterstitial.
		StartCoroutine( getInterstitial( Property.ApiUrl + "ads/intchk?lang="+ ApplicationManager.CurrentLangQuery +"&app=" + Property.BundleIdentifier + "&window="+display_mode+"&market="+GameControllerBase.MarketName()));

		string name_suffix = " Portrait";
		if( App.GameControl.LandscapeMode ) name_suffix = " Landscape";
		// Example: in landscape mode, an object whose name contains only " Portrait" is switched
		// off here and Start ends early.
		if( gameObject.name.Contains( name_suffix ) == false)
		{
			NGUITools.SetActive( gameObject,false );
			yield break;
		}

		// Non-release builds add a TestAdd placeholder where the banner sits: 40 units up from the
		// bottom anchor, or 40 units down from the top anchor when AddisUp is true.
		if( Property.release == false)
		{
			if( App.GameControl.AddisUp == false)
			{
				Transform	anchor_bottom = this.transform.FindChild("Anchor Bottom");
				if( anchor_bottom != null)
				{
					GameObject	test_add = NGUITools.AddChild(anchor_bottom.gameObject, Resources.Load("Prefabs/UI/TestAdd")as GameObject);
					test_add.transform.localPosition = new Vector3(0.0f, 40.0f, 0.0f);
				}
			}
			else
			{
				Transform	anchor_top = this.transform.FindChild("Anchor Top");
				if( anchor_top != null)
				{
					GameObject	test_add = NGUITools.AddChild(anchor_top.gameObject, Resources.Load("Prefabs/UI/TestAdd")as GameObject);
					test_add.transform.localPosition = new Vector3(0.0f, -40.0f, 0.0f);
				}
			}
		}
		// タイトル画面の設定.
		m_CommonMessageData = LoadMessageData("Message/Common");
		m_GameMessageData = LoadMessageData("Message/Game");
		// Orientation-specific panels append name_suffix, e.g. "Anchor Center/Panel Title
		// Landscape"; panels such as HowTo or Dialog use one path for both orientations.
		m_MenuUI			= GetUIController<UIMenu>("Anchor Center/Panel Title"+name_suffix);
		// ゲーム中画面の設定
		m_GameUI			= GetUIController<UIController>("Anchor Center/Panel Game"+name_suffix);
		// ランキング画面の設定
		m_RankingUI			= GetUIController<UIRanking>("Anchor Center/Panel Ranking"+name_suffix);
		// あそびかた画面の設定
		m_HowToUI			= GetUIController<UIHowTo>("Anchor Center/Panel HowTo");
		// ポーズ画面の設定
		m_PauseMenu 		= GetUIController<UIPauseMenu>("Anchor Center/Panel Pause Menu"+name_suffix);
		// ゲームオーバー画面の設定
		m_GameOver 			= GetUIController<UIGameOver>("Anchor Center/Panel GameOver");
		// ランキング登録画面の設定
		m_RegisterRanking	= GetUIController<UIRegisterRanking>("Anchor Center/Panel Register Ranking"+name_suffix);
		// 占い画面の設定
		m_FortuneTelling   = GetUIController<UIFortuneTelling>("Anchor Center/Panel FortuneTelling"+name_suffix);
		// おすすめアプリ画面の設定
		m_RecommendApp		= GetUIController<UIRecommendApp>("Anchor Center/Panel RecommendApp");
		// Googleプラス画面の設定.
		m_GooglePlus		= GetUIController<UIGooglePlus>("Anchor Center/Panel GooglePlus");
		// SNS画面の設定.
		m_SNSMenu			= GetUIController<UISNS>("Anchor Center/Panel SNS");
		// プライバシーポリシー画面の設定.
		m_PrivacyPolicy		= GetUIController<UIPrivacyPolicy>("Anchor Center/Panel PrivacyPolicy");

		m_StageSelectUI		= GetUIController<UIStageSelect>("Anchor Center/Panel Stage Select"+name_suffix);
		// チュートリアル画面の設定
        m_TutorialUI = GetUIController<UITutorial>("Anchor Center/Panel Tutorial");
		// ダイアログの設定
		m_UIDialog			= GetUIController<UIDialog>("Anchor Center/Panel Dialog");
		// 音設定の設定
		m_UISound			= GetUIController<UISound>("Anchor Center/Panel Sound");

        // Waits one frame per iteration until getInterstitial has finished, so the branch below
        // sees its final state.
        while( InterstitialStateComp == false)
        {
            yield return null;
        }
		// Fortune telling opens only when online, the state is not DISABLE, and
		// CheckOpenFortuneTelling agrees: ALWAYS forces it on every launch, DAY shows it only on
		// the first launch of a calendar day. When online, CheckOpenFortuneTelling runs before the
		// DISABLE test and so updates the saved date even under DISABLE.
		if( Native.IsConnectedNetwork() == false ||
			CheckOpenFortuneTelling(InterstitialState == INTERSTITIAL_STATE.ALWAYS) == false ||
			InterstitialState == INTERSTITIAL_STATE.DISABLE )
        {
			// タイトルへ
			App.State.Change( ApplicationManager.STATE.MENU );
			// Depth-only clearing lets earlier-rendered cameras show behind the UI; the fortune
			// path below clears to a solid color instead.
			SetUICameraFortuneEnd(true);
			yield break;
        }
		// 占い
		App.State.Change( ApplicationManager.STATE.FORTUNETELLING );
		SetUICameraFortuneEnd(false);
	}

    /// <summary>
    /// true selects Depth clearing and false selects Color; UICamera here is the property below,
    /// and .camera is the Camera component of that GameObject.
    /// </summary>
    public void SetUICameraFortuneEnd(bool iState)
    {
        if (iState == true)
        {
            UICamera.camera.clearFlags = CameraClearFlags.Depth;
        }
        else
        {
            UICamera.camera.clearFlags = CameraClearFlags.Color;
        }
    }

	/// <summary>
	/// 今日、占い画面を表示したかをチェックする.
	/// </summary>
	private bool CheckOpenFortuneTelling( bool force )
	{
		// 今日のデートを確認.
		System.DateTime		now_date = System.DateTime.Now;
		
		// True when forced or when the saved last-play date differs in year, month or day; e.g. a
		// save at 23:59 and a launch at 00:01 the next day gives true, while a second launch a few
		// hours later on the same day gives false.
		if( force ||
			now_date.Year  != SaveData.SystemSaveData.OldPlayDate.Year ||
			now_date.Month != SaveData.SystemSaveData.OldPlayDate.Month ||
			now_date.Day   != SaveData.SystemSaveData.OldPlayDate.Day )
		{
			// 占い表示.
			SaveData.SystemSaveData.OldPlayDate = now_date;
			SaveData.Save();
			return true;
		}
		
		// The current time is written and persisted in both branches, so the next comparison is
		// against this launch.
		SaveData.SystemSaveData.OldPlayDate = now_date;
		SaveData.Save();
		
		return false;
	}

    /// <summary>
    /// UIコントローラの取得を行う.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    private T GetUIController<T>(string name) where T : UIController
    {
        // name is a slash-separated path relative to this transform; a missing path yields null,
        // as does a node without a component of type T.
        Transform	trans = transform.FindChild( name );
		if( trans == null) return null;
		return trans.gameObject.GetComponent<T>();
    }

	/// <summary>
	/// テキストメッセージの読み込み.
	/// </summary>
	private MessageData LoadMessageData(string path)
	{
		// Any language not listed falls back to English; e.g. "Message/Common" under Japanese
		// loads "Message/Common_ja.msg".
		string file_name_postfix = "_en";
		switch( ApplicationManager.CurrentLanguage )
		{
		case MessageData.LANGUAGE.JAPAN:
			file_name_postfix = "_ja";
			break;
		case MessageData.LANGUAGE.CHINESE:
			file_name_postfix = "_ch";
			break;
		case MessageData.LANGUAGE.KOREAN:
			file_name_postfix = "_kr";
			break;
		case MessageData.LANGUAGE.TAIWAN:
			file_name_postfix = "_tw";
			break;
		}
		// Resources.Load yields null when no such asset exists, and the message getters then
		// return null.
		return (MessageData)Resources.Load( path + file_name_postfix + ".msg", typeof(MessageData)  );
	}

	/// <summary>
	/// ツイートをするメソッド.
	/// </summary>
	/// <param name="message">メッセージ</param>
    /// <param name="action">ツイート後のアクション</param>
	public void PostTwitter(string message, System.Action action=null)
	{
		string url_template;
		url_template = "https://twitter.com/intent/tweet?text={0}";

		// Twitterへの投稿用URLを構築する
		string share_url = string.Format(url_template, System.Uri.EscapeDataString(message));
		Application.OpenURL(share_url);
	}

	/// <summary>
	/// LINEをするメソッド.
	/// </summary>
	/// <param name="message">メッセージ</param>
    /// <param name="action">LINE後のアクション</param>
	public void PostLine(string message, System.Action action=null)
	{
		string		package_name = "jp.naver.line.android";
		// Opens the LINE share scheme only when its Android package is reported installed;
		// otherwise nothing happens.
		if( Native.checkInstallPackage( package_name ))
		{
			string url_template = "line://msg/text/{0}";
			string share_url = string.Format(url_template, System.Uri.EscapeDataString(message));
			Native.OpenURL( share_url );
		}
	}
	/// <summary>
	/// GooglePlusをするメソッド.
	/// </summary>
	/// <param name="message">メッセージ</param>
	public void PostGooglePlus(string message)
	{
		Native.postGooglePlus( message );
	}

	/// <summary>
	/// What'sAppをするメソッド.
	/// </summary>
	/// <param name="message">メッセージ</param>
	public void PostWhatsApp(string message, System.Action action=null)
	{
		string		package_name = "com.whatsapp";
		// Same install check for WhatsApp; the raw message goes to Native without escaping here.
		if( Native.checkInstallPackage( package_name ))
		{
			Native.OpenWhatsAppURL( message );
		}
	}

	/// <summary>
	/// 共通メッセージを取得(Message.Common_msg).
	/// </summary>
	public string GetCommonMessage( Common_msg id)
	{
		// Returns null until Start has loaded the table or if loading failed; the enum value is
		// used as the integer index.
		if( m_CommonMessageData == null)
		{
			return null;
		}
		return m_CommonMessageData.GetString( (int)id );
	}

	/// <summary>
	/// ゲーム内メッセージを取得(Message.Game_msg).
	/// </summary>
	public string GetGameMessage( Game_msg id)
	{
		if( m_GameMessageData == null)
		{
			return null;
		}
		return m_GameMessageData.GetString( (int)id );
	}

	/// <summary>
	/// ゲーム内メッセージを取得(キー).
	/// </summary>
	public string GetGameMessage( string key )
	{
		// Converts the key to a Game_msg value by name; Enum.Parse throws ArgumentException for an
		// unknown key, before the table check.
		int id = (int)System.Enum.Parse( typeof(Game_msg), key );
		if( m_GameMessageData == null)
		{
			return null;
		}
		return m_GameMessageData.GetString( id );
	}

	/// <summary>
	/// フェードアウトのアニメーション中か.
	/// </summary>
	public bool	CheckFadeOut()
	{
		// Reports true only when the fade sprite is fully opaque (alpha exactly 1), meaning the
		// screen is covered; false when the fade object or its sprite is missing.
		if( m_FadeUI == null)
		{
			return false;
		}
		UIFilledSprite	filled_sprite = m_FadeUI.GetComponent<UIFilledSprite>();
		if( filled_sprite == null)
		{
			return false;
		}
		return (filled_sprite.alpha == 1.0f);
	}
	public bool	CheckFade()
	{
		if( m_FadeUI == null)
		{
			return false;
		}
		// True while any clip on the fade object is playing, which covers both FadeIn and FadeOut.
		if( m_FadeUI.animation.isPlaying == true)
			return true;
		return false;
	}

	/// <summary>
	/// フェードアウトアニメーションの再生.
	/// </summary>
	/// <param name="callback">アニメーション再生終了後のコールバック</param>
	/// <param name="speed">再生速度</param>
	public void FadeOut( System.Action callback=null, float speed=1.0f )
	{
		// The coroutine plays "FadeOut" and invokes callback once playback stops; the collider is
		// enabled at once so the overlay blocks touches during and after the fade.
		StartCoroutine( AnimationPlay( m_FadeUI, "FadeOut", callback, speed ) );
		BoxCollider	box_collider = m_FadeUI.GetComponent<BoxCollider>();
		if( box_collider != null)
		{
			box_collider.enabled = true;
		}
	}

	/// <summary>
	/// フェードインアニメーションの再生.
	/// </summary>
	/// <param name="callback">アニメーション再生終了後のコールバック</param>
	/// <param name="speed">再生速度</param>
	public void FadeIn( System.Action callback=null, float speed=1.0f )
	{
		// The collider is disabled at the start, so input passes through while the fade-in still
		// plays.
		StartCoroutine( AnimationPlay( m_FadeUI, "FadeIn", callback, speed ) );
		BoxCollider	box_collider = m_FadeUI.GetComponent<BoxCollider>();
		if( box_collider != null)
		{
			box_collider.enabled = false;
		}
	}

	/// <summary>
	/// フェード表示.
	/// </summary>
	/// <param name="alpha">透明度</param>
	public void DispFade( float alpha)
	{
		if( m_FadeUI == null)
		{
			return;
		}
		AnimatedAlpha	anim_alpha = m_FadeUI.GetComponent<AnimatedAlpha>();
		if( anim_alpha == null)
		{
			return;
		}
		BoxCollider	box_collider = m_FadeUI.GetComponent<BoxCollider>();
		if( box_collider != null)
		{
			// Any non-zero alpha blocks input; e.g. DispFade(0.7f) behind the how-to screen blocks
			// touches, and DispFade(0) releases them.
			box_collider.enabled = alpha >= float.Epsilon;
		}
		anim_alpha.alpha = alpha;
	}

	/// <summary>
	/// UIアニメーションの再生.
	/// </summary>
	/// <param name="ui_object">UIオブジェクト</param>
	/// <param name="animation_name">アニメーション名</param>
	/// <param name="callback">アニメーション再生終了後のコールバック</param>
	/// <param name="speed">再生速度</param>
	private IEnumerator AnimationPlay( GameObject ui_object, string animation_name, System.Action callback=null, float speed=1.0f )
	{
		if( ui_object != null)
		{
			// speed scales clip playback, so 2.0 halves its duration; with a null ui_object the
			// callback runs at once without waiting.
			ui_object.animation[animation_name].speed = speed;
			ui_object.animation.Play( animation_name );
			while( ui_object.animation.isPlaying == true)
			{
				yield return null;
			}
		}
		if( callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// UIアニメーションの再生.
	/// </summary>
	/// <param name="ui_object">UIオブジェクト</param>
	/// <param name="animation_name">アニメーション名</param>
	/// <param name="callback_target">アニメーション再生終了後のコールバックのターゲット</param>
	/// <param name="method">アニメーション再生終了後に呼ぶメソッド名</param>
	private IEnumerator AnimationPlay( GameObject ui_object, string animation_name, GameObject callback_target, string method )
	{
		// Variant that notifies a GameObject by SendMessage with a method name instead of a
		// delegate, and leaves the clip speed unchanged.
		if( ui_object != null)
		{
			ui_object.animation.Play( animation_name );
			while( ui_object.animation.isPlaying == true)
			{
				yield return null;
			}
		}
		if( callback_target != null)
		{
			callback_target.SendMessage( method );
		}
	}

	/// <summary>
	/// ゲームクリア及びゲームオーバー表示.
	/// </summary>
	public UIResultClear CreateResult( string score, int rank, bool isHighScore=false )
	{
		// The panel is parented under "Anchor Center"; null comes back when that anchor, the
		// instance or its UIResultClear component is missing.
		Transform anchor_center = transform.FindChild("Anchor Center");
		if( anchor_center == null)
		{
			return null;
		}
		GameObject answer_object;
		if( App.GameControl.LandscapeMode)
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_ResultClearUI_Prefab_Landscape);
		}
		else
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_ResultClearUI_Prefab_Portrait);
		}
		if( answer_object == null)
		{
			return null;
		}

		UIResultClear result_clear = answer_object.GetComponent<UIResultClear>();
		if( result_clear == null)
		{
			return null;
		}

		result_clear.SetScoreAndRank( score, rank, isHighScore );
		return result_clear;
	}

	/// <summary>
	/// ゲームクリア及びゲームオーバー表示.
	/// </summary>
	public UIResultClear CreateResult( int score, string rank, int stageLength, bool isHighScore=false )
	{
		Transform anchor_center = transform.FindChild("Anchor Center");
		if( anchor_center == null)
		{
			return null;
		}
		GameObject answer_object;
		if( App.GameControl.LandscapeMode)
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_ResultClearUI_Prefab_Landscape);
		}
		else
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_ResultClearUI_Prefab_Portrait);
		}
		Vector3		org_pos = answer_object.transform.localPosition;
		// This overload moves the panel to local z = 3 while keeping its x and y.
		answer_object.transform.localPosition = new Vector3( org_pos.x, org_pos.y, 3.0f );

		UIResultClear result_clear = answer_object.GetComponent<UIResultClear>();
		if( result_clear == null)
		{
			return null;
		}

		result_clear.SetScoreAndRank( score, rank, stageLength, isHighScore );
		return result_clear;
	}

	/// <summary>
	/// ゲームオーバー表示.
	/// </summary>
	public UIResultClear CreateOver()
	{
		Transform anchor_center = transform.FindChild("Anchor Center");
		if( anchor_center == null)
		{
			return null;
		}
		GameObject answer_object;
		if( App.GameControl.LandscapeMode)
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_GameOverUI_Prefab_Landscape);
		}
		else
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_GameOverUI_Prefab_Portrait);
		}
		Vector3		org_pos = answer_object.transform.localPosition;
		answer_object.transform.localPosition = new Vector3( org_pos.x, org_pos.y, 3.0f );

		UIResultClear result_clear = answer_object.GetComponent<UIResultClear>();
		if( result_clear == null)
		{
			return null;
		}

		// The plain game-over panel reuses UIResultClear with score 0, empty rank, stage length 0
		// and no high score.
		result_clear.SetScoreAndRank( 0, string.Empty, 0, false );
		return result_clear;
	}

	/// <summary>
	/// ゲームオーバー表示.
	/// </summary>
	public UIResultClear CreateOver( int score, string rank, bool isHighScore=false )
	{
		Transform anchor_center = transform.FindChild("Anchor Center");
		if( anchor_center == null)
		{
			return null;
		}
		GameObject answer_object;
		if( App.GameControl.LandscapeMode)
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_GameOverUI_Prefab_Landscape);
		}
		else
		{
			answer_object = NGUITools.AddChild( anchor_center.gameObject, m_GameOverUI_Prefab_Portrait);
		}
		Vector3		org_pos = answer_object.transform.localPosition;
		answer_object.transform.localPosition = new Vector3( org_pos.x, org_pos.y, 3.0f );

		UIResultClear result_clear = answer_object.GetComponent<UIResultClear>();
		if( result_clear == null)
		{
			return null;
		}

		// Passes the given score and rank with stage length 0 and high score false.
		result_clear.SetScoreAndRank( score, rank, 0, false );
		return result_clear;
	}

	/// <summary>
	/// タイトル画面UI取得.
	/// </summary>
	public UIMenu Menu
	{
		// These getters return references collected in Start; they are null before Start runs or
		// when a panel path was missing.
		get {
			return m_MenuUI;
		}
	}
	/// <summary>
	/// ステージ選択画面UI取得.
	/// </summary>
	public UIStageSelect StageSelect
	{
		get {
			return m_StageSelectUI;
		}
	}
	/// <summary>
	/// ゲーム画面UI取得.
	/// </summary>
	public UIController Game
	{
		get {
			return m_GameUI;
		}
	}
	/// <summary>
	/// ランキング画面UI取得.
	/// </summary>
	public UIRanking Ranking
	{
		get {
			return m_RankingUI;
		}
	}
	/// <summary>
	/// あそびかた画面UI取得.
	/// </summary>
	public UIHowTo HowTo
	{
		get {
			return m_HowToUI;
		}
	}
	/// <summary>
	/// ポーズ画面UI取得.
	/// </summary>
	public UIPauseMenu PauseMenu
	{
		get {
			return m_PauseMenu;
		}
	}
	/// <summary>
	/// ゲームオーバー画面UI取得.
	/// </summary>
	public UIGameOver GameOver
	{
		get {
			return m_GameOver;
		}
	}
	/// <summary>
	/// ランキング登録画面UI取得.
	/// </summary>
	public UIRegisterRanking RegisterRanking
	{
		get {
			return m_RegisterRanking;
		}
	}
	/// <summary>
	/// 占い師画面UI取得.
	/// </summary>
	public UIFortuneTelling FortuneTelling
	{
		get {
			return m_FortuneTelling;
		}
	}
	/// <summary>
	/// おすすめアプリ画面UI取得.
	/// </summary>
	public UIRecommendApp RecommendApp
	{
		get {
			return m_RecommendApp;
		}
	}
	/// <summary>
	/// Googleプラス画面UI取得.
	/// </summary>
	public UIGooglePlus GooglePlus
	{
		get {
			return m_GooglePlus;
		}
	}
	/// <summary>
	/// SNS画面UI取得.
	/// </summary>
	public UISNS SNSMenu
	{
		get {
			return m_SNSMenu;
		}
	}
	/// <summary>
	/// ダイアログ画面UI取得.
	/// </summary>
	public UIDialog Dialog
	{
		get {
			return m_UIDialog;
		}
	}
	/// <summary>
	/// プライバシーポリシー画面UI取得.
	/// </summary>
	public UIPrivacyPolicy PrivacyPolicy
	{
		get {
			return m_PrivacyPolicy;
		}
	}
    /// <summary>
    /// チュートリアル画面UI取得.
    /// </summary>
    public UIController Tutorial
    {		
        // Typed as the base UIController, although Start looks the panel up as UITutorial.
        get{
            return m_TutorialUI;
        }
    }
	/// <summary>
	/// 音設定画面UI取得.
	/// </summary>
	public UISound SoundSetting
	{
		get {
			return m_UISound;
		}
	}

	/// <summary>
	/// UIカメラ取得.
	/// </summary>
	public GameObject UICamera
	{
		get {
			// Lazily resolves and caches the child named "Camera" when none was assigned; stays
			// null if neither exists, and the next access searches again.
			if( m_UICamera == null)
			{
				Transform	camera_transform = this.transform.FindChild("Camera");
				if( camera_transform != null)
				{
					m_UICamera = camera_transform.gameObject;
				}
			}
			return m_UICamera;
		}
	}



	/// <summary>
	/// Last parsed ads response, written by getInterstitial.
	/// </summary>
	private JSONObject	m_SendResponse;


	public IEnumerator getInterstitial( string url )
    {
		// Offline: marks completion without touching InterstitialState, so Start falls back to the
		// menu.
		if( Native.IsConnectedNetwork() == false)
        {
			InterstitialStateComp = true;
            yield break;
        }

		WWW www = new WWW(url);
		yield return www;
		// The body is parsed before the error check; the status is applied only when there was no
		// error and a "status" field exists.
		m_SendResponse = new JSONObject( www.text );
		if( www.error == null &&
			m_SendResponse != null && m_SendResponse.GetField( "status" ) != null)
        {
			InterstitialStateName = m_SendResponse.GetField( "status" ).str;
			if( InterstitialStateName == "ALWAYS")
			{
				InterstitialState = INTERSTITIAL_STATE.ALWAYS;
			}
			else if( InterstitialStateName == "DAY")
			{
				InterstitialState = INTERSTITIAL_STATE.DAY;
			}
			else{
				InterstitialState = INTERSTITIAL_STATE.DISABLE;
			}
        }
		InterstitialStateComp = true;
    }
}
