using UnityEngine;

/// <summary>
/// 待機状態
/// </summary>
public class BackGroundState_Wait : State<BackGroundBase>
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
