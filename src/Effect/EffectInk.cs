/*
 * Paint effect that textures its PaintEffect child according to a colour kind.
 */
using UnityEngine;

/// <summary>
/// 塗りエフェクト
/// </summary>
public class EffectInk : EffectBase
{

	public Material	m_Material;
	public Texture2D[] m_Texture = new Texture2D[(int)BackGroundBase.KIND.NUM];

    public void Init(BackGroundBase.KIND kind)
    {
		Transform trans = null;

		trans = transform.FindChild("PaintEffect");
		
		if(trans != null) {
			m_Material = trans.renderer.material;
			// kind indexes the table directly, so it must be a real colour from RED through
			// ORANGE, not NONE.
			m_Material.mainTexture = m_Texture[(int)kind];
		}
    }
}
