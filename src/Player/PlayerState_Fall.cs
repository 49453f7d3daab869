/*
 * Plays a fall sound, then shrinks the player from its entry scale to zero over m_TimeMax seconds
 * (0.8). When that time is used up it switches to FALL_COMPLETE.
 */
using UnityEngine;

public class PlayerState_Fall : State< Player >
{
	private float		m_Time = 0.0f;
	private float		m_TimeMax = 0.8f;

	private Vector3		m_LocalScale = Vector3.zero;


	public override void OnEnter()
	{
		m_Time = 0.0f;

		// 最初のサイズを保存しておく.
		m_LocalScale = transform.localScale;

		App.Sound.PlaySE("P_GYA");
	}

	public override void OnExit()
	{
	}

	void Update()
	{

		// 時間を加算.
		m_Time += Time.deltaTime;

		if( m_Time >= m_TimeMax )
		{
			m_Time = m_TimeMax;
		}

		// 色を取得する.
		Color color = Owner.GetSpriteColor();

		// 透過度を補正.
		color.a = 1.0f - ( m_Time / m_TimeMax );

		// The alpha value serves only as the shrink factor and is not written back to the sprite;
		// at 0.4 s of 0.8 s it is 0.5, which halves the saved scale.
		transform.localScale = m_LocalScale * color.a;


		if( m_Time >= m_TimeMax )
		{
			// 新しい状態へ.
			Owner.ChangeState( Player.STATE.FALL_COMPLETE );
		}
	}
}
