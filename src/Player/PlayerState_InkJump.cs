/*
 * Jumps the player JumpDistance cells toward an ink item, storing the landing cell as the target
 * on entry. Each frame the sprite lerps over InkJumpTimeMax seconds from the current cell to a
 * point 0.8 block heights above the target. On arrival it saves that raised point as
 * TargetPosition1 and the cell's own point as TargetPosition2 for the InkIn slide. It then tells
 * the ink the player is inside, commits the grid position and enters INK_IN.
 */
using UnityEngine;

public class PlayerState_InkJump : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	public override void OnEnter()
	{
		m_MoveTime	  = 0.0f;
		m_MoveTimeMax = Owner.InkJumpTimeMax;


		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		// 移動分動かす.
		Common.Move( Owner.Direction, ref x, ref y, Owner.JumpDistance );

		// アニメーション変更
		Owner.ApplyAnimJumpPaint( Owner.Direction );

		// 目的地点を保存.
		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		ItemInk ink = null;


		// 時間を加算.
		m_MoveTime += Time.deltaTime;
		if( m_MoveTime >= m_MoveTimeMax )
		{
			m_MoveTime= m_MoveTimeMax;
		}


		// 移動座標を計算
		Vector2		map_position1 = Common.GetMapPosition(
											Owner.GetPositionX(),
											Owner.GetPositionY(),
											GameController.GetInstance().stageData.stageSettingData.Width,
											GameController.GetInstance().stageData.stageSettingData.Height );
		Vector2		map_position2 = Common.GetMapPosition(
											Owner.GetTargetPositionX(),
											Owner.GetTargetPositionY(),
											GameController.GetInstance().stageData.stageSettingData.Width,
											GameController.GetInstance().stageData.stageSettingData.Height );

		// ジャンプするのでオフセットを足す.
		map_position2.y += GameController.GetInstance().BlockSize.y * 0.8f;

		Owner.SetSpritePosition(
			Vector2.Lerp(	map_position1, map_position2, m_MoveTime/m_MoveTimeMax ) );

		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// 目的地点を保存.
			Owner.TargetPosition1 = map_position2;
			// Removing the same 0.8 block offset gives the cell's resting point, so InkIn slides
			// the player down from the raised landing spot into the ink.
			map_position2.y -= GameController.GetInstance().BlockSize.y * 0.8f;
			Owner.TargetPosition2 = map_position2;

			// インクがあったら.
			if( Owner.HitItem != null )
			{
				// インクを取得.
				ink = Owner.HitItem.GetComponent<ItemInk>();
				if( ink != null )
				{
					// プレイヤーが乗り込んだ.
					ink.SetPlayerIn();
				}
			}

			// 座標API
			Owner.SetPositionX( Owner.GetTargetPositionX() );
			Owner.SetPositionY( Owner.GetTargetPositionY() );

			// 状態を変更.
			Owner.ChangeState( Player.STATE.INK_IN );
		}
	}
}
