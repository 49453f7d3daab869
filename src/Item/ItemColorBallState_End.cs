using UnityEngine;

/// <summary>
/// おわり
/// </summary>
public class ItemColorBallState_End : State<ItemColorBall>
{
	
    /// <summary>
    /// ステート開始
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// ステート終了
    /// </summary>
    public override void OnExit()
    {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
    }
}
