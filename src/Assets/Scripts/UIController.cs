/*
 * Base for UI screens: Open and Close toggle activation, enable and disable reset a one-press lock
 * and call hooks, and Root finds the shared UI root.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	private bool m_ButtonLock = false;
	/// <summary>
	/// Static, so one root is shared and cached across all controllers.
	/// </summary>
	private static UIRoot m_RootUI;

	/// <summary>
	/// UIのアクティブ状態を変更する
	/// </summary>
	public virtual void Open() {
		NGUITools.SetActive(this.gameObject, true);
	}
	public virtual void Close() {
       
		NGUITools.SetActive(this.gameObject, false);
	}
	protected virtual void OnEnter(){}
	protected virtual void OnExit() {}

	void OnEnable() {
		// Unlocking on enable lets a reopened screen accept one press again.
		m_ButtonLock = false;
		OnEnter();
	}
	void OnDisable() {
		m_ButtonLock = false;
		OnExit();
	}

	/// <summary>
	/// ボタン押下時コールバック
	/// </summary>
	/// <param name="action">Callback.</param>
	protected void OnButtonPush(System.Action action) {
		if(!enabled) return;
        if (ButtonLock == true) return;

		// The lock is set after the action, blocking further presses until the object is
		// re-enabled.
		action();
		ButtonLock = true;
	}

	
	protected bool ButtonLock {
		get {
			return m_ButtonLock;
		}
		set {
			m_ButtonLock = value;
		}
	}

	/// <summary>
	/// UIのルートを取る
	/// </summary>
	/// <value>UIルート</value>
	public UIRoot Root {
		get { 
			// Orientation is chosen at the first lookup only; a failed lookup is not cached and is
			// retried.
			if(m_RootUI == null) {
				var name_suffix = " Portrait";
				if(App.GameControl.LandscapeMode) {
					name_suffix = " Landscape";
				}
				var robj = GameObject.Find( "Common/UI Root (2D)" + name_suffix );
				if( robj == null ) {
					return null;
				}
				m_RootUI = robj.GetComponent<UIRoot>();
			}
			return m_RootUI;
		}
	}
}
