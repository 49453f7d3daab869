/*
 * Spawns effect prefabs by kind and tracks them so they can be destroyed one at a time or all at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : Singleton<EffectManager>
{
    public GameObject[] EffectBaseList;
	private List<EffectBase> m_List = new List<EffectBase>();

	public EffectBase Create(EffectBase.KIND kind, Vector3 pos)
	{
		EffectBase cs = null;
		GameObject obj = null;

		// EffectBaseList must follow the order of EffectBase.KIND, since the kind is used as the
		// index.
		obj = Instantiate (EffectBaseList[(int)kind], pos, Quaternion.identity) as GameObject;
		if(obj == null) {
			return null;
		}

		cs = obj.GetComponent<EffectBase>();
		if(cs == null) {
			return null;
		}
		
		m_List.Add(cs);
		return cs;
	}
	public bool Release(EffectBase effect)
	{
        // Effects that were not created here are refused and left alive.
        if (!m_List.Contains(effect))
        {
			return false;
		}
		
		m_List.Remove(effect);
		Destroy(effect.gameObject);
		return true;
	}
    public void AllRelease()
    {
		for(int cnt = 0;cnt < m_List.Count;cnt++) {
			Destroy(m_List[cnt].gameObject);
		}
		m_List.Clear();
	}
}
