/*
 * Waits for player input during play. Each frame it first checks for a move to CLEAR or GAMEOVER,
 * otherwise starts a swipe when a press hits the TouchHit layer, and refreshes the move hints.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの入力待ち
/// </summary>
public class GameState_PlayerWait : State< GameController >
{
	public GameState_PlayerWait()
	{
		//共通で入る処理をここに記述
	}

	public override void OnEnter()
	{
		GameController.GetInstance().CurrentObject.NowVacuumObj = null;
	}
	
	public override void OnExit()
	{
		//共通で抜ける処理をここに記述
	}
	
	// Update is called once per frame
	void Update () {
	
		//クリアしたか？
		if( IsClear() )
		{
			//クリア状態に行く
			Owner.ChangeState( GameController.STATE.CLEAR );
			return;
		}
		
		//ゲームオーバーになったかチェック
		if( IsGameOver() )
		{
			//ゲームオーバー状態に行く
			Owner.ChangeState( GameController.STATE.GAMEOVER );
			return;
		}
		
		
		//入力とオブジェクトの補完
		Vector3 point = new Vector3();


		// The mask is built from the layer's index, and the point left by the two ref calls
		// becomes the swipe's base position.
		if( Common.IsButtonDown( ref point )
			&& Common.ScreenToRaycast( GameController.GetInstance().MainCamera , ref point , 1 << LayerMask.NameToLayer( "TouchHit" ) )
			&& Owner.CurrentObject != null
			)
		{
			//基準点を記憶する
			Owner.BaseTouchPos = point;
		
			//スワイプ動作状態に遷移させる
			Owner.ChangeState( GameController.STATE.PLAYER_SWIPE );
			
		}

		//ここで移動できるかどうか調べて可能なところをハイライト表示する
		Owner.UpdateHint();
	}

	/// <summary>
	/// クリア状態かどうか
	/// </summary>
	bool IsClear()
	{
		if (BackGroundManager.GetInstance().IsClear() == false)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// ゲームオーバー状態かどうか
	/// </summary>
	bool IsGameOver()
	{
		// Game over needs the items to be complete and the stage to be not cleared, so a clear on
		// the same frame always wins.
		if( ItemManager.GetInstance().IsComplete() == false )
		{
			return false;
		}
		
		//クリアを優先したいので、クリアしていたらゲームオーバーチェックしない
		//2013/08/01
		if( BackGroundManager.GetInstance().IsClear() == true )
		{
			return false;
		}
		
		return true;
	}
}
