/*
 * Pushes a touched colour ball one cell ahead of the player, then waits each frame for the ball to
 * report it has ended. It then deletes the ball, refreshes the items and completes the player's
 * move.
 */
using UnityEngine;

public class PlayerState_ColorBall_Check : State< Player >
{
	private ItemColorBall	m_ColorBall;

	public override void OnEnter()
	{
		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		Common.Move( Owner.Direction, ref x, ref y, 1 );


		// 触れたカラーボールを取得.
		if( Owner.HitItem != null )
		{
			m_ColorBall = Owner.HitItem.GetComponent<ItemColorBall>();
		}

		// カラーボールを方向へ押す.
		if( m_ColorBall != null )
		{
			m_ColorBall.ReqKick( x, y );
		}
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 持っているカラーボール無し.
		if( m_ColorBall == null )
		{
			// Reached when no ItemColorBall component was found, so nothing is pushed and the move
			// ends at once.
			Owner.ApplyMoveComplete( true );

			return;
		}

		// 終わったら.
		if( m_ColorBall.IsEnd() == true )
		{
			// 削除.
			m_ColorBall.Delete();

			// アイテムを更新.
			ItemManager.GetInstance().UpdateItem();

			// 移動完了.
			Owner.ApplyMoveComplete( true );
		}
	}
}
