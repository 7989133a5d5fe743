// Stand-in for NGUI's event side: UICamera (on a camera object; the device's taps and hovers come in
// through its static Click and Hover), UIButton, UIEventTrigger, UIInput and EventDelegate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>A tap on go as NGUI's camera delivers it: OnPress(true), OnPress(false), then OnClick.</summary>
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The pointer moves over (or off) go: OnHover(over).</summary>
	public static void Hover(GameObject go, bool over)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage("OnHover", over, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onHoverOver = new List<EventDelegate>(), onHoverOut = new List<EventDelegate>();

	void OnHover(bool over) { if (enabled) EventDelegate.Execute(over ? onHoverOver : onHoverOut); }
}

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onSubmit or onChange handlers are running.</summary>
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>(), onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (label != null) label.text = value;
			if (value == mValue) return;
			mValue = value;
			Run(onChange);
		}
	}

	public void Submit() { Run(onSubmit); }

	/// <summary>The device's typing: the text replaces the value, then Enter submits it.</summary>
	public void Type(string text)
	{
		value = text;
		Submit();
	}

	void Run(List<EventDelegate> list)
	{
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = prev; }
	}
}

/// <summary>A handler an NGUI event list calls: a method of a MonoBehaviour by name.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	/// <summary>For Instantiate, which copies the handler.</summary>
	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>A live and enabled target.</summary>
	public bool isEnabled { get { return target != null && target.enabled; } }

	public void Execute()
	{
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = Engine.FindMethod(target.GetType(), methodName);
		if (m == null) Debug.LogError("no method '" + methodName + "' on " + target.GetType().Name);
		else Engine.Call(target, m);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null && d.isEnabled) d.Execute();
	}
}
