/*
 * Prepares each stage on entry: it passes the running lose count to the hint control, stops the
 * select-screen BGM and makes sure the world's own BGM is playing. Once App.UI reports that the
 * fade has ended, it hands control to the tutorial state.
 */
using UnityEngine;

/// <summary>
/// ステージ初期化
/// </summary>
public class GameState_StageInit : State<GameController>
{
	public GameState_StageInit()
	{
		//共通で入る処理をここに記述
	}

	public override void OnEnter()
	{
		Owner.HintControl.SetCount(Owner.ContiLoseCount);
        App.Sound.StopBGM("SELECT", 1.0f, SoundManager.SOUND_KIND.BGM_00);

        // World index 1 to 4 picks WORLD1 to WORLD4, and any other value falls back to WORLD1.
        // Each branch restarts music only when its track is not already playing, so consecutive
        // stages in one world keep the BGM running. StopAll clears every other sound before the
        // new track starts.
        if (Owner.stageData.stageSettingData.WorldIdex == 1)
        {
            if (!App.Sound.CheckPlay("WORLD1"))
            {
                App.Sound.StopAll();
                App.Sound.PlayBGM("WORLD1", 1.0f, SoundManager.SOUND_KIND.BGM_00);
            }
        }
        else if (Owner.stageData.stageSettingData.WorldIdex == 2)
        {
            if (!App.Sound.CheckPlay("WORLD2"))
            {
                App.Sound.StopAll();
                App.Sound.PlayBGM("WORLD2", 1.0f, SoundManager.SOUND_KIND.BGM_00);
            }
        }
        else if (Owner.stageData.stageSettingData.WorldIdex == 3)
        {
            if (!App.Sound.CheckPlay("WORLD3"))
            {
                App.Sound.StopAll();
                App.Sound.PlayBGM("WORLD3", 1.0f, SoundManager.SOUND_KIND.BGM_00);
            }
        }
        else if (Owner.stageData.stageSettingData.WorldIdex == 4)
        {
            if (!App.Sound.CheckPlay("WORLD4"))
            {
                App.Sound.StopAll();
                App.Sound.PlayBGM("WORLD4", 1.0f, SoundManager.SOUND_KIND.BGM_00);
            }
        }
        else
        {
            if (!App.Sound.CheckPlay("WORLD1"))
            {
                App.Sound.StopAll();
                App.Sound.PlayBGM("WORLD1", 1.0f, SoundManager.SOUND_KIND.BGM_00);
            }
        }
	}
	
	public override void OnExit()
	{
		//共通で抜ける処理をここに記述
	}
	
	// Update is called once per frame
	void Update ()
	{
		//ロードが終了した時
		if( !App.UI.CheckFade() )
		{
			//チュートリアルに行く
			Owner.ChangeState( GameController.STATE.TUTORIAL );
			return;
		}
	}
}
