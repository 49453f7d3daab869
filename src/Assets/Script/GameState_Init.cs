/*
 * On entry, clears the board through the controller's Reset and then waits.
 */
using UnityEngine;

public class GameState_Init : State<GameController>
{
    public override void OnEnter()
    {
        Owner.Reset();
    }
    public override void OnExit()
    {
    }
    void Update()
    {
    }
}
