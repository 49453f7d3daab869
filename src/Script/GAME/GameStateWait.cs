using UnityEngine;

/// <summary>
/// 動いてる時の待ち
/// </summary>
public class GameState_Wait : State<GameController>
{

	
	public GameState_Wait()
	{
		//共通で入る処理をここに記述
	}

	/// <summary>
	/// Enter and Update do nothing, so leaving this state depends on another caller.
	/// </summary>
	public override void OnEnter()
	{
		//共通で入る処理をここに記述
	}
	
	public override void OnExit()
	{
		//共通で抜ける処理をここに記述
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
}
