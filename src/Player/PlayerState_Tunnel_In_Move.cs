/*
 * Moves the player one cell into a tunnel entrance while shrinking it. The sprite lerps over
 * TunnelTimeMax seconds, and in the second half the saved scale falls linearly to almost nothing.
 * On arrival it commits the cell, collects any star there, hides the player and hands over to
 * TUNNEL_OUT.
 */
using UnityEngine;

public class PlayerState_Tunnel_In_Move : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	/// <summary>
	/// Scale captured on entry; each shrink step is computed from it rather than from the current,
	/// already shrunk scale.
	/// </summary>
	private	Vector2	m_LocalScale = Vector2.one;

	public override void OnEnter()
	{
		m_MoveTime    = 0.0f;
		m_MoveTimeMax = Owner.TunnelTimeMax;


		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		// 移動分動かす.
		Common.Move( Owner.Direction, ref x, ref y );

		// アニメーション変更
		Owner.ApplyAnimJump( Owner.Direction );

		// 目的地点を保存.
		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );


		// 最初のローカルスケールを保存して.
		m_LocalScale = transform.localScale;

		// トンネルに入る音.
		App.Sound.PlaySE("TUNNEL_IN");
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 時間を加算.
		m_MoveTime += Time.deltaTime;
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


		// 移動率.
		float time = m_MoveTime/m_MoveTimeMax;

		// 移動を計算.
		Owner.SetSpritePosition(
			Vector2.Lerp( origin, target, time ) );


		// 移動率が半分を超えていたら.
		if( time >= 0.5f )
		{
			// ローカルスケールを計算.
			float	scale_x = m_LocalScale.x * ( ( 1.0f - time ) / 0.5f );
			float	scale_y = m_LocalScale.y * ( ( 1.0f - time ) / 0.5f );

			// At time 0.5 the factor (1 - time) / 0.5 is 1 and at 0.75 it is 0.5. At time 1 it is
			// 0, so the zero scale is replaced with 0.001.
			if( Mathf.Abs( scale_x ) <= 0.0f )
			{
				scale_x = 0.001f;
			}
			if( Mathf.Abs( scale_y ) <= 0.0f )
			{
				scale_y = 0.001f;
			}

			// ローカルスケールを変更.
			Vector3 local_scale = transform.localScale;
			local_scale.x = scale_x;
			local_scale.y = scale_y;
			transform.localScale = local_scale;
		}


		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// 保存.
			Owner.TargetPosition1 = target;
			Owner.TargetPosition2 = target;

			// 座標API
			Owner.SetPositionX( Owner.GetTargetPositionX() );
			Owner.SetPositionY( Owner.GetTargetPositionY() );


			// 移動先にスターが有ったら.
			if( ItemManager.GetInstance().ApplyStar(
					Owner.GetTargetPositionX(),
					Owner.GetTargetPositionY() ) == true )
			{
				// アイテム取得.
				Owner.StarCount++;
			}


			// キャラクターを見えなくする.
			Owner.SetVisible( false );

			// 状態を変更.
			Owner.ChangeState( Player.STATE.TUNNEL_OUT );
		}
	}
}
