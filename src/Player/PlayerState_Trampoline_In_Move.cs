/*
 * Moves the player one cell onto a trampoline. Entry stores the neighbouring cell as the target,
 * starts the trampoline animation and clears TrampolineOutFlag. Each frame the sprite lerps there
 * over TrampolineMoveTimeMax seconds. On arrival the trampoline in HitItem, if any, plays its
 * animation, both target positions become the landing point, the cell is committed, the jump sound
 * plays and TRAMPOLINE_CHECK takes over.
 */
using UnityEngine;

public class PlayerState_Trampoline_In_Move : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	public override void OnEnter()
	{
		m_MoveTime    = 0.0f;
		m_MoveTimeMax = Owner.TrampolineMoveTimeMax;


		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		// 移動分動かす.
		Common.Move( Owner.Direction, ref x, ref y );

		// アニメーション変更
		Owner.ApplyAnimTrampolineStart( Owner.Direction );

		// 目的地点を保存.
		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );

		// 出していいフラグ.
		Owner.TrampolineOutFlag = false;
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 目的地点を取得.
		int x = Owner.GetTargetPositionX();
		int y = Owner.GetTargetPositionY();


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
		// The target comes from the cell stored on entry. The origin stays the start cell because
		// the grid position is only committed on arrival, so the lerp runs cleanly from 0 to 1.
		Vector2		target = Common.GetMapPosition(
									x,
									y,
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );


		// 移動率.
		float time = m_MoveTime/m_MoveTimeMax;

		// 移動を計算.
		Owner.SetSpritePosition(
			Vector2.Lerp( origin, target, time ) );



		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// ジャンプ台.
			ItemJump jump = null;


			// ジャンプすると確定.
			ItemBase item = Owner.HitItem;

			if( item != null )
			{
				// ジャンプ台を取得.
				jump = item.GetComponent<ItemJump>();
			}

			if( jump != null )
			{
				// ジャンプ前にジャンプ台を再生.
				jump.PlayJumpAnim();
			}


			// 保存.
			Owner.TargetPosition1 = target;
			Owner.TargetPosition2 = target;

			// 座標API
			Owner.SetPositionX( x );
			Owner.SetPositionY( y );

			// ジャンプ音.
			App.Sound.PlaySE("JUMP");


			// 状態を変更.
			Owner.ChangeState( Player.STATE.TRAMPOLINE_CHECK );
		}
	}
}
