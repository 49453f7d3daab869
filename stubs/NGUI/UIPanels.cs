// Stand-in for NGUI 2.x layout parts (UIRoot, UIPanel, UIScrollBar, UIDraggablePanel, UIDragPanelContents,
// UIDraggableCamera, UIGrid), written from the game's calls: fields it reads and writes, UIGrid.Reposition
// laying out the children and UIDraggablePanel.UpdateScrollbars computing the bars from the content.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIPanel : MonoBehaviour
{
	// clip centre (x, y) and size (z, w) in the panel's local space
	public Vector4 clipRange;
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
	public float barSize = 1f;
}

public class UIDragPanelContents : MonoBehaviour
{
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Bar size and value from the bounds of the active widgets under the panel against its clip range (NGUI's rule;
	// a widget's size is its localScale, centred pivot).
	public void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			for (int i = 0; i < 4; ++i)
			{
				Vector3 c = transform.InverseTransformPoint(w.transform.TransformPoint(new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, 0f)));
				if (!any) { min = c; max = c; any = true; }
				min = Vector3.Min(min, c);
				max = Vector3.Max(max, c);
			}
		}
		if (!any) return;
		Vector4 clip = p.clipRange;
		if (horizontalScrollBar != null && max.x > min.x)
		{
			float ext = clip.z * 0.5f, size = max.x - min.x;
			float lo = Mathf.Clamp01((clip.x - ext - min.x) / size);
			float hi = Mathf.Clamp01((max.x - ext - clip.x) / size);
			float sum = lo + hi;
			horizontalScrollBar.barSize = 1f - sum;
			horizontalScrollBar.scrollValue = sum > 0.001f ? lo / sum : 0f;
		}
		if (verticalScrollBar != null && max.y > min.y)
		{
			float ext = clip.w * 0.5f, size = max.y - min.y;
			float lo = Mathf.Clamp01((clip.y - ext - min.y) / size);
			float hi = Mathf.Clamp01((max.y - ext - clip.y) / size);
			float sum = lo + hi;
			verticalScrollBar.barSize = 1f - sum;
			verticalScrollBar.scrollValue = sum > 0.001f ? 1f - lo / sum : 0f;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;          // 0: all on one line
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	// Children in order, one cell apart (x to the right, y downwards), keeping each child's z.
	public void Reposition()
	{
		int x = 0, y = 0;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (hideInactive && !c.gameObject.activeSelf) continue;
			float z = c.localPosition.z;
			c.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		UIDraggablePanel drag = GetComponentInParent<UIDraggablePanel>();
		if (drag != null) drag.UpdateScrollbars(true);
	}
}
