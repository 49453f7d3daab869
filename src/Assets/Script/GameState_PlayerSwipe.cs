/*
 * Handles a swipe while the touch is held. Each frame it refreshes the hint, casts the touch onto
 * the TouchHit layer and lets the player try a move. An accepted move counts an input and goes to
 * PLAYER_ACTION_WAIT, and releasing the touch returns to PLAYER_WAIT.
 */
using UnityEngine;

public class GameState_PlayerSwipe : State<GameController>
{
    public override void OnEnter()
    {
    }
    public override void OnExit()
    {
    }
    void Update()
    {
        Vector3 mousePos = Vector3.zero;
        Player.DIR hintDir = Owner.UpdateHint();

        if (Common.IsButtonDown(ref mousePos))
        {
            // The mask 1 << layer limits the ray to the single TouchHit layer.
            if (Common.ScreenToRaycast(GameController.GetInstance().MainCamera, ref mousePos, 1 << LayerMask.NameToLayer("TouchHit")))
            {
                // hintDir is DIR.NONE outside hint mode.
                if (Owner.CurrentObject.TouchMove(Owner.BaseTouchPos, mousePos, Owner.stageData.stageSettingData.Width, Owner.stageData.stageSettingData.Height, hintDir))
                {
                    Owner.AddInputCount();
                    if (Owner.GetHintMode())
                    {
                        Owner.HintFingerObj.gameObject.SetActive(false);
                    }
                    Owner.ChangeState(GameController.STATE.PLAYER_ACTION_WAIT);
                }
            }
        }
        else
        {
            Owner.ChangeState(GameController.STATE.PLAYER_WAIT);
        }
    }
}
