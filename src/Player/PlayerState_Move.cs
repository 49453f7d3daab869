/*
 * Walks the player one cell per entry into this state. On entry it picks the walk animation for
 * the direction and computes the neighbouring cell. Each frame it lerps the sprite there at double
 * speed over MoveUnitTime. On arrival it collects any star and commits the cell, then ends the
 * move if the owner's stored target cell is reached, or switches to MOVE again for the next step.
 */
using UnityEngine;

public class PlayerState_Move : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;
	private int		m_PositionX		= 0;
	private int		m_PositionY		= 0;
	private int		m_TargetPointX	= 0;
	private int		m_TargetPointY	= 0;

	public override void OnEnter()
	{
		m_MoveTime    = 0.0f;
		m_MoveTimeMax = Owner.MoveUnitTime;


		// 方向に応じたウォークアニメ.
		if( Owner.Direction == Player.DIR.DOWN )
		{
			Owner.ApplyAnimation("d_walk");
		}
		if( Owner.Direction == Player.DIR.UP )
		{
			Owner.ApplyAnimation("u_walk");
		}
		if( Owner.Direction == Player.DIR.LEFT )
		{
			Owner.ApplyAnimation("l_walk");
		}
		if( Owner.Direction == Player.DIR.RIGHT )
		{
			Owner.ApplyAnimation("r_walk");
		}


		// 移動先の座標の計算に使う.
		m_TargetPointX = Owner.GetPositionX();
		m_TargetPointY = Owner.GetPositionY();

		m_PositionX = m_TargetPointX;
		m_PositionY = m_TargetPointY;

		// 進む方向で座標を変える
		Common.Move( Owner.Direction, ref m_TargetPointX, ref m_TargetPointY );
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 時間を加算.
		m_MoveTime += 2.0f * Time.deltaTime;	// 移動倍速.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			m_MoveTime= m_MoveTimeMax;
		}


		// 移動座標を計算.
		Vector2		origin = Common.GetMapPosition(
									Owner.GetPositionX(),
									Owner.GetPositionY(),
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );
		Vector2		target = Common.GetMapPosition(
									m_TargetPointX,
									m_TargetPointY,
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );

		// 移動を計算.
		Owner.SetSpritePosition(
			Vector2.Lerp( origin, target, m_MoveTime/m_MoveTimeMax ) );


		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// 移動先にスターが有ったら.
			if( ItemManager.GetInstance().ApplyStar( m_TargetPointX, m_TargetPointY ) == true )
			{
				// アイテム取得.
				Owner.StarCount++;
			}


			Owner.SetPositionX( m_TargetPointX );
			Owner.SetPositionY( m_TargetPointY );

			// The owner's target is the final cell of the whole walk, while m_TargetPoint is only
			// the next cell. For example, from (0,0) facing RIGHT toward a target of (2,0),
			// arriving at (1,0) re-enters MOVE and arriving at (2,0) stops.
			if( Owner.GetTargetPositionX() == Owner.GetPositionX() &&
				Owner.GetTargetPositionY() == Owner.GetPositionY() )
			{
				// 壁にぶつかったら SE.
				if( Owner.WallHitFlag == true )
				{
					App.Sound.PlaySE("P_ITE");
				}


				// もう移動しない.
				Owner.ApplyMoveComplete( true );
			}
			else
			{
				// まだ移動する.
				Owner.ChangeState( Player.STATE.MOVE );
			}
		}
	}
}
