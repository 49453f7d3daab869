/*
 * Jumps the player one cell in its facing direction, storing the target cell on entry. Each frame
 * the sprite lerps from the current cell to the target at double speed. On arrival the grid
 * position is committed and JUMP_CHECK decides what the landing means.
 */
using UnityEngine;

public class PlayerState_Jump : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	public override void OnEnter()
	{
		// 地点を取得.
		SetTargetPosition( 1 );

		// 音を鳴らす.
		App.Sound.PlaySE("JUMP");

		// ジャンプアニメ.
		Owner.ApplyAnimJump( Owner.Direction );

		m_MoveTime	  = 0.0f;
		m_MoveTimeMax = Owner.JumpTimeMax;

	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 時間を加算.
		m_MoveTime += 2.0f * Time.deltaTime;	// ジャンプ移動は倍速.
		// Time advances at twice deltaTime, so the jump takes JumpTimeMax / 2 real seconds; with a
		// JumpTimeMax of 0.5 it lasts 0.25 s.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			m_MoveTime= m_MoveTimeMax;
		}


		// 移動座標を計算
		Vector2		origin = Common.GetMapPosition(
									Owner.GetPositionX(),
									Owner.GetPositionY(),
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );
		Vector2		target = Common.GetMapPosition(
									Owner.GetTargetPositionX(),
									Owner.GetTargetPositionY(),
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );

		// 移動を計算.
		Owner.SetSpritePosition(
			Vector2.Lerp( origin, target, m_MoveTime/m_MoveTimeMax ) );



		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// 座標API
			Owner.SetPositionX( Owner.GetTargetPositionX() );
			Owner.SetPositionY( Owner.GetTargetPositionY() );

			// 状態を変更.
			Owner.ChangeState( Player.STATE.JUMP_CHECK );
		}
	}

	/// <summary>
	/// Here DOWN lowers y and UP raises it, so from (3,3) facing DOWN with distance 1 the target is
	/// (3,2); a direction other than the four leaves the target on the current cell.
	/// </summary>
	private void SetTargetPosition( int distance  )
	{
		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		// 向きに応じて距離分ずらす.
		if( Owner.Direction == Player.DIR.DOWN )
		{
			y -= distance;
		}
		if( Owner.Direction == Player.DIR.UP )
		{
			y += distance;
		}
		if( Owner.Direction == Player.DIR.LEFT )
		{
			x -= distance;
		}
		if( Owner.Direction == Player.DIR.RIGHT )
		{
			x += distance;
		}


		// 保存.
		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );
	}
}
