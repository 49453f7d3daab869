//--------------------------------------
//	おすいこみ
//--------------------------------------
public class PlayerState_Vacuum : State<Player>
{
	/// <summary>
	/// Time advanced so far through the current slide, and the total it must reach; their ratio
	/// drives the sprite interpolation in Update.
	/// </summary>
	private float m_MoveTime = 0f;
	private float m_MoveTimeMax = 0f;
	/// <summary>
	/// Set by Owner.Move when the slide stops at a wall, and read only when the slide ends, to play
	/// the bump sound.
	/// </summary>
	private bool m_WallFlag = false;

	public PlayerState_Vacuum()
	{
	}

	public override void OnEnter()
	{
		m_WallFlag = false;

		int moveCount = 0;

		// 敵を吸い込んでいるか？
		ItemVacuum vac = null;
		if ( Owner.HitItem != null)
		{
			vac = Owner.HitItem.GetComponent< ItemVacuum>();
			if ( vac != null)
			{
				Owner.HitItem = null;

				// 移動開始ならピストンアニメスタート
				if ( Owner.Move( vac.GetPowerDir(), ref moveCount, GameController.GetInstance().stageData.stageSettingData.Width, GameController.GetInstance().stageData.stageSettingData.Height, ref m_WallFlag) != false)
				{
					Owner.ApplyAnimVacuum( Owner.Direction);
					App.Sound.PlaySE( "VACUUM");
					// Slide duration scales with distance: a MoveUnitTime of 0.1 and a moveCount
					// of 3 tiles give 0.3.
					Owner.VacuumTimeMax = Owner.MoveUnitTime * moveCount;
				}
			}
		}
		m_MoveTime = 0f;
		// Read from Owner.VacuumTimeMax even when no move started, so the value left from an
		// earlier slide is used then.
		m_MoveTimeMax = Owner.VacuumTimeMax;
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 加速
		Owner.MoveSpeed += UnityEngine.Time.deltaTime * 0.02f;
		// Speed grows by 0.02 per second of frame time and is capped at MoveUnitTime, the same
		// value used as the per-tile time.
		if ( Owner.MoveSpeed >= Owner.MoveUnitTime)
		{
			Owner.MoveSpeed = Owner.MoveUnitTime;
		}

		// 移動
		m_MoveTime += Owner.MoveSpeed;
		// m_MoveTime advances by MoveSpeed each frame, not scaled by deltaTime, and is clamped so
		// the lerp ratio never passes 1.
		if ( m_MoveTime >= m_MoveTimeMax)
		{
			m_MoveTime = m_MoveTimeMax;
		}

		// 座標計算
		UnityEngine.Vector2 nowPos = Common.GetMapPosition( Owner.GetPositionX(), Owner.GetPositionY(), GameController.GetInstance().stageData.stageSettingData.Width, GameController.GetInstance().stageData.stageSettingData.Height);
		UnityEngine.Vector2 targetPos = Common.GetMapPosition( Owner.GetTargetPositionX(), Owner.GetTargetPositionY(), GameController.GetInstance().stageData.stageSettingData.Width, GameController.GetInstance().stageData.stageSettingData.Height);
		Owner.SetSpritePosition( UnityEngine.Vector2.Lerp( nowPos, targetPos, m_MoveTime / m_MoveTimeMax));

		// 移動終了
		if ( m_MoveTime >= m_MoveTimeMax)
		{
			// The grid position changes only here; until now only the sprite moved between the old
			// tile and the target tile.
			Owner.SetPositionX( Owner.GetTargetPositionX());
			Owner.SetPositionY( Owner.GetTargetPositionY());

			// アイテム判定
			if ( Singleton< ItemManager>.GetInstance().ApplyStar( Owner.GetTargetPositionX(), Owner.GetTargetPositionY()) != false)
			{
				++Owner.StarCount;
			}

			// 壁にぶつかった
			if ( m_WallFlag != false)
			{
				App.Sound.PlaySE( "P_ITE");
			}

			// 次の吸い込むステートへ
			Owner.ChangeState( Player.STATE.VACUUM_CHECK);
		}
	}
}
