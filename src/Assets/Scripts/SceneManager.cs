/*
 * Loads each configured scene additively once, skipping the scene already open, and destroys any
 * later copy of itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : Singleton<SceneManager> {
	
	[SerializeField]
	private List<string> m_MergeScene = new List<string>();
	
	/// <summary>
	/// セマフォ
	/// </summary>
	static bool m_Semaphore = false;
	
	void Awake() {
		
		// The static flag outlives scene loads, so a second instance destroys itself instead of
		// merging again.
		if(m_Semaphore) {
			Destroy ( this.gameObject );
			return;
		}
		m_Semaphore = true;
		
		var current_level = Application.loadedLevelName;
		foreach(var s in m_MergeScene) {
			// The current scene is skipped so it is not loaded twice.
			if(s == current_level) continue;
			Application.LoadLevelAdditive( s );
		}
	}
}
