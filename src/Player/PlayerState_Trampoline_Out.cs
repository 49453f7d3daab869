/*
 * Launches the player two cells forward off a trampoline. Entry snaps the sprite to the current
 * cell, stores the cell two steps ahead as the target and plays the trampoline animation. Each
 * frame the sprite lerps there over TrampolineOutTimeMax seconds. On landing the trampoline in
 * HitItem replays its animation, the landing cell's item becomes HitItem and TRAMPOLINE_CHECK runs
 * again, so a trampoline on the landing cell leads to another bounce.
 */
using UnityEngine;

public class PlayerState_Trampoline_Out : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	public override void OnEnter()
	{
		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();


		m_MoveTime    = 0.0f;
		m_MoveTimeMax = Owner.TrampolineOutTimeMax;


		// 今の座標に反映.
		Vector3 target = Common.GetMapPosition(	x,
												y,
												GameController.GetInstance().stageData.stageSettingData.Width,
												GameController.GetInstance().stageData.stageSettingData.Height );

		Owner.SetSpritePosition( target );
		Owner.SetPositionX( x );
		Owner.SetPositionY( y );



		// The target skips the cell in between, so whatever sits on that skipped cell is never
		// checked.
		Common.Move( Owner.Direction, ref x, ref y, 2 );

		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );

		Owner.ApplyAnimTrampoline( Owner.Direction );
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
			m_MoveTime = m_MoveTimeMax;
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
				// 着地後にジャンプ台を再生.
				jump.PlayJumpAnim();
			}


			// 着地地点を取得.
			int x = Owner.GetTargetPositionX();
			// The landing cell's item replaces HitItem below even when it is null, so
			// TRAMPOLINE_CHECK judges only the new cell.
			int y = Owner.GetTargetPositionY();

			// 新しいアイテムを取得.
			item = ItemManager.GetInstance().GetObject( x, y );


			// 座標API
			Owner.SetPositionX( x );
			Owner.SetPositionY( y );

			// 新アイテムを保存.
			Owner.HitItem = item;


			// ジャンプ台移動チェックへ.
			Owner.ChangeState( Player.STATE.TRAMPOLINE_CHECK );
		}
	}
}
