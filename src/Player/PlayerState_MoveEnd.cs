using UnityEngine;

public class PlayerState_MoveEnd : State< Player >
{
	public override void OnEnter()
	{
	}

	public override void OnExit()
	{
	}

	void Update()
	{
	}
}
