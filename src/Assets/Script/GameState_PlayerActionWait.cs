/*
 * Waits for the player's move to finish and routes on the player's state. Ink wait leads to
 * COLOR_CHANGE and a completed fall leads to GAMEOVER. A finished move or an idle player leads to
 * a vacuum-item check before control passes to TUTORIAL.
 */
using UnityEngine;

public class GameState_PlayerActionWait : State<GameController>
{
    public override void OnEnter()
    {
    }
    public override void OnExit()
    {
    }
    void Update()
    {
        if (Owner.CurrentObject.IsState(Player.STATE.INK_WAIT))
        {
            Owner.ChangeState(GameController.STATE.COLOR_CHANGE);
        }
        else if (Owner.CurrentObject.IsState(Player.STATE.FALL_COMPLETE))
        {
            Owner.ChangeState(GameController.STATE.GAMEOVER);
        }
        else if( Owner.CurrentObject.IsState(Player.STATE.MOVE_END) || Owner.CurrentObject.IsState(Player.STATE.WAIT) )
        {
            // When items update and a vacuum item reaches the player's cell, the player is pulled
            // into another move and this state keeps waiting.
            if (Singleton<ItemManager>.GetInstance().UpdateItem())
            {
                int dis = 0;
                int x = Owner.CurrentObject.GetPositionX();
                int y = Owner.CurrentObject.GetPositionY();
                ItemVacuum vacuum = Singleton<ItemManager>.GetInstance().IsHitVacuum(Owner.CurrentObject.NowVacuumObj, ref dis, x, y, false);
                if (vacuum != null)
                {
                    Owner.CurrentObject.NowVacuumObj = vacuum.GetComponent<ItemBase>();
                    Owner.CurrentObject.HitItem = vacuum;
                    Owner.CurrentObject.ApplyMoveComplete(true);
                    return;
                }
            }
            Owner.CurrentObject.ChangeWait();
            Owner.ChangeState(GameController.STATE.TUTORIAL);
        }
    }
}
