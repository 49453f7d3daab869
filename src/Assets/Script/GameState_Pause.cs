/*
 * Idle state held while the pause menu is open; all its handlers are empty.
 */
using UnityEngine;

public class GameState_Pause : State<GameController>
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
