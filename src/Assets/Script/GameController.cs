/*
 * Drives a tile-based puzzle game from one scene object. Start loads save data, stage assets and
 * item prefabs, registers one state class per STATE value, and enters INIT. Play then moves
 * between the registered states via ChangeState, while request methods such as ReqChangeStage,
 * ReqHintMode, RetryStage and StageSelect rebuild the stage, spend hints or fade between screens.
 * Reset tears down the player, the planet visuals and the item, background and effect managers
 * before each new stage. Base-class overrides build share texts and react to fade, retry, title
 * and pause-menu events, and static fields expose the instance and pause flags to other code.
 */
using System.Collections.Generic;
using UnityEngine;
using SocialConnector;
using GooglePlayGames;


public class GameController : GameControllerBase
{
    /// <summary>
    /// Set in Awake and null until then, so GetInstance and the static helpers depend on this
    /// object having awoken.
    /// </summary>
    public static GameController I;
	public static bool Pause;
    public static bool RankingFlag;
    public static int GameCount;
    
    /// <summary>
    /// Holds one state object per registered STATE; Start must register the states before any
    /// ChangeState call.
    /// </summary>
    private StateManager<STATE, GameController> m_StateManager = new StateManager<STATE, GameController>();

	public bool AutoMode;
	public bool ForceStarMode;
    public static bool GameOverFlag;
    public static bool GameStartFlag;

    public Vector2 MaptipSize = new Vector2(18, 18);
    /// <summary>
    /// Pixel size of one block; CreateStage multiplies it by the stage width and height to size
    /// PostEffect.
    /// </summary>
    public Vector2 BlockSize = new Vector2(36, 36);
    public float BlockDepth = -10f;
    public float BackGroundDepth = 0f;
    public float PostDepth = -45f;
    public float ItemDepth = -50f;
    public float PlayerDepth = -100f;
    public float EffectDepth = -120f;
    public Player CurrentObject;
    public enum STATE
    {
        WAIT,
        INIT,
        SELECT,
        PAUSE,
        STAGE_INIT,
        PLAYER_WAIT,
        PLAYER_SWIPE,
        PLAYER_ACTION_WAIT,
        COLOR_CHANGE,
        CLEAR,
        GAMEOVER,
        HINT_USE,
        TUTORIAL,
        NUM,
    };

    public enum PLANET
    {
        GREEN,
        BLUE,
        YELLOW,
        RED,

        NUM
    };

    public int NowStageCount;
    public int StageMax;
    public Vector2 ScreenSize = new Vector2(400, 800);
    public Vector3 BaseTouchPos = Vector3.zero;

    /// <summary>
    /// State to return to when the pause menu closes. STATE.NUM marks that none is stored, and the
    /// retry, title and GameClear paths set it back to NUM.
    /// </summary>
    public static STATE PrevState = STATE.NUM;

    public GameObject PlayerPrefab;
    public exSprite PostEffect;
    public HintFinger HintFingerObj;
    public Color DefaultBackColor = Color.white;
    public Camera MainCamera;
    public GameObject UIRoot;
    public GameObject StageRoot;
    public GameObject PanelRoot;
    public GameObject PlanetRoot;
    public GameObject TouchHitPanel;
    public ResultEffect EffectPanel;
    public StageDataList stageData;
    public StageDataList[] StageAssetList;
    public StageList StageListObj;
    public exSpriteFont TestStageName;
    public bool HintRewardFlag;
    public int ContiLoseCount;
    public HintController HintControl;

    public Dictionary<string, GameObject> ItemList = new Dictionary<string, GameObject>();
    public GameObject PlanetEffect;
    /// <summary>
    /// Indexed by PLANET value; CreatePlanetPostEffect and CreatePlanetBackGround clamp their index
    /// into 0..NUM-1 before reading these arrays.
    /// </summary>
    public GameObject[] PlanetEffectPrefab = new GameObject[(int)PLANET.NUM];
    public PlanetBase PlanetBackGround;
    public PlanetBase[] PlanetBackPrefab = new PlanetBase[(int)PLANET.NUM];

    private Player m_Player;
    /// <summary>
    /// Counts the swipes accepted in the current attempt. Reset zeroes it, and the hint code uses
    /// it to pick the next hinted move.
    /// </summary>
    private int m_InputCount;
    private bool m_HintMode;
    private int m_StageOffset = 1;

    void Awake()
    {
        I = this;
        GameControllerBase.BaseInstance = this;
        SetGameVisible(false);
		// Release builds force the debug options off, whatever the inspector values are.
		if( Property.release ){
			AutoMode = false;
			ForceStarMode = false;
		}
    }

    void Start()
    {
		// Save data is loaded first because hint counts and star mode are read from CustomSaveData
		// during play.
		CustomSaveData.Load( );
        if( PostEffect != null )
        {
            PostEffect.transform.localPosition = new Vector3(0, 0, PostDepth);
        }

        if (TestStageName != null)
        {
            TestStageName.gameObject.SetActive(false);
        }

        EffectPanel.Init();

        InitStageList();
        InitItemList();

        // Each STATE value except NUM is registered here, with this controller as owner; INIT is
        // entered only after all of them exist.
        m_StateManager.AddState(STATE.WAIT, typeof(GameState_Wait), this);
        m_StateManager.AddState(STATE.INIT, typeof(GameState_Init), this);
        m_StateManager.AddState(STATE.SELECT, typeof(GameState_StageSelect), this);
        m_StateManager.AddState(STATE.PAUSE, typeof(GameState_Pause), this);
        m_StateManager.AddState(STATE.STAGE_INIT, typeof(GameState_StageInit), this);
        m_StateManager.AddState(STATE.PLAYER_WAIT, typeof(GameState_PlayerWait), this);
        m_StateManager.AddState(STATE.PLAYER_SWIPE, typeof(GameState_PlayerSwipe), this);
        m_StateManager.AddState(STATE.PLAYER_ACTION_WAIT, typeof(GameState_PlayerActionWait), this);
        m_StateManager.AddState(STATE.COLOR_CHANGE, typeof(GameState_ColorChange), this);
        m_StateManager.AddState(STATE.CLEAR, typeof(GameState_Clear), this);
        m_StateManager.AddState(STATE.GAMEOVER, typeof(GameState_GameOver), this);
        m_StateManager.AddState(STATE.HINT_USE, typeof(GameState_HintUse), this);
        m_StateManager.AddState(STATE.TUTORIAL, typeof(GameState_Tutorial), this);

        ChangeState(STATE.INIT);
    }

    // インスタンスの取得.
    public static GameController GetInstance ()
    {
        return I;
    }

    // ゲーム上のもろもろのクリアなど.
    public void GameClear()
    {
        // Returns everything to an idle WAIT state: clears the stored pause state, the game-over
        // flag, the input count and hint mode, then tears the board down with Reset.
        PrevState = STATE.NUM;
        GameOverFlag = false;
        m_InputCount	= 0;
        m_HintMode		= false;
        Reset();
        ChangeState(STATE.WAIT);
    }

    public void SetGameVisible(bool visible)
    {
        if (UIRoot != null)
        {
            UIRoot.SetActive(visible);
        }
        if (StageRoot != null)
        {
            StageRoot.SetActive(visible);
        }
        if (TouchHitPanel != null)
        {
            TouchHitPanel.SetActive(visible);
        }
        // The hint finger is hidden whether visible is true or false; UpdateHint turns it on when
        // hint mode needs it.
        if (HintFingerObj != null)
        {
            HintFingerObj.gameObject.SetActive(false);
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Runs on resume only, recording the game count and the ranking flag as page views.
        if (!pause)
        {
            Native.TrackPageView("/G/" + GameCount);
            Native.TrackPageView("/R/" + RankingFlag);
        }
    }
    void OnApplicationQuit()
    {
        Native.ProcessKillCommit();
    }

    public void SetFaceBookData()
    {
        Facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
        Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }

    public void ApplyPause()
    {
        // The state is read before the check so that OnRequestClosePauseMenu can return to it
        // after the switch to PAUSE.
        STATE prev = GetCurrentStateNo();
        // CheckInputState is true outside the three player-input states, so pausing is refused
        // during stage setup, clear, game over, the hint dialog and similar states.
        if (CheckInputState())
        {
            return;
        }
        App.Sound.PlaySE("OK");
        // Freezing time stops time-scaled tweens and deltaTime timers until a fade start or a menu
        // close sets the scale back to 1.
        Time.timeScale = 0f;
        App.UI.PauseMenu.Open(); 
		Pause = true;
        PrevState = prev;
        ChangeState(STATE.PAUSE);
    }

    protected override void OnRequestCreateTwitterMessage()
    {
		// The share text is the common message, a space, the store URL, a line feed and the hash
		// tag. The Result variants use the result message instead, and the LINE, WhatsApp and
		// Google+ variants leave out the line feed and tag.
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) + App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
    }
    protected override void OnRequestCreateResultTwitterMessage() 
	{
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) + App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
    }
	protected override void OnRequestCreateLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	protected override void OnRequestCreateResultLineMessage() 
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
	protected override void OnRequestCreateWhatsAppMessage()
	{
		m_WhatsAppMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	protected override void OnRequestCreateResultWhatsAppMessage() 
	{
		m_WhatsAppMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
	protected override void OnRequestCreateGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL); 
	}
	protected override void OnRequestCreateResultGooglePlusMessage() 
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
    protected override void OnRequestCreateFacebookInfo()
    {
		Facebook.Description	= App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
    }
    protected override void OnRequestCreateResultFacebookInfo() 
	{
		Facebook.Description	= App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG);
    }


	// ゲーム開始ロゴがフェードアウトした時に呼ばれる.
	protected override void OnCompleteGameStartFadeOut( )
	{
        m_StateManager.Change(STATE.INIT);
    }
	// ゲーム開始ロゴがフェードインした時に呼ばれる.
	protected override void OnCompleteGameStartFadeIn( )
	{
		GameStartFlag = true;
    }
	// リトライボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected override void OnRequestRetryFadeStart( )
    {
        Time.timeScale = 1f;
		App.Sound.StopBGM();
    }
	// リトライボタン押下によるフェードインが終わった時に呼ばれる.
	protected override void OnCompleteRetryFadeIn()
    {
    }
	// リトライボタン押下によるフェードアウトが終わった時に呼ばれる.
	protected override void OnCompleteRetryFadeOut()
    {
        Time.timeScale = 1f;
        PrevState = STATE.NUM;
        SetPause(false);
        // GameClear already switches to WAIT; the ChangeState that follows moves on to INIT, which
        // runs Reset again.
        GameClear();
        ChangeState(STATE.INIT);
    }
	// タイトルボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected override void OnRequestTitleFadeStart( )
    {
        Time.timeScale = 1f;
		App.Sound.StopBGM();
    }
	// ステージセレクトボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected override void OnRequestStageSelectFadeStart()
    {
        Time.timeScale = 1f;
      	App.Sound.StopBGM();
    }	
	// タイトルボタン押下によるフェードアウトが終わった時に呼ばれる.
	protected override void OnCompleteTitleFadeOut( )
    {
        // Ads are turned back on when the game returns to the title.
        Native.enableAds( true );
        PrevState = STATE.NUM;
        SetPause(false);
        GameClear();
        ChangeState(STATE.WAIT);
    }
	// ポッブアップメニューのバックボタン押下によるフェードアウトが始まる時に呼ばれる.
	protected override void OnRequestClosePauseMenu()
    {
        Time.timeScale = 1f;
        // Restores the state captured in ApplyPause.
        ChangeState(PrevState);	
    }


	// ランキング送信用データの暗号化コールバック
	// 引数　	： なし
	// 戻り値	： 暗号化したデータ
	protected override int OnRequestEncordRankingSendData()
	{
		return 0;
    }
	// ランキング受信データの暗号化コールバック
	// 引数　	： data 復号化元データ 
	// 戻り値	： 復号化したデータ
	protected override string OnRequestDecordRankingRecieveData( int data )
	{
		return string.Empty;
	}


    public static  void SetPause(bool pause)
    {
        // Does nothing before Awake has set I.
        if (I != null)
        {
            Pause = pause;
        }
    }
    public static bool CheckPause()
    {
        return Pause;
    }

    /// <summary>
    /// Loads each listed stage asset from Resources/StageDataList by name and stamps it with the
    /// world and stage index from its list entry. StageMax becomes one more than the index of the
    /// last entry that loaded. With five entries where only the fifth fails, StageMax is 4. A
    /// failure in the middle leaves a null gap in StageAssetList but does not lower StageMax.
    /// </summary>
    private void InitStageList()
    {
        if (StageListObj != null)
        {
            StageAssetList = new StageDataList[StageListObj.Param.Length];
            for (int i = 0; i < StageListObj.Param.Length; i++)
            {
                StageAssetList[i] = (StageDataList)Resources.Load("StageDataList/" + StageListObj.Param[i].StageAssetName);
                if (StageAssetList[i] != null)
                {
                    StageAssetList[i].stageSettingData.WorldIdex = StageListObj.Param[i].WorldIndex;
                    StageAssetList[i].stageSettingData.StageIndex = StageListObj.Param[i].StageIndex;
                    StageMax = i + 1;
                }
            }
        }
    }
    /// <summary>
    /// Keys are prefab names, so two prefabs with the same name under Resources/ItemList make
    /// Dictionary.Add throw.
    /// </summary>
    private void InitItemList()
    {
        GameObject[] prefabs = Resources.LoadAll<GameObject>("ItemList/");
        for (int i = 0; i < prefabs.Length; i++)
        {
            ItemList.Add(prefabs[i].name, prefabs[i]);
        }
    }

    void Update () 
	{
	}

    public void ChangeState(STATE state)
    {
        m_StateManager.Change(state);
    }

    public STATE GetCurrentStateNo()
    {
        return m_StateManager.CurrentStateNo;
    }

    // 盤面をリセット.
    public void Reset()
    {
        // Resets the per-attempt input and hint state and destroys everything CreateStage built,
        // so it must run before a new stage is created.
        m_InputCount	= 0;
        m_HintMode		= false;
		if( MainCamera != null ){
            SetBackGroundColor(DefaultBackColor);
		}
        ReleasePlanetPostEffect();
        ReleasePlanetBackGround();

        ReleasePlayer();
        Singleton<ItemManager>.GetInstance().Release();
        Singleton<BackGroundManager>.GetInstance().Release();
        Singleton<EffectManager>.GetInstance().AllRelease();
    }

    public void SetBackGroundColor(Color color)
    {
        if (MainCamera != null)
        {
            MainCamera.backgroundColor = color;
        }
    }

    /// <summary>
    /// Instantiates PlayerPrefab under PanelRoot, initialises it with the stage data and makes it
    /// CurrentObject, which the game states drive. Returns false only when the instance has no
    /// Player component.
    /// </summary>
    public bool CreatePlayer( StageDataList stageData )
    {
        GameObject prefab = Instantiate(PlayerPrefab);
        if( prefab != null )
        {
            m_Player = prefab.GetComponent<Player>();
        }
        if (m_Player == null)
        {
            return false;
        }
        if (m_Player != null)
        {
            m_Player.transform.parent = PanelRoot.transform;
            m_Player.Init(stageData, false);
            CurrentObject = m_Player;
        }
        return true;
    }
    public void ReleasePlayer()
    {
        if (m_Player != null)
        {
            m_Player.Release();
            Destroy(m_Player.gameObject);
            m_Player = null;
        }
    }

    public bool CreateStage(int id)
    {
		// id must be a valid index into StageAssetList. ReqChangeStage first wraps ids past the
		// end back to 0.
		stageData = StageAssetList[ id ];
		if( stageData == null ){
			return false;
		}
        if (PostEffect != null)
        {
            // For an 8 by 10 stage with 36-pixel blocks, the post effect becomes 288 by 360.
            PostEffect.width = BlockSize.x * stageData.stageSettingData.Width;
            PostEffect.height = BlockSize.y * stageData.stageSettingData.Height;
        }
        CreatePlayer(stageData);

        // World indices start at 1 while PLANET starts at 0: world 1 gives GREEN, world 4 gives
        // RED, and world 6 is clamped to RED.
        CreatePlanetPostEffect(stageData.stageSettingData.WorldIdex - 1);
        CreatePlanetBackGround(stageData.stageSettingData.WorldIdex - 1);
        Singleton<BackGroundManager>.GetInstance().CreateStage(stageData);
        Singleton<ItemManager>.GetInstance().CreateStage(stageData);

        return true;
    }

    public bool ReqStageSelect()
    {
        return true;
    }

    public bool ReqChangeStage(int id = -1)
    {
        // With no id the current stage is rebuilt, which is how RetryStage restarts a stage.
        if (id <= -1)
        {
            id = NowStageCount;
        }
        // An id past the last stage wraps to the first: with 10 list entries, id 10 becomes 0.
        if (id >= StageListObj.Param.Length)
        {
            NowStageCount = 0;
            id = 0;
        }
        SetGameVisible(true);
        // Reset runs before CreateStage so the old player and planet objects are destroyed first,
        // and STAGE_INIT is entered only after the new board exists.
        Reset();
        CreateStage(id);
        NowStageCount = id;
        ChangeState(STATE.STAGE_INIT);
        return true;
    }
    /// <summary>
    /// Spends one saved hint and turns hint mode on. It returns false without spending when hint
    /// mode is already on or no hints remain.
    /// </summary>
    public bool ReqHintMode()
    {
        bool hadInput = false;
        if (GetHintMode())
        {
            return false;
        }
        if (CustomSaveData.save_field.hintCount <= 0)
        {
            return false;
        }
        CustomSaveData.save_field.hintCount--;
        CustomSaveData.Save();
        // If the player has already moved, the stage is rebuilt so the hint sequence starts from
        // the first move. ReqChangeStage ends in STAGE_INIT, so PLAYER_WAIT is entered only when
        // no rebuild happened.
        if (m_InputCount > 0)
        {
            hadInput = true;
            ReqChangeStage();
        }
        // Must come after ReqChangeStage, whose Reset clears hint mode.
        SetHintMode(true);
        if (!hadInput)
        {
            ChangeState(STATE.PLAYER_WAIT);
        }
        return true;
    }

    public void AddInputCount()
    {
        m_InputCount++;
    }
    public int GetInputCount()
    {
        return m_InputCount;
    }

    public void SetHintMode(bool hint)
    {
        m_HintMode = hint;
    }
    public bool GetHintMode()
    {
        return m_HintMode;
    }
    /// <summary>
    /// In hint mode, shows the hint finger the first time it is found inactive, aimed from the
    /// player's position for the move number given by the input count. It then returns the
    /// direction the hint expects. Outside hint mode it returns DIR.NONE.
    /// </summary>
    public Player.DIR UpdateHint()
    {
        if( GetHintMode() ){
            if (HintFingerObj.gameObject.activeSelf == false)
            {
                HintFingerObj.gameObject.SetActive(true);
                HintFingerObj.SetDir( stageData, GetInputCount(), CurrentObject.transform.position );
            }
            return HintFinger.GetDir( stageData, GetInputCount() );
        }
        return Player.DIR.NONE;
    }

    public void RetryStage(bool force = false)
    {
        // GameState_GameOver passes force because GAMEOVER is not an input state, and the call
        // would otherwise be refused.
        if (!force)
        {
            if (CheckInputState())
            {
                return;
            }
        }
		App.GameControl.SendMessage( "OnRequestNextStageFadeStart" );
        // Fades out over 2 seconds, rebuilds the current stage while the screen is black, then
        // fades in over 1 second. The SendMessage calls notify the game control object at each
        // phase.
        App.UI.FadeOut(() =>
        {
			App.GameControl.SendMessage( "OnCompleteNextStageFadeOut" );
			App.State.Change( ApplicationManager.STATE.GAME );
			GameController.GetInstance().ReqChangeStage();
			App.UI.FadeIn(() => { 
				App.GameControl.SendMessage( "OnCompleteNextStageFadeIn" );
			}, 1f);
		}, 2f);
    }

    public void StageSelect()
    {
        if (CheckInputState())
        {
            return;
        }

        App.UI.FadeOut(() =>
        {
			App.State.Change(ApplicationManager.STATE.STAGESELECT);
            // GameClear runs behind the fade, leaving the controller in WAIT for the stage select
            // screen.
            GameController.GetInstance().GameClear();
			App.UI.FadeIn(() => { 
				App.GameControl.SendMessage( "OnCompleteNextStageFadeIn" );
			}, 1f);
        }, 2f);
    }

    public void CreatePlanetPostEffect(int planetID)
    {
        // Any previous effect is destroyed first, so only one planet effect exists at a time.
        ReleasePlanetPostEffect();
        if (planetID < 0) planetID = 0;
        if (planetID >= (int)PLANET.NUM) planetID = (int)PLANET.NUM - 1;
        PlanetEffect = Instantiate(PlanetEffectPrefab[planetID]);
    }
    public void ReleasePlanetPostEffect()
    {
        if (PlanetEffect != null)
        {
            Destroy(PlanetEffect);
            PlanetEffect = null;

        }
    }
    public void CreatePlanetBackGround(int planetID)
    {
        ReleasePlanetBackGround();
        if (planetID < 0) planetID = 0;
        if (planetID >= (int)PLANET.NUM) planetID = (int)PLANET.NUM - 1;
        PlanetBackGround = Instantiate(PlanetBackPrefab[planetID]);
        if (PlanetBackGround != null)
        {
            PlanetBackGround.transform.parent = PlanetRoot.transform;
            PlanetBackGround.transform.localPosition = Vector3.zero;
            PlanetBackGround.Init();
        }
    }
    public void ReleasePlanetBackGround()
    {
        if (PlanetBackGround != null)
        {
            Destroy(PlanetBackGround.gameObject);
            PlanetBackGround = null;
        }
    }
    
    /// <summary>
    /// Returns true when the controller is not in PLAYER_WAIT, PLAYER_SWIPE or PLAYER_ACTION_WAIT;
    /// callers treat true as "ignore this request".
    /// </summary>
    public static bool CheckInputState()
    {
        STATE state = GetInstance().GetCurrentStateNo();
        if (state != STATE.PLAYER_SWIPE && state != STATE.PLAYER_WAIT && state != STATE.PLAYER_ACTION_WAIT)
        {
            return true;
        }
        return false;
    }
    
}
