/*
 * Applies the effect of an item the player hit. After a 0.2 second delay it recolours the
 * background around the item, can match the player's colour to the item and can delete the item.
 * It then waits for the background effect and for the player before returning to
 * PLAYER_ACTION_WAIT.
 */
using UnityEngine;

public class GameState_ColorChange : State<GameController>
{
    float m_Time;
    bool m_Flag;

    public override void OnEnter()
    {
        m_Time = 0f;
        m_Flag = false;
    }
    public override void OnExit()
    {
    }
    void Update()
    {
        if (m_Flag == false)
        {
            m_Time += Time.deltaTime;
            // Uses scaled time, so the delay stops while Time.timeScale is 0.
            if(m_Time >= 0.2f)
            {
                m_Flag = true;
                _ChangeColor();
            }
        }
        // Checked every frame, so the state cannot leave while a background effect is playing,
        // even after the colour has been applied.
        if (Singleton<BackGroundManager>.GetInstance().IsNowEffect())
        {
            return;
        }
        if (m_Flag && Owner.CurrentObject.ChangeWait())
        {
            Owner.ChangeState(GameController.STATE.PLAYER_ACTION_WAIT);
        }
    }
    void _ChangeColor()
    {
        // With no hit item nothing changes, and the state just waits for the player.
        if (Owner.CurrentObject.HitItem != null)
        {
           Owner.CurrentObject.ApplyAnimIdle(Player.DIR.NONE);
            BackGroundBase.KIND kind = Owner.CurrentObject.HitItem.GetDeleteBlockKind();
            Singleton<BackGroundManager>.GetInstance().ChangeBackGround(
                kind,
                Owner.CurrentObject.HitItem.GetPositionX(),
                Owner.CurrentObject.HitItem.GetPositionY(),
                Owner.stageData.stageSettingData.Width,
                Owner.stageData.stageSettingData.Height);
            if (Owner.CurrentObject.HitItem.SamePlayerColorFlag)
            {
                GameController.GetInstance().CurrentObject.SetPlayerColor(kind);
            }
            if (Owner.CurrentObject.HitItem.UseDeleteFlag)
            {
                Singleton<ItemManager>.GetInstance().Delete(Owner.CurrentObject.HitItem);
            }
        }
    }
}
