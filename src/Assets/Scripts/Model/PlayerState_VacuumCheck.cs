//-------------------------------------------------
//	吸い込んだアイテムがないかチェック
//=================================================
public class PlayerState_VacuumCheck : State< Player>
{
	// コンストラクタ
	public PlayerState_VacuumCheck()
	{
	}

	// 開始
	public override void OnEnter()
	{
	}

	// 終了
	public override void OnExit()
	{
	}

	// 処理
	void Update()
	{
		// 掃除機に当たるチェック
		int moveCount = 0;
		int posx = Owner.GetPositionX();
		int posy = Owner.GetPositionY();
	
		ItemBase item = null;
		
		// HitItem is reset on each pass, so it ends up holding the blocking item ahead, a vacuum
		// hit, or null.
		Owner.HitItem = null;

		// オブジェクト判定
		Common.Move( Owner.Direction, ref posx, ref posy, 1);
		item = Singleton< ItemManager>.GetInstance().GetObject( posx, posy);

		// An approachable item on the tile one step ahead in Owner.Direction wins over any vacuum
		// check and ends the move at once.
		if ( item != null && item.NoApproachFlag == false)
		{
			Owner.HitItem = item;
			Owner.ApplyMoveComplete( true);
			return;
		}

		// 吸い込める物体だった場合に、吸い込みステートへ
		item = Singleton< ItemManager>.GetInstance().IsHitVacuum( Owner.NowVacuumObj, ref moveCount, Owner.GetPositionX(), Owner.GetPositionY(), false);
		// A vacuum found from the current tile becomes both NowVacuumObj and HitItem.
		if ( item != null)
		{
			Owner.NowVacuumObj = item;
			Owner.HitItem = item;
		}

		Owner.ApplyMoveComplete( true);
		return;
	}
}
