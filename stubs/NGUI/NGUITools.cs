// Stand-in for NGUI's helpers: NGUITools (children from prefabs, destroying, random numbers) and
// NGUIMath (the world-space bounds of the widgets under a transform).
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of prefab under parent, at the parent's origin with unit scale and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void DestroyImmediate(Object obj) { if (obj != null) Object.DestroyImmediate(obj); }

	/// <summary>A whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }
}

public static class NGUIMath
{
	/// <summary>The box around the corners of the active, enabled widgets under trans (centre pivot).</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		Vector3 min = trans.position, max = min;
		bool any = false;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 c = w.transform.TransformPoint(new Vector3((i & 1) == 0 ? -w.width / 2f : w.width / 2f, i < 2 ? -w.height / 2f : w.height / 2f, 0f));
				if (!any) { min = max = c; any = true; }
				min = new Vector3(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y), Mathf.Min(min.z, c.z));
				max = new Vector3(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y), Mathf.Max(max.z, c.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
