/*
 * A state whose enter, exit and update do nothing, leaving the player as the previous state set
 * it.
 */
using UnityEngine;

public class PlayerState_ClearWait : State<Player>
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
