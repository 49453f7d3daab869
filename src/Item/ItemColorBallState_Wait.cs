using UnityEngine;


/// <summary>
/// カラーボール待機.
/// </summary>
public class ItemColorBallState_Wait : State<ItemColorBall>
{
    /// <summary>
    /// 開始時実行.
    /// </summary>
    public override void OnEnter ()
    {
    }

    /// <summary>
    /// 終了時実行.
    /// </summary>
    public override void OnExit ()
    {
    }

    /// <summary>
    /// The wait state does nothing on entry, exit or per frame.
    /// </summary>
    void Update ()
    {
    }
}
