/*
 * On entry, turns the player down in its idle pose; exit and update do nothing.
 */
using UnityEngine;

public class PlayerState_Clear_Ready : State<Player>
{
	public override void OnEnter()
	{
		Owner.ApplyAnimIdle( Player.DIR.DOWN );
	}

	public override void OnExit()
	{
	}

	void Update()
	{
	}
}
