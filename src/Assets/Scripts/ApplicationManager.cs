/*
 * Switches the app between its screens. Change closes every other screen that is active, opens the
 * state's own screen if it is closed, then fades in that state's BGM. The class also gives the
 * device language for messages and API queries, and counts launches in the save data on Awake.
 */
using System;
using UnityEngine;

/// <summary>
/// アプリの状態(画面)管理.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
	/// <summary>
	/// アプリの状態.
	/// </summary>
	public enum STATE
	{
		MENU,
		GAME,
		STAGESELECT,
		RANKING,
		FORTUNETELLING,
	}

	/// <summary>
	/// ステージセレクト画面のBGM.
	/// </summary>
	[SerializeField]
	private string m_StageSelectBGM_Key = "SELECT";

	/// <summary>
	/// 端末の言語.
	/// </summary>
	public static MessageData.LANGUAGE CurrentLanguage
	{
		get {
			// Any system language not listed here falls back to ENGLISH.
			switch( Application.systemLanguage )
			{
			case SystemLanguage.Japanese:
				return MessageData.LANGUAGE.JAPAN;
			case SystemLanguage.Korean:
				return MessageData.LANGUAGE.KOREAN;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				return MessageData.LANGUAGE.CHINESE;
			case SystemLanguage.ChineseTraditional:
				return MessageData.LANGUAGE.TAIWAN;
			}
			return MessageData.LANGUAGE.ENGLISH;
		}
	}

	/// <summary>
	/// APIに渡す言語(ja, en...).
	/// </summary>
	public static string CurrentLangQuery
	{
		get {
			return MessageData.GetCurrentSuffix( CurrentLanguage );
		}
	}

	// 起動回数を数える.
	void Awake()
	{
		SaveData.Load();
		SaveData.SystemSaveData.PlayCount++;
		SaveData.Save();
	}

	/// <summary>
	/// 状態の変更. 開いている画面を閉じ、状態の画面を開いてBGMを流す.
	/// </summary>
	public void Change( STATE state )
	{
		UIManager ui = App.UI;
		if( ui == null )
		{
			return;
		}

		UIController next = GetScreen( ui, state );
		foreach( STATE s in Enum.GetValues( typeof(STATE) ) )
		{
			UIController screen = GetScreen( ui, s );
			// Screens that are already inactive are left alone, and the target screen is never
			// closed, so changing to the state already shown does not reopen it.
			if( screen != null && screen != next && screen.gameObject.activeSelf )
			{
				screen.Close();
			}
		}
		if( next != null && !next.gameObject.activeSelf )
		{
			next.Open();
		}

		PlayBGM( state );
	}

	/// <summary>
	/// 状態の画面.
	/// </summary>
	private UIController GetScreen( UIManager ui, STATE state )
	{
		switch( state )
		{
		case STATE.MENU:			return ui.Menu;
		case STATE.GAME:			return ui.Game;
		case STATE.STAGESELECT:		return ui.StageSelect;
		case STATE.RANKING:			return ui.Ranking;
		case STATE.FORTUNETELLING:	return ui.FortuneTelling;
		}
		return null;
	}

	/// <summary>
	/// 状態のBGM(ゲーム中はステージ開始時にワールドのBGMが流れる).
	/// </summary>
	private void PlayBGM( STATE state )
	{
		string key = null;
		// GAME has no case here, so its key stays null and nothing is played from this method.
		switch( state )
		{
		case STATE.MENU:
		case STATE.RANKING:
		case STATE.FORTUNETELLING:
			if( App.GameControl != null ) key = App.GameControl.MenuBGM_Key;
			break;
		case STATE.STAGESELECT:
			key = m_StageSelectBGM_Key;
			break;
		}
		// With no key or no SoundManager, the current BGM keeps playing.
		if( string.IsNullOrEmpty( key ) || App.Sound == null )
		{
			return;
		}
		App.Sound.FadeBGM( key, 1.0f, SoundManager.SOUND_KIND.BGM_00 );
	}
}
