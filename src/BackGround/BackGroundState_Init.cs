using UnityEngine;

/// <summary>
/// 初期化
/// </summary>
public class BackGroundState_Init : State<BackGroundBase> {

    /// <summary>
    /// ステート開始
    /// </summary>
    public override void OnEnter() {

    }

    /// <summary>
    /// ステート終了
    /// </summary>
    public override void OnExit() {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update() {
        // Init does nothing but leave on its first update, so a cell reports as busy for exactly
        // one frame.
        Owner.ChangeState(BackGroundBase.STATE.WAIT);
    }
}
