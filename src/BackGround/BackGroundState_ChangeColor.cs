/*
 * Paint-animation state for a background cell. It waits out the cell's delay, then shows and plays
 * the paint animation. After PaintAnimTimeMax seconds it hides the animation, commits the pending
 * colour and returns to WAIT.
 */
using UnityEngine;

/// <summary>
/// 色変え
/// </summary>
public class BackGroundState_ChangeColor : State<BackGroundBase>
{
	
	/// <summary>
	/// False while counting the delay, true once the animation is playing.
	/// </summary>
	private bool m_Flag = false;

    /// <summary>
    /// ステート開始
    /// </summary>
    public override void OnEnter()
    {
		m_Flag = false;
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
		if(m_Flag == false) {
			Owner.PaintAnimTimeOffset -= Time.deltaTime;
			if(Owner.PaintAnimTimeOffset <= 0.0f) {
				Owner.PaintAnimTimeOffset = 0.0f;
				if(Owner.PaintAnimObj != null) {
					m_Flag = true;
					// ブロックアクティブON
				    Owner.PaintAnimObj.gameObject.SetActive(true);
					Owner.PaintAnimObj.Play("BlockDelete1Anim");
				}
			}
		}
		else {
			Owner.PaintAnimTime += Time.deltaTime;
			if(Owner.PaintAnimTimeMax <= Owner.PaintAnimTime) {
				// ブロックアクティブOFF
				Owner.PaintAnimObj.gameObject.SetActive(false);
				// Must run before leaving CHANGE_COLOR, because ChangeColor only applies in that
				// state.
				Owner.ChangeColor();
                Owner.ChangeState(BackGroundBase.STATE.WAIT);
			}
		}
	}
}
