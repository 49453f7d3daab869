/*
 * Does all its work on entry, because Update is empty. If the hit item is a conveyor, it clears
 * HitItem, turns the player to the conveyor's direction, and plays the conveyor sound and
 * animation. It then tries to move that way: ChangeMove takes over if Owner.Move succeeds,
 * otherwise the move completes.
 */
using UnityEngine;

public class PlayerState_Convair : State< Player >
{
	public override void OnEnter()
	{
		// Owner.Move writes into this count, and the same value is handed on to ChangeMove.
		int move_cnt = 0;

		ItemConvair	convair = null;

		// 方向に応じたベルトコンベアを取得.
		if( Owner.HitItem != null )
		{
			convair = Owner.HitItem.GetComponent<ItemConvair>();
			if( convair != null )
			{
				Owner.HitItem = null;

				Owner.Direction = convair.Direction;

				App.Sound.PlaySE("CONVAIR");

				// アニメーション変更
				Owner.ApplyAnimConvair( convair.Direction );
			}
		}

		// 向いている方向へ移動.
		if( Owner.Move(	Owner.Direction,
						ref move_cnt,
						GameController.GetInstance().stageData.stageSettingData.Width,
						GameController.GetInstance().stageData.stageSettingData.Height,
						ref Owner.WallHitFlag ) == true )
		{
			// 変更.
			Owner.ChangeMove( Owner.Direction, move_cnt );
		}
		else
		{
			// 移動完了.
			Owner.ApplyMoveComplete( true );
		}
	}

	public override void OnExit()
	{
	}

	void Update()
	{
	}
}
