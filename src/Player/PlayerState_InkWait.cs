using UnityEngine;

public class PlayerState_InkWait : State< Player >
{
	public override void OnEnter()
	{
		App.Sound.PlaySE("PENKI");
	}

	public override void OnExit()
	{
	}

	void Update()
	{
	}
}
