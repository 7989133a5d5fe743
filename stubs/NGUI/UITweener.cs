// Stand-in for NGUI's tweens: UITweener moves a value linearly from `from` to `to` over game time while
// it is enabled, once, after its delay, and runs onFinished when it ends;
// TweenPosition (local position) and TweenAlpha (alpha of the widget/panel or sprite on the object).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] bool mStarted;
	[NonSerialized] float mStartTime, mFactor, mDir = 1f;

	protected void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted) { delta = 0f; mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		mFactor += duration > 0f ? mDir * delta / duration : mDir;
		if (duration <= 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(mFactor);
	}

	/// <summary>Plays towards `to` (or back towards `from`); a stopped tween starts over its delay.</summary>
	public void Play(bool forward = true)
	{
		mDir = forward ? 1f : -1f;
		if (!enabled) { enabled = true; mStarted = false; }
		Update();
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Back to the start of the current direction, its delay to wait again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIRect rect = GetComponent<UIRect>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (rect != null) rect.alpha = a;
		else if (sprite != null) { Color c = sprite.color; c.a = a; sprite.color = c; }
	}
}
