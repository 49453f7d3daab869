/*
 * Decides what follows a trampoline step, using HitItem and the floor under the current cell.
 * Without a trampoline, an off-stage cell makes the player fall and conveyor or colour-ball items
 * hand over to their states. Otherwise, floor of another colour makes the player step on or jump,
 * and anything else leads to WAIT. With a trampoline, foreign floor sends the player out at once;
 * otherwise the cell two ahead is probed, where ink starts a two-cell INK_JUMP and anything else
 * leads to TRAMPOLINE_OUT.
 */
using UnityEngine;

public class PlayerState_Trampoline_Check : State< Player >
{
	public override void OnEnter()
	{
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// ジャンプ台で向きを変えたかどうか.
		bool trampoline_flag = true;

		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();


		// ジャンプ台に触れてなかったら.
		if( Owner.HitItem == null || Owner.HitItem.GetItemKind() != ItemBase.ITEM_KIND.JUMP )
		{
			// チェックフラグ OFF.
			trampoline_flag = false;
		}

		// 床を取得.
		BackGroundBase ground = BackGroundManager.GetInstance().GetObject( x, y );


		// ジャンプ台が無ければ
		// ジャンプ台があるけど向きが変えれない時.
		if( trampoline_flag == false )
		{
			// プレイヤーが移動した先が場外の場合.
			if( x < 0 ||
				y < 0 ||
				x >= GameController.GetInstance().stageData.stageSettingData.Width ||
				y >= GameController.GetInstance().stageData.stageSettingData.Height )
			{
				// 落下.
				Owner.ChangeState( Player.STATE.FALL );

				return;
			}


			// プレイヤーが移動した先がプレイヤー以外の場合(ジャンプ台でチェックしてから移動したので).
			bool ground_flag = true;
			// ground_flag stays true when the cell has no floor or floor of the player's own kind;
			// only then may a conveyor or colour ball take over.
			if( ground != null && ground.GetBlockKind() != Owner.GetPlayerKind() )
			{
				ground_flag = false;
			}

			// プレイヤーが移動した先にコンベアアイテムがあるなら.
			if( Owner.HitItem != null && ground_flag == true )
			{
				if( Owner.HitItem.GetItemKind() == ItemBase.ITEM_KIND.CONVAIR )
				{
					// ベルトコンベアへ.
					Owner.ChangeState( Player.STATE.CONVAIR );

					return;
				}
				else if( Owner.HitItem.GetItemKind() == ItemBase.ITEM_KIND.COLOR_BALL )
				{
					// カラーボールチェックへ.
					Owner.ChangeState( Player.STATE.COLORBALL_CHECK );

					return;
				}
			}
		}


		// 移動先にスターが有ったら.
		if( ItemManager.GetInstance().ApplyStar( x, y ) == true )
		{
			// アイテム取得.
			Owner.StarCount++;
		}


		// プレイヤー移動先地点が床があり.
		// ジャンプ台チェックが失敗したら.
		if( ground != null && ground.GetBlockKind() != Owner.GetPlayerKind() )
		{
			// ジャンプ台チェック成功していたら.
			if( trampoline_flag == true )
			{
				// ジャンプ台を抜けます.
				Owner.ChangeState( Player.STATE.TRAMPOLINE_OUT );
			}
			else	// チェック失敗したら.
			{
				// アイテムをチェックしながら移動するための処理.
				x = Owner.GetPositionX();
				y = Owner.GetPositionY();

				// 移動予定地点を取得し.
				Common.Move( Owner.Direction, ref x, ref y );

				// その移動先地点にアイテムがあるか確認.
				ItemBase stage_item = ItemManager.GetInstance().GetObject( x, y );

				// ここでチェックする.
				Owner.HitItem = stage_item;	// アイテムを取得したことにする→ ここでチェックされる.

				// プレイヤーを移動する.
				if( Owner.ChangeMove( Owner.Direction, 1, true ) == false )
				{
					// When ChangeMove refuses the one-cell step onto the probed item, the player
					// jumps one cell off the foreign-coloured floor instead.
					Owner.JumpDistance = 1;

					// ジャンプ.
					Owner.ChangeJump( Owner.Direction );
				}
			}


			return;
		}


		// ジャンプ台に触れていなければ待機へ.
		if( trampoline_flag == false )
		{
			// Without a trampoline and with no other case applying, the player stops here.
			Owner.ChangeState( Player.STATE.WAIT );

			return;
		}

		// ジャンプ台の着地予定地点.
		Common.Move( Owner.Direction, ref x, ref y, 2 );


		// 移動先にアイテムがあったら.
		ItemBase item = ItemManager.GetInstance().GetObject( x, y );
		if( item == null )
		{
			// ジャンプ台終了へ.
			Owner.ChangeState( Player.STATE.TRAMPOLINE_OUT );

			return;
		}
		else
		{
			// インクアイテムだったら現座標にいない用に調整してペンキへ.
			if( item != null && item.GetItemKind() == ItemBase.ITEM_KIND.INK )
			{
				Owner.HitItem = item;

				// Two cells matches the trampoline landing spot probed above, so INK_JUMP lands
				// exactly on that ink item.
				Owner.JumpDistance = 2;

				Owner.ChangeState( Player.STATE.INK_JUMP );

				return;
			}
			// ジャンプ台だったらそのままジャンプする.
			if( item != null && item.GetItemKind() == ItemBase.ITEM_KIND.JUMP )
			{
				Owner.HitItem = item;

				// ジャンプ台を抜けます.
				Owner.ChangeState( Player.STATE.TRAMPOLINE_OUT );

			}
			else
			{
				// ジャンプ台を抜けます.
				Owner.ChangeState( Player.STATE.TRAMPOLINE_OUT );
			}
		}
	}
}
