/*
 * On entry, counts the loss and records a page view split by star mode and stage number. It then
 * unlocks an achievement and restarts the stage at once with a forced retry.
 */
using UnityEngine;

public class GameState_GameOver : State<GameController>
{
    public override void OnEnter()
    {
        GameController.GetInstance().ContiLoseCount++;
        if (CustomSaveData.save_field.starModeFlag)
        {
            Native.TrackPageView("/s/gameover/" + GameController.GetInstance().NowStageCount);
        }
        else
        {
            Native.TrackPageView("/n/gameover/" + GameController.GetInstance().NowStageCount);
        }
        Singleton<GooglePlayGameService>.I.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f);
        Owner.RetryStage(true);
    }
    public override void OnExit()
    {
    }
    void Update()
    {
    }
}
