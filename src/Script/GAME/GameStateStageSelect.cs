using UnityEngine;

/// <summary>
/// ステージセレクト
/// </summary>
public class GameState_StageSelect : State<GameController>
{
	public GameState_StageSelect()
	{
		//共通で入る処理をここに記述
	}

	/// <summary>
	/// Enter and Update do nothing, so leaving this state depends on another caller.
	/// </summary>
	public override void OnEnter()
	{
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
