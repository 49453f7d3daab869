/*
 * Settles a landed jump on its first Update. Floor that is not the player's kind bounces the
 * player into another jump. Otherwise it collects any star, records any item on the cell as
 * HitItem, completes the move and shows the idle pose.
 */
using UnityEngine;

public class PlayerState_JumpCheck : State< Player >
{
	public override void OnEnter()
	{
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// ジャンプはプレイヤーのアイテムに触れてない.
		Owner.HitItem = null;

		// 移動先の床がプレイヤー以外の場合.
		BackGroundBase ground = BackGroundManager.GetInstance().GetObject(
												Owner.GetPositionX(),
												Owner.GetPositionY() );

		if( ground != null && ground.GetBlockKind() != Owner.GetPlayerKind() )
		{
			Owner.ChangeJump( Owner.Direction );

			return;
		}

		// 移動先にスターが有ったら.
		if( ItemManager.GetInstance().ApplyStar( Owner.GetPositionX(), Owner.GetPositionY() ) == true )
		{
			// アイテム取得.
			Owner.StarCount++;
		}


		// 移動先にアイテムがあったら.
		ItemBase item = ItemManager.GetInstance().GetObject(
												Owner.GetPositionX(),
												Owner.GetPositionY() );
		if( item != null )
		{
			// アイテムを取得.
			Owner.HitItem = item;
		}


		// 移動完了.
		Owner.ApplyMoveComplete( true );

		// アニメーション変更
		Owner.ApplyAnimIdle( Owner.Direction );
	}
}
