/*
 * Asks the player whether to use a hint. The dialog callback only records the choice in m_Select,
 * and Update acts on it: it calls ReqHintMode on yes and returns to PLAYER_WAIT on no or cancel.
 */
using UnityEngine;

public class GameState_HintUse : State<GameController>
{
    /// <summary>
    /// -1 means no answer yet, 0 means yes, and 1 means no or cancel.
    /// </summary>
    int m_Select = -1;
    public override void OnEnter()
	{
        m_Select = -1;
        App.UI.Dialog.ShowYesNo(App.UI.GetGameMessage(Message.Game_msg.HINT_USE), (DIALOG_BUTTON button) =>
			{
                if( button == DIALOG_BUTTON.YES ){
                    m_Select = 0;
				}
                if( button == DIALOG_BUTTON.NO || button == DIALOG_BUTTON.CANCEL ){
                    m_Select = 1;
                }
            });
    }
    public override void OnExit()
    {
    }
    void Update()
    {
        if( m_Select == 0 )
        {
            GameController.GetInstance().ReqHintMode();
        }
        else if (m_Select == 1)
        {
            Owner.ChangeState(GameController.STATE.PLAYER_WAIT);
        }
    }
}
