// Stand-in for NGUI's widgets: UIRect, UIWidget (size, depth, colour, top anchor), UILabel, UISprite,
// UIPanel (alpha, clipping), UIScrollView and UIGrid. Nothing is drawn: the start prints what they show.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[Serializable]
	public class AnchorPoint { public Transform target; }

	public Color color = Color.white;
	public int width = 100, height = 100, depth;
	public AnchorPoint topAnchor = new AnchorPoint();

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions(int w, int h) { width = w; height = h; }

	/// <summary>Moves the top edge (centre pivot, bottom edge kept) to the anchor target's top edge, in the parent's space.</summary>
	public void UpdateAnchors()
	{
		if (topAnchor.target == null) return;
		UIWidget w = topAnchor.target.GetComponent<UIWidget>();
		Vector3 top = topAnchor.target.TransformPoint(new Vector3(0f, w != null ? w.height / 2f : 0f, 0f));
		if (transform.parent != null) top = transform.parent.InverseTransformPoint(top);
		Vector3 p = transform.localPosition;
		float b = p.y - height / 2f, t = top.y;
		height = Mathf.RoundToInt(t - b);
		transform.localPosition = new Vector3(p.x, (b + t) / 2f, p.z);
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

/// <summary>Lays its children out in a row of cells, cellWidth apart.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in transform)
			if (t != null) t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
	}
}
