/*
 * On entry, decides whether a one-time tutorial message is due for the current stage and input
 * count. If one is, it turns hint mode off and shows an OK dialog; once the dialog closes, the
 * tutorial's saved flag is set, hint mode returns and the state re-enters itself so the next
 * message in the chain can show. When nothing is due, it moves straight to PLAYER_WAIT. Seen flags
 * persist in CustomSaveData, keyed by the KIND value.
 */
using UnityEngine;

/// <summary>
/// チュートリアル
/// </summary>
public class GameState_Tutorial : State<GameController>
{
	
	/// <summary>
	/// The integer value of each entry is its save key, so reordering the entries changes which
	/// saved flag belongs to which tutorial.
	/// </summary>
	public enum KIND
	{
		TUTORIAL_A00,
		TUTORIAL_A01,
		TUTORIAL_A02,
		
		TUTORIAL_B00,
		TUTORIAL_B01,
		TUTORIAL_B02,
		
		TUTORIAL_C,
		TUTORIAL_D,
		TUTORIAL_E,
		TUTORIAL_F,
		TUTORIAL_G,
		
		NUM,
	}
	/// <summary>
	/// Starts true on each entry and is set false only by an unseen tutorial; Update uses it to
	/// skip straight to play.
	/// </summary>
	bool m_TutorialFlag = true;
	bool m_Finish;
    string m_StringName = string.Empty;
	int m_Key;
	
	public GameState_Tutorial()
	{
		//共通で入る処理をここに記述
	}

	public override void OnEnter()
	{
		m_TutorialFlag = true;
		m_StringName = string.Empty;
		m_Finish = false;
		m_Key = 0;
		
		ApplyTutorial( );
		
		// The dialog callback only sets m_Finish; saving and the state change happen in Update.
		if ( m_TutorialFlag == false )
		{
			App.UI.Dialog.ShowOK( m_StringName , delegate() {
				m_Finish = true;
			} );
		}
	}
	
	private void ApplyTutorial( )
	{
		// Star mode skips all tutorials and leaves m_TutorialFlag true.
		if ( CustomSaveData.save_field.starModeFlag )
		{
			return;
		}
			
		// Entries are checked in order and checking stops at the first unseen match. For the first
		// stage with one input, A01 shows first, and A02 shows on the re-entry after A01 is marked
		// seen.
		if ( GameController.GetInstance ().NowStageCount == 0 && ShowTutorial( stageNo : 1 , inputCount : 0,
                                                                               key : KIND.TUTORIAL_A00, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_A_00 ) ) )
        {
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 0 && ShowTutorial( stageNo : 1 , inputCount : 1,
                                                                                   key : KIND.TUTORIAL_A01, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_A_01 ) ) )
		{
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 0 && ShowTutorial( stageNo : 1 , inputCount : 1,
                                                                                   key : KIND.TUTORIAL_A02, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_A_02 ) ) )
		{
			return;
		}		
		else if ( GameController.GetInstance ().NowStageCount == 1 && ShowTutorial( stageNo : 2 , inputCount : 0,
                                                                                   key : KIND.TUTORIAL_B00, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_B_00 ) ) )
		{
			return;
		}		
		else if ( GameController.GetInstance ().NowStageCount == 1 && ShowTutorial( stageNo : 2 , inputCount : 0,
                                                                                   key : KIND.TUTORIAL_B01, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_B_01 ) ) )
		{
			return;
		}		
		else if ( GameController.GetInstance ().NowStageCount == 1 && ShowTutorial( stageNo : 2 , inputCount : 1,
                                                                                   key : KIND.TUTORIAL_B02, strName : App.UI.GetGameMessage( Message.Game_msg.TUTORIAL_B_02 ) ) )
		{
			return;
		}		
		else if ( GameController.GetInstance ().NowStageCount == 20 && ShowTutorial( stageNo : 21 , inputCount : 0,
                                                                                    key : KIND.TUTORIAL_C, strName : App.UI.GetGameMessage( Message.Game_msg.GIMIK_CONVAIR_BODY ) ) )
		{
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 30 && ShowTutorial( stageNo : 31 , inputCount : 0,
                                                                                    key : KIND.TUTORIAL_D, strName : App.UI.GetGameMessage( Message.Game_msg.GIMIK_JUMP_BODY ) ) )
		{
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 40 && ShowTutorial( stageNo : 41 , inputCount : 0,
                                                                                    key : KIND.TUTORIAL_E, strName : App.UI.GetGameMessage( Message.Game_msg.GIMIK_VACUUM_BODY ) ) )
		{
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 50 && ShowTutorial( stageNo : 51 , inputCount : 0,
                                                                                    key : KIND.TUTORIAL_F, strName : App.UI.GetGameMessage( Message.Game_msg.GIMIK_COLOR_BODY ) ) )
		{
			return;
		}
		else if ( GameController.GetInstance ().NowStageCount == 60 && ShowTutorial( stageNo : 61 , inputCount : 0,
                                                                                    key : KIND.TUTORIAL_G, strName : App.UI.GetGameMessage( Message.Game_msg.GIMIK_TUNNEL_BODY ) ) )
		{
			return;
		}
	}
	
	public override void OnExit()
	{
		//共通で抜ける処理をここに記述
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_TutorialFlag )
		{
			Owner.ChangeState( GameController.STATE.PLAYER_WAIT );
		}
		else if ( m_Finish )
		{
			// m_Key names the dictionary entry that ShowTutorial created, so the save marks
			// exactly the message just shown.
			CustomSaveData.save_field.tutorials[m_Key] = true;
			CustomSaveData.Save();
			Owner.SetHintMode( true );
			Owner.ChangeState( GameController.STATE.TUTORIAL );
		}
	}
	
	bool ShowTutorial( int stageNo , int inputCount , KIND key , string strName )
	{
		// stageNo counts from one while NowStageCount counts from zero, so stageNo 21 matches
		// NowStageCount 20.
		if ( GameController.GetInstance ().NowStageCount == stageNo-1 && inputCount == Owner.GetInputCount() )
		{
			// A tutorial met for the first time is recorded as unseen. A seen one sets
			// m_TutorialFlag true and returns false, so the caller tries the next entry.
			if ( CustomSaveData.save_field.tutorials.ContainsKey( (int)key ) == false )
			{
				CustomSaveData.save_field.tutorials.Add( (int)key , false );
			}
			
			m_TutorialFlag = CustomSaveData.save_field.tutorials[(int)key];
			
			if ( m_TutorialFlag == false )
			{
				m_StringName = strName;
				m_Key = (int)key;
				Owner.SetHintMode( false );
				return true;
			}
		}
		return false;
	}
	
}
