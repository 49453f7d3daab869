/*
 * Counts one ink use in the save data, then slides the sprite from TargetPosition1 to
 * TargetPosition2 over InkInTimeMax seconds; the ink jump state sets both positions. At the end it
 * spawns the ink's colour effect, restores the idle animation and enters INK_WAIT.
 */
using UnityEngine;

public class PlayerState_InkIn : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	public override void OnEnter()
	{
		m_MoveTime	  = 0.0f;
		m_MoveTimeMax = Owner.InkInTimeMax;

		CustomSaveData.save_field.inkCount++;

		App.Sound.PlaySE("P_LAUNCH");
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 時間を加算.
		m_MoveTime += Time.deltaTime;
		// Clamping keeps the lerp factor at exactly 1 on the final frame, so the sprite ends on
		// TargetPosition2.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			m_MoveTime= m_MoveTimeMax;
		}


		Owner.SetSpritePosition(
			Vector2.Lerp(	Owner.TargetPosition1,
							Owner.TargetPosition2,
							m_MoveTime/m_MoveTimeMax )
		);

		// 座標の補正が終わったら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// ペンキを取得.
			ItemInk ink = Owner.HitItem.GetComponent<ItemInk>();
			if( ink != null )
			{
				// ペンキの色を生成.
				ink.CreateEffectInk( ink.GetDeleteBlockKind() );
			}


			// アニメーション変更
			Owner.ApplyAnimIdle( Owner.Direction );

			// 状態を変更.
			Owner.ChangeState( Player.STATE.INK_WAIT );
		}
	}
}
