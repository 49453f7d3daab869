/*
 * Runs the stage result screen. Awake wires the buttons listed in m_ButtonInfo through the base
 * class, logs a page view, and shows earned stars only in star mode. It also shows a
 * world-complete dialog on the first clear of every twentieth stage, saves the star count under
 * the stage prefix, and then checks achievements against the saved data. A caller then picks one
 * SetScoreAndRank overload, which chooses between the star panel and the rank panel. The button
 * handlers fade out, switch application state or stage, close this screen and release ButtonLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIResultClear : UIRetryMenuBase
{
	private const int MAX_STAR_NUM = 3;

	private UILabel     m_ScoreLabel	= null;
	private GameObject	m_PanelStar		= null;
	private GameObject	m_PanelRank		= null;
	private UILabel		m_RankLabel		= null;

	[SerializeField]
	private UISprite m_HighScoreSprite = null;
	[SerializeField]
	private GameObject[] m_BlankStarSprite;
	[SerializeField]
	private GameObject[] m_Stars;
	[SerializeField]
	private GameObject[] m_StarEffects;

	// ボタンごとのコールバック情報
	private ButtonCallbackInfo[] m_ButtonInfo = {
		new ButtonCallbackInfo("Panel Background/Button SNS",           "OnPushSNS"),
		new ButtonCallbackInfo("Panel Star/Button StageSelect Icon",    "OnPushStageSelect"),
		new ButtonCallbackInfo("Panel Star/Button Retry Icon",          "OnPushRetry"),
		new ButtonCallbackInfo("Panel Star/Button Next Icon",           "OnPushNext"),
		new ButtonCallbackInfo("Panel Rank/Button Title",               "OnPushReturnTitle"),
		new ButtonCallbackInfo("Panel Rank/Button Retry",               "OnPushRetry"),
	};

	private Transform[] m_StarHaloSprite = new Transform[MAX_STAR_NUM];
	private Vector3[]   m_StarHaloScale = new Vector3[MAX_STAR_NUM];
	private UISprite[]  m_StarSprite = new UISprite[MAX_STAR_NUM];

	// Use this for initialization
	void Awake()
	{
		Transform self_trans = transform;

		// ボタンメッセージの割り振り
		for (int i = 0; i < m_ButtonInfo.GetLength(0); ++i) {
			AttachEventToButtonMessage(ref m_ButtonInfo[i]);
		}

		// This is the key into stageCleared. UnlockAchievement later counts keys in the ranges
		// 100–199 up to 400–499 as four chapters.
		int stage_prefix = GameController.I.StageListObj.Param[GameController.I.NowStageCount].GetStagePrefix();
		// The page path separates star mode (/s/) from normal mode (/n/) and ends with the stage
		// count.
		if (CustomSaveData.save_field.starModeFlag) {
			Native.TrackPageView("/s/clear/" + GameController.I.NowStageCount);
		} else {
			Native.TrackPageView("/n/clear/" + GameController.I.NowStageCount);
		}

		// Returns null instead of throwing when the parent or the named child is missing.
		Func<Transform, string, UISprite> GetUISprite = delegate(Transform parent, string obj_name)
		{
			if (parent == null) {
				return null;
			}

			Transform current = parent.FindChild(obj_name);
			if (current == null) {
				return null;
			}

			return current.gameObject.GetComponent<UISprite>();
		};

		Transform rank_obj = self_trans.FindChild("Panel Rank");
		if (rank_obj != null) {
			m_PanelRank = rank_obj.gameObject;
			if (m_PanelRank != null) {
				Transform rank_label_obj = m_PanelRank.transform.FindChild("Label Rank");
				if (rank_label_obj != null) {
					m_RankLabel = rank_label_obj.gameObject.GetComponent<UILabel>();
				}
			}
		}

		// In star mode all three blank slots show, and the first StarCount filled stars and
		// effects are switched on over them. StarCount must stay within 0 to MAX_STAR_NUM because
		// it indexes these arrays.
		if (CustomSaveData.save_field.starModeFlag) {
			for (int i = 0; i < MAX_STAR_NUM; i++) {
				m_BlankStarSprite[i].SetActive(true);
			}
			for (int i = 0; i < MAX_STAR_NUM; i++) {
				m_Stars[i].SetActive(false);
				m_StarEffects[i].SetActive(false);
			}
			for (int i = 0; i < GameController.I.CurrentObject.StarCount; i++) {
				m_Stars[i].SetActive(true);
				m_StarEffects[i].SetActive(true);
			}
			// The sound name carries the count, so two stars plays RESULT_STAR2. No sound plays
			// for zero stars.
			if (GameController.I.CurrentObject.StarCount >= 1) {
				App.Sound.PlaySE("RESULT_STAR" + GameController.I.CurrentObject.StarCount);
			}
		} else {
			// Outside star mode every star object is hidden, blank slots included.
			for (int i = 0; i < MAX_STAR_NUM; i++) {
				m_BlankStarSprite[i].SetActive(false);
				m_Stars[i].SetActive(false);
				m_StarEffects[i].SetActive(false);
			}
		}

		// スコアラベルのゲット
		{
			Transform current = self_trans.FindChild("Panel Middle/Label Score");
			if (current != null) {
				m_ScoreLabel = current.gameObject.GetComponent<UILabel>();
			}
		}

		// スターパネルのゲット
		{
			Transform current = self_trans.FindChild("Panel Star");
			if (current != null) {
				m_PanelStar = current.gameObject;
			}
		}

		{
			int saved_star_num = 0;
			// This must be read before the save below. Once this stage is stored, it would no
			// longer count as new.
			bool is_new_stage = !CustomSaveData.save_field.stageCleared.TryGetValue(stage_prefix, out saved_star_num);
			// Only the first clear of a stage whose count plus one is a multiple of 20 qualifies,
			// for example 19, 39, 59 and 79.
			if (saved_star_num == 0 && is_new_stage
				&& GameController.I.NowStageCount != 0
				&& (GameController.I.NowStageCount + 1) % 20 == 0) {
				// The first clear of count 79 turns star mode on and saves it. The page view and
				// star display above were already drawn with the old flag.
				if (GameController.I.NowStageCount == 79 && !CustomSaveData.save_field.starModeFlag) {
					CustomSaveData.save_field.starModeFlag = true;
					CustomSaveData.Save();
				}

				// Buttons stay locked until the dialog's callback runs.
				ButtonLock = true;
				string strWorld = App.UI.GetGameMessage(Message.Game_msg.HINT_REVIEW);
				// Example: count 39 gives worldNum 2 and the message key WORLD_02. The key is
				// built with a literal 0, so it follows that pattern only for worlds 1 to 9.
				int worldNum = (GameController.I.NowStageCount + 1) / 20;
				string strWorldMsg = "WORLD_0" + worldNum;
				strWorld = string.Format(strWorld, App.UI.GetGameMessage(strWorldMsg));
				Singleton<RewardManager>.I.ShowClearDialog(0.3f, strWorld, delegate() {
					ButtonLock = false;
					// After the dialog shown at count 79, a second dialog announces star mode.
					if (GameController.I.NowStageCount == 79) {
						App.UI.Dialog.ShowOK(App.UI.GetGameMessage(Message.Game_msg.START_STARMODE), null);
					}
				});
			}

			// Saves when the new result is at least as good as the stored one, so a worse replay
			// never lowers the record. A first clear has saved_star_num 0 and is always saved.
			if (GameController.I.CurrentObject.StarCount >= saved_star_num) {
				CustomSaveData.save_field.stageCleared[stage_prefix] = GameController.I.CurrentObject.StarCount;
				CustomSaveData.Save();
			}
		}

		// Runs after the save so the achievement checks include this clear.
		UnlockAchievement();
	}

	private void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = true;
		App.UI.SNSMenu.Open();
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, which is why handlers can still set ButtonLock
	/// after calling Close.
	/// </summary>
	public override void Close()
	{
		base.Close();

		Destroy(gameObject);
	}

	/// <summary>
	/// This is the star-panel variant: it hides the rank panel and sets the score text at once. It
	/// needs Awake to have found Panel Middle/Label Score, since m_ScoreLabel is used without a
	/// null check.
	/// </summary>
	public void SetScoreAndRank(string score, int rank, bool isHighScore = false)
	{
		NGUITools.SetActive(m_PanelRank, false);
		NGUITools.SetActive(m_PanelStar, true);
		m_ScoreLabel.text = score;
		if (m_HighScoreSprite != null) {
			NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
		}
	}

	/// <summary>
	/// This is the rank-panel variant: it starts the label at 0 and counts up in ResultDirection.
	/// m_RankLabel must have been found under Panel Rank in Awake.
	/// </summary>
	public void SetScoreAndRank(int score, string rank, int stageLength, bool isHighScore = false)
	{
		NGUITools.SetActive(m_PanelRank, true);
		NGUITools.SetActive(m_PanelStar, false);
		m_ScoreLabel.text = "0";
		m_RankLabel.text = rank;

		StartCoroutine(ResultDirection(score, stageLength));

		if (m_HighScoreSprite != null) {
			NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
		}
	}

	private IEnumerator ResultDirection(int score, int stageLength)
	{
		// The speed is chosen so the count reaches score after 2 seconds. For a score of 1000,
		// end_point is 500, so after 1 second the label shows 500.
		float end_point = score/2f;

		float time = 0;
		while (time < 2.0f) {
			time += Time.deltaTime;
			float result_score = time*end_point;
			// The loop stops early if a long frame would overshoot. The line after the loop writes
			// the exact score.
			if (result_score > score) break;
			m_ScoreLabel.text = result_score.ToString("#0");
			yield return null;
		}
		m_ScoreLabel.text = score.ToString();
	}

	protected override void OnPushReturnTitle()
	{
		// Fades out for 2 seconds and resets stage select, then runs the base handler, which
		// starts its own OnButtonPush and fade sequence from inside this callback.
		OnButtonPush(delegate()	{
			App.UI.FadeOut(delegate() {
				App.UI.StageSelect.Reset();
				base.OnPushReturnTitle();	// 親クラスの処理を呼ぶ
				App.UI.FadeIn(delegate() {
				});
				ButtonLock = false;
			}, 2.0f);
		});
	}

	protected override void OnPushStageSelect()
	{
		OnButtonPush(delegate()	{
			App.UI.FadeOut(delegate() {
				// Inside the fade-out callback, this switches to stage select, destroys this
				// screen, then notifies GameControl once the fade-in ends.
				App.State.Change(ApplicationManager.STATE.STAGESELECT);
				Close();
				App.UI.FadeIn(delegate() {
					App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
				});
				ButtonLock = false;
			}, 2.0f);
		});
	}

	protected override void OnPushRetry()
	{
		OnButtonPush(delegate()	{
			App.GameControl.SendMessage("OnRequestNextStageFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteNextStageFadeOut");
				App.State.Change(ApplicationManager.STATE.GAME);
				// Reloads the same stage count. GameControl is told before the fade-out, after the
				// fade-out and after the fade-in.
				GameController.I.ReqChangeStage(GameController.I.NowStageCount);
				App.UI.FadeIn(delegate() {
					App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
				});
				ButtonLock = false;
				Close();
			}, 2.0f);
		});
	}

	private void OnPushNext()
	{
		GameController.GetInstance().ContiLoseCount = 0;	// これがないとチュートリアルに入ってしまう
		OnButtonPush(delegate()	{
			ButtonLock = false;
			// At count 79 neither branch fires, so play moves straight on to count 80 without the
			// hint check.
			if (GameController.I.NowStageCount == 79) {
			}
			// ヒントをまだ未所持であり、開通が0
			else if (!GameController.I.HintRewardFlag && CustomSaveData.save_field.hintCount == 0) {
				// The first press with no hint and hintCount 0 only shows this dialog and returns.
				// The callback sets HintRewardFlag, so the next press goes on to the next stage.
				App.UI.Dialog.ShowOK(App.UI.GetGameMessage(Message.Game_msg.HINT_INSTALL), delegate() {
					GameController.I.HintRewardFlag = true;
					ButtonLock = false;
				});
				return;
			}
			App.GameControl.SendMessage("OnRequestNextStageFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteNextStageFadeOut");
				App.State.Change(ApplicationManager.STATE.GAME);
				// Advances by one stage. This fade-out lasts 1 second, where the other handlers in
				// this class use 2.
				GameController.I.ReqChangeStage(GameController.I.NowStageCount + 1);
				App.UI.FadeIn(delegate() {
					App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
				});
				ButtonLock = false;
				Close();
			}, 1.0f);
		});
	}

	private void OnPushRegisterUserNameOK(string func_name, System.Action action)
	{
		// Asks GameControl to build the ranking data first. The data is sent only when the stored
		// point is not RankingController.ERROR_SCORE, and action runs either way.
		App.GameControl.SendMessage("OnRequestCreateRankingSendData");

		if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE) {
			App.Ranking.sendData();
		}

		action.Invoke();	// 次に進む
	}

	private bool ShouldOpenRegisterRanking()
	{
		if (SaveData.SystemSaveData.RegisterFlag) {
			return false;
		}
		// The flag is set before the name check, so after the first call this returns false even
		// if the name is still empty.
		SaveData.SystemSaveData.RegisterFlag = true;

		if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName)) {
			return false;
		}

		// Returns true only here, after opening the registration screen and releasing ButtonLock.
		App.UI.RegisterRanking.Open();
		ButtonLock = false;
		return true;
	}

	private void UnlockAchievement()
	{
		// A chapter is 20 stage keys, so its full star total is 20 * 3 = 60. Every check below
		// runs on each result screen while its condition holds, not only the first time.
		int STAGE_NUM = 20;
		int GET_ALL_STAR_NUM = STAGE_NUM*MAX_STAR_NUM;
		int currentStage = GameController.I.NowStageCount;
		Dictionary<int, int> stageCleared = CustomSaveData.save_field.stageCleared;

		{
			// Chapter achievement: needs exactly 20 stored keys in the range, with any star count
			// including 0.
			var range = from c1 in stageCleared where c1.Key >= 100 && c1.Key < 200 && c1.Value >= 0 select c1;
			if (range.Count() == STAGE_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CHAPTER_1>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 200 && c1.Key < 300 && c1.Value >= 0 select c1;
			if (range.Count() == STAGE_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CHAPTER_2>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 300 && c1.Key < 400 && c1.Value >= 0 select c1;
			if (range.Count() == STAGE_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CHAPTER_3>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 400 && c1.Key < 500 && c1.Value >= 0 select c1;
			if (range.Count() == STAGE_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CHAPTER_4>", 100.0f);
			}
		}
		{
			// Star achievement: stars across the range must add up to 60, which means three stars
			// on each of 20 stages.
			var range = from c1 in stageCleared where c1.Key >= 100 && c1.Key < 200 && c1.Value > 0 select c1;
			if (range.Sum(c=>c.Value) == GET_ALL_STAR_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_STAR_1>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 200 && c1.Key < 300 && c1.Value > 0 select c1;
			if (range.Sum(c=>c.Value) == GET_ALL_STAR_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_STAR_2>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 300 && c1.Key < 400 && c1.Value > 0 select c1;
			if (range.Sum(c=>c.Value) == GET_ALL_STAR_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_STAR_3>", 100.0f);
			}
		}
		{
			var range = from c1 in stageCleared where c1.Key >= 400 && c1.Key < 500 && c1.Value > 0 select c1;
			if (range.Sum(c=>c.Value) == GET_ALL_STAR_NUM) {
				Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_STAR_4>", 100.0f);
			}
		}
		// These compare against the current stage count only, so each one fires when that exact
		// count is cleared.
		if (currentStage == 20) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CONTINUE_20>", 100.0f);
		}
		if (currentStage == 30) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CONTINUE_30>", 100.0f);
		}
		if (currentStage == 40) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CONTINUE_40>", 100.0f);
		}
		if (currentStage == 50) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CONTINUE_50>", 100.0f);
		}
		if (currentStage == 60) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_CONTINUE_60>", 100.0f);
		}
		// Only the ball kind of this clear is checked, so at most one color achievement is sent
		// per call.
		var kind = GameController.GetInstance().CurrentObject.GetPlayerKind();
		if (kind == BackGroundBase.KIND.RED) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_1>", 100.0f);
		}
		else if (kind == BackGroundBase.KIND.BLUE) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_2>", 100.0f);
		}
		else if (kind == BackGroundBase.KIND.YELLOW) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_3>", 100.0f);
		}
		else if (kind == BackGroundBase.KIND.PURPLE) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_4>", 100.0f);
		}
		else if (kind == BackGroundBase.KIND.GREEN) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_5>", 100.0f);
		}
		else if (kind == BackGroundBase.KIND.ORANGE) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_COLOR_BALL_6>", 100.0f);
		}
		// The thresholds are strict and independent: an inkCount of 1001 unlocks all three in one
		// call.
		if (CustomSaveData.save_field.inkCount > 100) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_WING_10>", 100.0f);
		}
		if (CustomSaveData.save_field.inkCount > 500) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_WING_100>", 100.0f);
		}
		if (CustomSaveData.save_field.inkCount > 1000) {
			Singleton<GooglePlayGameService>.I.UnlockAchievement("<ACHIEVEMENT_ID_WING_1000>", 100.0f);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
