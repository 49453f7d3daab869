/*
 * An end state after falling, in which entry, exit and Update all do nothing.
 */
using UnityEngine;

public class PlayerState_FallComplete : State< Player >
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
