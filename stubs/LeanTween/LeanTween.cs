// Stand-in for LeanTween: tweens of position, scale, alpha and plain values over game time, with
// easing, delay and completion callbacks. A hidden object's driver advances them every frame; a
// tween whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeanTween has many more easing types than these four; this stub's Ease handles only these.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad, easeInCubic, easeOutCubic }

public class LTDescr
{
	internal GameObject obj;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, passed;
	bool started;
	LeanTweenType ease = LeanTweenType.linear;
	Action onComplete;
	Action<object> onCompleteObj;

	public LTDescr setEase(LeanTweenType t) { ease = t; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	/// <summary>Every tween here plays once.</summary>
	public LTDescr setLoopOnce() { return this; }
	public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
	public LTDescr setOnComplete(Action<object> a) { onCompleteObj = a; return this; }

	/// <summary>Advances by dt; true when the tween is over (finished, or its object is gone).</summary>
	internal bool Step(float dt)
	{
		if (obj == null) return true;
		passed += dt;
		if (passed < delay) return false;
		if (!started) { started = true; if (get != null) from = get(); }
		float t = time > 0f ? Mathf.Clamp01((passed - delay) / time) : 1f;
		set(from + (to - from) * Ease(t));
		return t >= 1f;
	}

	internal void Complete()
	{
		if (obj == null) return;
		if (onComplete != null) onComplete();
		if (onCompleteObj != null) onCompleteObj(null);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			default: return t;
		}
	}
}

public static class LeanTween
{
	class Driver : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr d in tweens.ToArray())
				if (d.Step(Time.deltaTime)) { tweens.Remove(d); d.Complete(); }
		}
	}

	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Driver driver;

	static LTDescr Add(GameObject go, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
	{
		if (driver == null) driver = new GameObject("~LeanTween").AddComponent<Driver>();
		var d = new LTDescr { obj = go, get = get, set = set, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	static Vector3 X(float x) { return new Vector3(x, 0f, 0f); }

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		return Add(go, () => go.transform.position, v => go.transform.position = v, to, time);
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		return Add(go, () => go.transform.localPosition, v => go.transform.localPosition = v, to, time);
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time)
	{
		return Add(go, () => X(go.transform.localPosition.x), v => { Vector3 p = go.transform.localPosition; p.x = v.x; go.transform.localPosition = p; }, X(to), time);
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		return Add(go, () => X(go.transform.localPosition.y), v => { Vector3 p = go.transform.localPosition; p.y = v.x; go.transform.localPosition = p; }, X(to), time);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return Add(go, () => go.transform.localScale, v => go.transform.localScale = v, to, time);
	}

	public static LTDescr scaleX(GameObject go, float to, float time)
	{
		return Add(go, () => X(go.transform.localScale.x), v => { Vector3 s = go.transform.localScale; s.x = v.x; go.transform.localScale = s; }, X(to), time);
	}

	/// <summary>Fades the sprites and NGUI widgets of go and its children.</summary>
	public static LTDescr alpha(GameObject go, float to, float time)
	{
		return Add(go, () => X(Alpha(go)), v => SetAlpha(go, v.x), X(to), time);
	}

	public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
	{
		LTDescr d = Add(go, null, v => callback(v.x), X(to), time);
		d.from = X(from);
		return d;
	}

	static float Alpha(GameObject go)
	{
		SpriteRenderer s = go.GetComponentInChildren<SpriteRenderer>(true);
		if (s != null) return s.color.a;
		UIWidget w = go.GetComponentInChildren<UIWidget>(true);
		return w != null ? w.alpha : 1f;
	}

	static void SetAlpha(GameObject go, float a)
	{
		foreach (SpriteRenderer s in go.GetComponentsInChildren<SpriteRenderer>(true)) { Color c = s.color; c.a = a; s.color = c; }
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.alpha = a;
	}
}
