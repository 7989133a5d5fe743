// Stand-in for NGUI's widgets: UIRect, UIWidget (size, depth, colour, anchors), UILabel, UISprite,
// UIPanel (alpha, clipping), UIScrollView and UIGrid. Nothing is drawn: the start prints what they show.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[Serializable]
	public class AnchorPoint { public Transform target; public float relative; public int absolute; }

	public Color color = Color.white;
	public int width = 100, height = 100, depth;
	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(), bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint();

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions(int w, int h) { width = w; height = h; }

	/// <summary>Moves the anchored edges (centre pivot) to their targets' edges, in the parent's space.</summary>
	public void UpdateAnchors()
	{
		if (leftAnchor.target == null && rightAnchor.target == null && bottomAnchor.target == null && topAnchor.target == null) return;
		Vector3 p = transform.localPosition;
		float l = Edge(leftAnchor, p.x - width / 2f, true), r = Edge(rightAnchor, p.x + width / 2f, true);
		float b = Edge(bottomAnchor, p.y - height / 2f, false), t = Edge(topAnchor, p.y + height / 2f, false);
		width = Mathf.RoundToInt(r - l);
		height = Mathf.RoundToInt(t - b);
		transform.localPosition = new Vector3((l + r) / 2f, (b + t) / 2f, p.z);
	}

	float Edge(AnchorPoint a, float v, bool x)
	{
		if (a.target == null) return v;
		UIWidget w = a.target.GetComponent<UIWidget>();
		Vector3 h = w != null ? new Vector3(w.width / 2f, w.height / 2f, 0f) : Vector3.zero;
		Vector3 lo = a.target.TransformPoint(-h), hi = a.target.TransformPoint(h);
		Transform parent = transform.parent;
		if (parent != null) { lo = parent.InverseTransformPoint(lo); hi = parent.InverseTransformPoint(hi); }
		return (x ? Mathf.Lerp(lo.x, hi.x, a.relative) : Mathf.Lerp(lo.y, hi.y, a.relative)) + a.absolute;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public Vector2 clipOffset;
	/// <summary>The clipped area (x, y of its lower left corner), set by SetRect from a centre and size.</summary>
	public Rect clipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public void SetRect(float x, float y, float width, float height) { clipRegion = new Rect(x - width / 2f, y - height / 2f, width, height); }
}

public class UIScrollView : MonoBehaviour { }

/// <summary>Lays its children out in cells, row by row (or column by column), maxPerLine a line.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement;
	public Sorting sorting;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool hideInactive;

	public void Reposition()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform) if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, cellHeight * -y, z) : new Vector3(cellWidth * y, cellHeight * -x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
