/*
 * Switches the player to WAIT on the first Update after entry.
 */
using UnityEngine;

public class PlayerState_Init : State< Player >
{
	public override void OnEnter()
	{
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 待機へ.
		Owner.ChangeState( Player.STATE.WAIT );
	}
}
