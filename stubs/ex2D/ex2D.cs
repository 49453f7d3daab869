// Stand-in for the ex2D sprite plug-in (exPlane, exSprite, exSpriteFont, exAtlas, exSpriteAnimation), written from
// the game's calls: planes keep their anchor/offset/scale/size and build a quad mesh (4 uvs) on a MeshFilter,
// sprites record which atlas sprite they show, animations play named clips for their length.
using System;
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor { TopLeft, TopCenter, TopRight, MidLeft, MidCenter, MidRight, BotLeft, BotCenter, BotRight }

	public Anchor anchor = Anchor.MidCenter;
	public Vector2 offset = Vector2.zero;
	public Vector2 scale = Vector2.one;
	public bool customSize;
	public float width = 1f;
	public float height = 1f;

	// quad corners 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right
	[SerializeField] Vector2[] m_Uvs;
	[SerializeField] int m_MeshOwner;   // instance id of the plane that made the mesh (a clone makes its own)

	protected void Awake()
	{
		UpdateMesh();
	}

	public MeshFilter meshFilter
	{
		get { return UpdateMesh(); }
	}

	public void HFlip()
	{
		Vector2[] uv = (Vector2[])Uvs.Clone();
		Swap(uv, 0, 1);
		Swap(uv, 2, 3);
		m_Uvs = uv;
		UpdateMesh();
	}

	public void VFlip()
	{
		Vector2[] uv = (Vector2[])Uvs.Clone();
		Swap(uv, 0, 2);
		Swap(uv, 1, 3);
		m_Uvs = uv;
		UpdateMesh();
	}

	Vector2[] Uvs
	{
		get
		{
			if (m_Uvs == null || m_Uvs.Length != 4) m_Uvs = new[] { new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(0f, 0f), new Vector2(1f, 0f) };
			return m_Uvs;
		}
	}

	static void Swap(Vector2[] a, int i, int j)
	{
		Vector2 t = a[i]; a[i] = a[j]; a[j] = t;
	}

	// the quad of width x height scaled, placed by the anchor and moved by offset
	MeshFilter UpdateMesh()
	{
		if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf == null) mf = gameObject.AddComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		if (mesh == null || m_MeshOwner != GetInstanceID())
		{
			mesh = new Mesh();
			mf.sharedMesh = mesh;
			m_MeshOwner = GetInstanceID();
		}
		float w = width * scale.x, h = height * scale.y;
		int a = (int)anchor;
		float left = -w * (a % 3) * 0.5f + offset.x;
		float top = h * (a / 3) * 0.5f + offset.y;
		mesh.vertices = new[] { new Vector3(left, top, 0f), new Vector3(left + w, top, 0f), new Vector3(left, top - h, 0f), new Vector3(left + w, top - h, 0f) };
		mesh.uv = (Vector2[])Uvs.Clone();
		mesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
		return mf;
	}
}

public class exSprite : exPlane
{
	public Color color = Color.white;
	public exAtlas atlas;
	public int index = -1;
	public string spriteName;

	public void SetSprite(exAtlas _atlas, int _index, bool _useTextureOffset = true)
	{
		// _useTextureOffset is ignored and the quad keeps its size and uvs; ex2D would reshape and
		// re-uv it from the atlas element.
		atlas = _atlas;
		index = _index;
		spriteName = _atlas != null && _atlas.spriteNames != null && _index >= 0 && _index < _atlas.spriteNames.Length ? _atlas.spriteNames[_index] : null;
	}
}

public class exSpriteFont : exPlane
{
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public bool useOutline;
	public Color outlineColor = Color.black;
}

// an atlas as a data asset: the names of its sprites in index order
public class exAtlas : ScriptableObject
{
	public string[] spriteNames = new string[0];

	public int GetIndexByName(string name)
	{
		return spriteNames == null ? -1 : Array.IndexOf(spriteNames, name);
	}
}

public class exSpriteAnimation : ClipTimer
{
}
