/*
 * Runs the stage selection screen: a horizontally dragged strip holds one box of stage buttons per
 * world, and the pager dots, title, prev/next buttons, background fades and a per-world effect
 * follow the world nearest the centre. Open reloads the custom save, rebuilds every stage button
 * through ChangeStageSelect, places the strip at the world reached by progress and instantiates
 * one effect per world; Close destroys those effects. Update turns the strip position into
 * m_DraggableIndex every frame and eases the strip onto that world unless a finger or a Prev/Next
 * tween is moving it. Stages unlock from save keys of the form world*100+stage, and choosing one
 * fades out and starts the game with a zero-based stage index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ステージ選択用コントローラ
/// </summary>
public class UIStageSelect : UIController
{
    /// <summary>
    /// Only STAGE is ever assigned in this class, in both Open and ChangeStageSelect.
    /// </summary>
    public enum SUBSTATE
    {
        WORLD,
        STAGE,
        MAX
    };

    /// <summary>
    /// MAX_STAGE
    /// </summary>
    public int
        MAX_STAGE = 20;

    /// <summary>
    /// MAX_WORLD
    /// </summary>
    public int
        MAX_WORLD = 4;

    /// <summary>
    /// [SerializeField] 変数
    /// </summary>
    [SerializeField]
    private SUBSTATE m_SubState;

    /// <summary>
    /// CacheTrans
    /// </summary>
    private Transform
        m_CacheTrans;

    /// <summary>
    /// WorldGroup
    /// </summary>
    [SerializeField]
    private GameObject
        m_WorldGroup = null;

    /// <summary>
    /// StageGroup
    /// </summary>
    [SerializeField]
    private GameObject
        m_StageGroup = null;

    /// <summary>
    /// ScrollStageItems
    /// </summary>
    [SerializeField]
    private GameObject
        m_ScrollStageItems = null;

    /// <summary>
    /// StageCountLabels
    /// </summary>
    [SerializeField]
    private UILabel[]
        m_StageCountLabels = null;

    /// <summary>
    /// StageSprite
    /// </summary>
    private UISprite
        m_StageSprite = null;

    /// <summary>
    /// DraggablePanel
    /// </summary>
    [SerializeField]
    private UIDraggablePanel
        m_DraggablePanel = null;

    /// <summary>
    /// WorldGroupItems
    /// </summary>
    [SerializeField]
    private GameObject[]
        m_WorldGroupItems = null;

    /// <summary>
    /// ButtonStageSelect
    /// </summary>
    [SerializeField]
    private GameObject
        m_ButtonStageSelect = null;

    /// <summary>
    /// ButtonStageSelectList
    /// </summary>
    private List<GameObject>
        m_ButtonStageSelectList = new List<GameObject>();
        
    /// <summary>
    /// StageGroupBox
    /// </summary>
    [SerializeField]
    private GameObject
        m_StageGroupBox = null;
        
    /// <summary>
    /// Grid
    /// </summary>
    [SerializeField]
    private GameObject
        m_Grid = null;
        
    /// <summary>
    /// StageBoxList
    /// </summary>
    private List<GameObject>
        m_StageBoxList = new List<GameObject>();

    /// <summary>
    /// DraggableCamera
    /// </summary>
    [SerializeField]
    private UIDraggableCamera
        m_DraggableCamera = null;

    /// <summary>
    /// LabelStarCount
    /// </summary>
    [SerializeField]
    private UILabel
        m_LabelStarCount = null;

    /// <summary>
    /// LabelStarBackground
    /// </summary>
    [SerializeField]
    private UISprite
        m_LabelStarBackground = null;

    /// <summary>
    /// LabelStarGroup
    /// </summary>
    [SerializeField]
    private GameObject
        m_LabelStarGroup = null;

    /// <summary>
    /// PagerGroup
    /// </summary>
    [SerializeField]
    private GameObject
        m_PagerGroup = null;

    /// <summary>
    /// LabelTitle
    /// </summary>
    [SerializeField]
    private UILabel
        m_LabelTitle = null;

    /// <summary>
    /// ScrollPagers
    /// </summary>
    [SerializeField]
    private List<UISprite>
        m_ScrollPagers = null;

    /// <summary>
    /// WorldIndex
    /// </summary>
    private int
        m_WorldIndex = -1;

    /// <summary>
    /// StageIndex
    /// </summary>
    private int
        m_StageIndex = 0;

    /// <summary>
    /// EffectPrefab
    /// </summary>
    [SerializeField]
    private GameObject[]
        m_EffectPrefab = new GameObject[4];

    /// <summary>
    /// EffectPlanet
    /// </summary>
    private GameObject[]
        m_EffectPlanet = new GameObject[4];

    /// <summary>
    /// BackgroundSprites
    /// </summary>
    [SerializeField]
    private UISprite[]
        m_BackgroundSprites = null;
    
    /// <summary>
    /// ColorList
    /// </summary>
    private string[]
        m_ColorList = new string[]
    { "green",
        "blue",
        "yellow",
        "red"
    };
    
    /// <summary>
    /// ColorUnclearedList
    /// </summary>
    private string[]
        m_ColorUnclearedList = new string[]
    { "red",
        "yellow",
        "blue",
        "green"
    };

    /// <summary>
    /// WORLD_MARGIN
    /// </summary>
    private Vector2
        WORLD_MARGIN = new Vector2(500, 0);

    /// <summary>
    /// MARGIN
    /// </summary>
    private Vector2
        MARGIN = new Vector2(105, -90);

    /// <summary>
    /// START
    /// </summary>
    private Vector2
        START = new Vector2(-162, 70);

    /// <summary>
    /// SoundSetting
    /// </summary>
    [SerializeField]
    private UISprite
        m_SoundSetting = null;

    /// <summary>
    /// NextButton
    /// </summary>
    [SerializeField]
    private GameObject
        m_NextButton = null;

    /// <summary>
    /// PrevButton
    /// </summary>
    [SerializeField]
    private GameObject
        m_PrevButton = null;

    /// <summary>
    /// BG_PANEL_SIZE
    /// </summary>
    private Vector2
        BG_PANEL_SIZE = new Vector2(600, 800);

    /// <summary>
    /// DraggableIndex
    /// </summary>
    private int
        m_DraggableIndex = 0;

    /// <summary>
    /// IsAutoDrag
    /// </summary>
    private bool
        m_IsAutoDrag = false;

    /// <summary>
    /// 開く
    /// </summary>
    public override void Open()
    {
        // Save data is reloaded on every open so that clears saved since the last open are shown.
        CustomSaveData.Load();

        // A reference already set in the inspector is kept; only a null one is looked up, either
        // by child name or from Resources.
        if (m_CacheTrans == null)
        {
            m_CacheTrans = transform;
        }

        if (m_WorldGroup == null)
        {
            m_WorldGroup = transform.FindChild("WorldGroup").gameObject;
        }

        if (m_StageGroup == null)
        {
            m_StageGroup = transform.FindChild("StageGroup").gameObject;
        }

        if (m_ButtonStageSelect == null)
        {
            m_ButtonStageSelect = (GameObject)Resources.Load("Prefabs/UI/Button StageSelect");
        }

        m_StageGroup.SetActive(false);

        // With the defaults, 80 entries (20 stages × 4 worlds) in stageCleared switch star mode
        // on; nothing here switches it off.
        if (CustomSaveData.save_field.stageCleared.Count >= MAX_STAGE * MAX_WORLD)
        {
            CustomSaveData.save_field.starModeFlag = true;
        }

        base.Open();

        // Open goes straight to the stage view: the world group is hidden and ChangeStageSelect
        // rebuilds every button.
        m_SubState = SUBSTATE.STAGE;
        m_StageGroup.SetActive(true);
        m_WorldGroup.SetActive(false);
        
        ChangeStageSelect();

        AdjustSoundUI();
        // In star mode the star counter is shown and the pager moves 20 units down; otherwise the
        // counter is hidden and the pager returns to the origin.
        if (CustomSaveData.save_field.starModeFlag == true)
        {
            m_LabelStarGroup.SetActive(true);
            m_PagerGroup.transform.localPosition = Vector3.down * 20;
        }
        else
        {
            m_LabelStarGroup.SetActive(false);
            m_PagerGroup.transform.localPosition = Vector3.zero;
        }

        // Adds up the stored rank of every cleared stage and shows it against 20 × 3 × 4 = 240
        // with the defaults; ten stages cleared at rank 3 read 30/240.
        m_LabelStarCount.text = CustomSaveData.save_field.stageCleared.Sum(c => c.Value).ToString() + "/" + (MAX_STAGE * 3 * MAX_WORLD);
        
        Singleton<RewardManager>.I.CheckInstalledPackage();

        // 進行度からワールドを取り出し
        int stageProgress = GameController.GetInstance().NowStageCount / MAX_STAGE;

        // ドラッグパネルの移動
        var draggablePosition = m_DraggablePanel.transform.localPosition;
        // Puts the strip on the world reached so far: a NowStageCount of 45 gives 45 / 20 = 2 and
        // x = -1000.
        draggablePosition.x = stageProgress * -WORLD_MARGIN.x;
        m_DraggablePanel.transform.localPosition = draggablePosition;

        if (m_EffectPrefab != null)
        {
            // エフェクトのロード
            for (int i = 0; i < m_EffectPrefab.Length; i++)
            {
                // Slots with no prefab are skipped and an effect that already exists is kept, so
                // repeated opens do not create duplicates; Close destroys and clears them.
                if (m_EffectPrefab[i] == null || m_EffectPlanet[i] != null)
                {
                    continue;
                }
                // Each new effect starts hidden, and Update shows only the one for the current
                // world.
                m_EffectPlanet[i] = Instantiate(m_EffectPrefab[i]);
                if (m_EffectPlanet[i] != null)
                {
                    m_EffectPlanet[i].SetActive(false);
                }
            }
        }

        // ステージセレクト画面は演出用に奥行を深くする
        GameController.GetInstance().MainCamera.depth = 10;

        if (m_WorldIndex != -1)
        {
            // Shows the effect for the world that was current before, because the new instances
            // start hidden and Update only switches effects when the index changes, so landing on
            // the same world would leave it hidden.
            m_EffectPlanet[m_WorldIndex].SetActive(true);
        }
    }

    /// <summary>
    /// 「おすすめアプリ」
    /// </summary>
    private void OnPushRecommend()
    {
        // Without a network connection, only an error dialog is shown and the button action never
        // runs.
        if( !Native.IsConnectedNetwork() ) {
            Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
                               App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
                               App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
            return;
        }

        OnButtonPush( () => {
            // Two market kinds open an external page in the browser; every other market opens the
            // recommendation view inside the app and holds the lock until OnCloseWebview.
            if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE)
            {
                Application.OpenURL("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_ARGUMENT&ai=YOUR_AD_ID");
            }
            else if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE)
            {
                Application.OpenURL("http://m.publisher.example/");
            }
            else
            {
                ButtonLock = true;
                App.UI.RecommendApp.Open();
                // The view's close button is routed back to OnCloseWebview on this object.
                App.UI.RecommendApp.SetCloseButtonEvent(gameObject, "OnCloseWebview");
            }
        });
    }

    /// <summary>
    /// Webviewを閉じた
    /// </summary>
    private void OnCloseWebview()
    {
        App.UI.RecommendApp.Close();
        ButtonLock = false;
    }

    /// <summary>
    /// リセットする
    /// </summary>
    public void Reset()
    {
        // -1 means no world is selected; Open and Update then have no effect to switch off.
        m_WorldIndex = -1;
        m_StageIndex = 0;
    }

    /// <summary>
    /// イベント処理
    /// </summary>
    private void OnEvent(string message)
    {
        // Only messages that contain http are opened; anything else is ignored.
        if (message.Contains("http"))
        {
            Application.OpenURL(message);
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public override void Close()
    {
        base.Close();

        // エフェクトを破壊
        for (int i = 0; i < m_EffectPlanet.Length; i++)
        {
            Destroy(m_EffectPlanet[i]);
            // Slots are set to null so that the next Open instantiates fresh effects.
            m_EffectPlanet[i] = null;
        }

        // 不要なステージセレクトを無効化する
        GameController.GetInstance().MainCamera.depth = -5;
    }

    /// <summary>
    /// ワールド番号を押された時
    /// </summary>
    private void OnPushWorldSelect(GameObject button)
    {
        // The world number comes from the button name, so World3 gives 3.
        m_WorldIndex = int.Parse(button.name.Replace("World", string.Empty));

        var tween = m_WorldGroup.transform.GetChild(0).GetComponent<TweenPosition>();
        // The first child's tween is played backwards from its start; when it finishes, the
        // handler removes itself, rebuilds the stage buttons and releases the lock.
        tween.Play(false);
        tween.Reset();
        tween.onFinished = t =>
        {
            tween.onFinished = null;
            ChangeStageSelect();
            ButtonLock = false;
        };
    }

    /// <summary>
    /// 毎フレーム
    /// </summary>
    private void Update()
    {
        // Strip position measured in world widths: x = -730 gives -1.46, which rounds to world 1
        // and is clamped to 0..MAX_WORLD-1.
        float x = m_DraggablePanel.transform.localPosition.x / WORLD_MARGIN.x;
        m_DraggableIndex = Mathf.Clamp(Mathf.RoundToInt(Mathf.Abs(x)), 0, MAX_WORLD - 1);

        // Effects, pager dots, arrows and title are updated only when the nearest world changes.
        if (m_WorldIndex != m_DraggableIndex) {
            if (m_WorldIndex != -1) {
                m_EffectPlanet[m_WorldIndex].SetActive(false);
            }
            m_WorldIndex = m_DraggableIndex;
            if (m_WorldIndex != -1) {
                m_EffectPlanet[m_WorldIndex].SetActive(true);
            }

            for (int i = 0; i < m_ScrollPagers.Count; i++) {
                m_ScrollPagers[i].spriteName = "location_blank";
            }

            // The first world hides Prev and the last world hides Next; any world in between shows
            // both.
            if (m_WorldIndex == 0) {
                m_PrevButton.SetActive(false);
                m_NextButton.SetActive(true);
            } else {
                m_PrevButton.SetActive(true);
            }

            if (m_WorldIndex == MAX_WORLD - 1) {
                m_PrevButton.SetActive(true);
                m_NextButton.SetActive(false);
            } else {
                m_NextButton.SetActive(true);
            }

            // The current world's dot takes its colour from m_ColorList, and the title uses a key
            // such as WORLD_02 for index 1.
            m_ScrollPagers[m_WorldIndex].spriteName = "location_" + m_ColorList[m_WorldIndex];
            m_LabelTitle.text = App.UI.GetGameMessage(string.Format("WORLD_{0:D2}", (m_WorldIndex + 1)));
        }

        for (int i = 0; i < MAX_WORLD; i++) {
            if (x <= 0) {
                // s = clamp(|x| - i + 1, 0, 1): at x = -1.46, worlds 0 and 1 get 1, world 2 gets
                // 0.46 and world 3 gets 0, so backgrounds grow and fade in as the strip moves
                // right to left.
                float s = Mathf.Abs(Mathf.Clamp(Mathf.Abs(x) - i + 1, 0, 1));
                m_BackgroundSprites[i].alpha = s;

                Vector3 localScale = s * BG_PANEL_SIZE;
                // A zero scale is replaced by 0.01 so that a hidden background never gets a
                // zero-size transform.
                if (localScale == Vector3.zero) {
                    localScale = Vector3.one * 0.01f;
                }
                m_BackgroundSprites[i].transform.localScale = localScale;
            }
        }

        // When no mouse button is held and no Prev/Next tween is running, the strip eases toward
        // the snapped world and closes part of the gap each frame, with Time.deltaTime × 10 as the
        // step.
        if (Input.GetMouseButton(0) == false && m_IsAutoDrag == false) {
            var transform = m_DraggablePanel.transform;
            transform.localPosition = Vector3.Slerp(transform.localPosition,
                new Vector3(m_DraggableIndex * -1 * WORLD_MARGIN.x, 0, 0),
                Time.deltaTime * 10);
        }
    }

    /// <summary>
    /// ステージセレクトワールド選択へ移行する
    /// </summary>
    private void ChangeStageSelect()
    {
        m_SubState = SUBSTATE.STAGE;
        m_WorldGroup.SetActive(false);
        m_StageGroup.SetActive(true);

        // Buttons and boxes from an earlier build are destroyed first, so opening again does not
        // stack copies.
        foreach (GameObject item in m_ButtonStageSelectList)
        {
            Destroy(item);
        }
        
        m_ButtonStageSelectList.Clear();

        foreach (GameObject item in m_StageBoxList)
        {
            Destroy(item);
        }
        
        m_StageBoxList.Clear();

        // Four buttons per row inside each world box.
        int width = 4;

        // ステージボックスを生成
        for (int i=0; i < MAX_WORLD; i++) {
            GameObject stageBox = NGUITools.AddChild(m_Grid, m_StageGroupBox);
            // Each world box sits 500 units to the right of the previous one, which matches the
            // strip's snap distance.
            stageBox.transform.localPosition = new Vector3(i * WORLD_MARGIN.x, 0, 0);

            m_StageBoxList.Add(stageBox);

            for (int j = 0; j < MAX_STAGE; j++) {
                int index = j + i * MAX_STAGE;

                //　ボタンを生成
                GameObject button = NGUITools.AddChild(stageBox, m_ButtonStageSelect);
                // Grid position from the stage within its world: j = 5 is column 1, row 1, which
                // gives (-57, -20).
                button.transform.localPosition = new Vector3(START.x + MARGIN.x * (j % width), START.y + MARGIN.y * (j / width), -2);
                
                button.GetComponent<UIButtonMessage>().target = gameObject;
                // Names run from Stage1 to Stage80 with the defaults, and OnPushStageSelect parses
                // the number back out.
                button.transform.name = "Stage" + (index + 1).ToString();
                button.transform.FindChild("Label").GetComponent<UILabel>().text = (index + 1).ToString();
                // Every collider starts disabled, and the second pass below enables the cleared
                // ones.
                button.collider.enabled = false;

                m_ButtonStageSelectList.Add(button);
            }
        }
        
        // ボタンの有効化
        for (int i = 0; i < MAX_WORLD; i++) {
            for (int j = 0; j < MAX_STAGE; j++) {
                int index = j + i * MAX_STAGE;

                GameObject button = m_ButtonStageSelectList[index];

                if (index == 0) {
                    button.collider.enabled = true;
                }

                // The save key is world × 100 + stage, both counted from 1: world index 2 with
                // stage index 4 gives 305.
                int saveStageNo = (i + 1) * 100 + j + 1;
                int rank = -1;
                // When the key is missing, rank ends up 0, because TryGetValue writes the default
                // value on failure.
                bool cleared = CustomSaveData.save_field.stageCleared.TryGetValue(saveStageNo, out rank);
                m_ButtonStageSelectList[index].collider.enabled = cleared;


                // 未クリアだったら前のステージをクリアできていれば有効に。他はずっと無効に
                if (cleared == false) {
                    // 前ステージのクリアチェック
                    int prevRank = -1;
                    int prevIndex = 0;

                    if (j == 0) {
                        // The first stage of a world depends on the last stage of the world before
                        // it: for i = 1 this is 100 + 20 = 120. For i = 0 the key 20 matches no
                        // key of this form, so stage 1 is unlocked through index == 0 instead.
                        prevIndex = i * 100 + MAX_STAGE;
                    } else {
                        prevIndex = saveStageNo - 1;
                    }

                    bool prevCleared = CustomSaveData.save_field.stageCleared.TryGetValue(prevIndex, out prevRank);
                    if (prevCleared == true || index == 0) {
                        // A playable but uncleared stage gets its world's colour from
                        // m_ColorUnclearedList and a looping wobble; a locked stage only gets
                        // SetRank with false.
                        m_ButtonStageSelectList[index].GetComponent<StageButton>().SetRank(rank, true);
                        m_ButtonStageSelectList[index].GetComponent<StageButton>().SetBgSprite("button_stage_" + m_ColorUnclearedList[i]);
                        iTween.PunchRotation(
                            m_ButtonStageSelectList[index],
                            iTween.Hash("delay", 0.5f, "time", 2f, "z", 15f, "looptype", iTween.LoopType.loop)
                        );
                    } else {
                        m_ButtonStageSelectList[index].GetComponent<StageButton>().SetRank(rank, false);
                    }
                }
                else {
                    // Cleared stages take their world colour from m_ColorList.
                    m_ButtonStageSelectList[index].GetComponent<StageButton>().SetRank(rank, true);
                    m_ButtonStageSelectList[index].GetComponent<StageButton>().SetBgSprite("button_stage_" + m_ColorList[i]);
                }
            }
        }
    }

    /// <summary>
    /// ステージ番号を押された時
    /// </summary>
    private void OnPushStageSelect(GameObject button)
    {
        TweenPosition tween = m_StageGroup.GetComponent<TweenPosition>();
        // Sets the group tween's end point to the group's current position.
        tween.to = m_StageGroup.transform.localPosition;

        OnButtonPush(delegate
		{
			// A button named Stage23 gives 23, and the fade callback passes 22 on as the
			// zero-based index.
			m_StageIndex = int.Parse(button.name.Replace("Stage", string.Empty));
			App.Sound.StopBGM(string.Empty, 1.0f, SoundManager.SOUND_KIND.BGM_00);

			App.UI.FadeOut(delegate
	        {
				int stageIndex = m_StageIndex - 1;

				// The tracked page path uses the current world index and the one-based stage
				// number.
				Native.TrackPageView( "/Stage/" + m_WorldIndex + "/" + m_StageIndex );
	            App.State.Change(ApplicationManager.STATE.GAME);
	            GameController.I.ReqChangeStage(stageIndex);
				ButtonLock = false;
			}, 1.0f);
		});
    }

    /// <summary>
    /// サウンド設定ボタン押下処理
    /// </summary>
    private void OnPushSound()
    {
        // サウンド設定をON/OFFを切り替え
        SaveData.SystemSaveData.BGMEnabled = !SaveData.SystemSaveData.BGMEnabled;

        // BGMが停止状態だったのを動かすのはsound.PlayBGMで。状態を動かすのはPauseAll
        if (SaveData.SystemSaveData.BGMEnabled == false) {
            App.Sound.PauseAll(true);
            SaveData.SystemSaveData.BGMEnabled = false;
            SaveData.SystemSaveData.SEEnabled = false;
        } else {
            SaveData.SystemSaveData.BGMEnabled = true;
            SaveData.SystemSaveData.SEEnabled = true;
            // Turning music back on always restarts the SELECT track rather than unpausing.
            App.Sound.PlayBGM("SELECT", 1.0f, SoundManager.SOUND_KIND.BGM_00);
        }

        // 内部データを参照して、UIを再調整
        SaveData.Save();
        AdjustSoundUI();
    }

    /// <summary>
    /// サウンド設定に合わせてUIを調整
    /// </summary>
    private void AdjustSoundUI()
    {
        // The icon is grey while music is off and white while it is on.
        if (SaveData.SystemSaveData.BGMEnabled == false) {
            m_SoundSetting.color = Color.gray;
        } else {
            m_SoundSetting.color = Color.white;
        }
    }

    private void OnPushNext(GameObject button)
    {
        OnPushMove(1);
    }

    private void OnPushPrev(GameObject button)
    {
        OnPushMove(-1);
    }

    private void OnPushMove(int delta)
    {
        // While this flag is set, Update stops its own easing so the two do not pull the strip in
        // different directions; oncomplete clears it.
        m_IsAutoDrag = true;
        m_DraggableIndex += delta;
        // Clamped, so Next on the last world or Prev on the first leaves the index unchanged.
        m_DraggableIndex = Mathf.Clamp(m_DraggableIndex, 0, MAX_WORLD - 1);

        // Tweens the strip's x from its current spot to the target world over 0.3 s: Next from
        // world 1 moves it from -500 to -1000.
        iTween.ValueTo(
            gameObject,
            iTween.Hash(
                "from", m_DraggablePanel.transform.localPosition.x,
                "to", m_DraggableIndex * -1 * WORLD_MARGIN.x,
                "time", 0.3f,
                "onupdate", (System.Action<float>)(
                    (v) => {
                        Vector3 draggablePosition = m_DraggablePanel.transform.localPosition;
                        draggablePosition.x = v;
                        m_DraggablePanel.transform.localPosition = draggablePosition; 
                    }),
                "oncomplete", (System.Action<float>)((v) => { m_IsAutoDrag = false; })
                )
            );
    }

    /// <summary>
    /// 閉じるボタン押下処理
    /// </summary>
    private void OnPushClose()
    {
        OnButtonPush(delegate
		{
			// The lock is held through the fade and released in the fade callback after the switch
			// to the menu state.
			ButtonLock = true;

			App.UI.FadeOut(delegate {
				App.State.Change(ApplicationManager.STATE.MENU);
				App.UI.FadeIn(null, 1.0f);
				ButtonLock = false;
				// Clearing the world index means the next Open shows no leftover effect before
				// Update picks the world.
				m_WorldIndex = -1;
			}, 1.0f);
		});
    }

    /// <summary>
    /// デバッグ用GUI
    /// </summary>
    private void OnGUI()
    {
        // The debug buttons are drawn only when Property.release is false.
        if (Property.release) {
            return;
        }

        if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, 100, 50), "STAR MODE")) {
            CustomSaveData.Load();
            // Each debug button reloads the save, changes it and writes it back.
            CustomSaveData.save_field.starModeFlag = !CustomSaveData.save_field.starModeFlag;
            CustomSaveData.Save();
        }

        if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.1f, 100, 50), "CLEAR 0")) {
            CustomSaveData.Load();

            // Fills all 80 keys, from 101–120 through 401–420, with rank 0; the next button does
            // the same with rank 3.
            CustomSaveData.save_field.stageCleared.Clear();
            for (int i = 1; i <= 4; i++) {
                for (int j = 1; j <= 20; j++) {
                    int index = 100 * i + j;
                    CustomSaveData.save_field.stageCleared.Add(index, 0);
                }
            }

            CustomSaveData.Save();
        }

        if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.1f, 100, 50), "CLEAR 3")) {
            CustomSaveData.Load();

            CustomSaveData.save_field.stageCleared.Clear();
            for (int i = 1; i <= 4; i++) {
                for (int j = 1; j <= 20; j++) {
                    int index = 100 * i + j;
                    CustomSaveData.save_field.stageCleared.Add(index, 3);
                }
            }

            CustomSaveData.Save();
        }
    }
}
