//--------------------------------------
//	待機
//--------------------------------------
public class PlayerState_Wait : State<Player>
{
	// コンストラクタ
	public PlayerState_Wait()
	{
	}

	// 開始
	public override void OnEnter()
	{
		int cnt = 0;
		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();

		// 掃除機に当たっているかチェック
		ItemVacuum vac = Singleton< ItemManager>.GetInstance().IsHitVacuum( Owner.NowVacuumObj, ref cnt, x, y, false);
		if ( vac != null)
		{
			// 吸い込み
			Owner.NowVacuumObj = vac.GetComponent< ItemVacuum>();
			Owner.ApplyAnimVacuum( Owner.Direction);
		}
		else
		{
			// 何もなし
			Owner.ApplyAnimIdle( Owner.Direction);
		}

		return;
	}

	// 終了
	public override void OnExit()
	{
	}

	// 処理
	void Update()
	{
	}
}
