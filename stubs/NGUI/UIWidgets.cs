// Stand-in for NGUI 2.x widgets (UIWidget, UISprite, UIFilledSprite, UILabel, UITexture, UIInput), written
// from the game's calls: they keep what the game sets (sprite name, text, colour, alpha, texture) for the host to read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIFilledSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Material material;
	[SerializeField] Texture m_Texture;

	// the material's texture when there is a material, as NGUI's UITexture
	public Texture mainTexture
	{
		get { return material != null ? material.mainTexture : m_Texture; }
		set { if (material != null) material.mainTexture = value; else m_Texture = value; }
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;

	public string text
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}
}
