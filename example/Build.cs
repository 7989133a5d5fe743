// Small helpers for building scenes in code, as the engine would have loaded them from a scene file.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	static class Build
	{
		/// <summary>A new object under parent (or a root) at a local position.</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static UILabel Label(Transform parent, string name, string text = "")
		{
			UILabel label = Obj(name, parent).Add<UILabel>();
			label.text = text;
			return label;
		}

		public static UISprite Sprite(Transform parent, string name, string sprite = "")
		{
			UISprite s = Obj(name, parent).Add<UISprite>();
			s.spriteName = sprite;
			return s;
		}

		public static BoxCollider Box(this GameObject go, float w = 200f, float h = 100f)
		{
			BoxCollider box = go.Add<BoxCollider>();
			box.size = new Vector3(w, h, 0f);
			return box;
		}

		/// <summary>Wires an NGUI event list (a button's clicks, a tween's end) to a handler.</summary>
		public static void Wire(List<EventDelegate> list, MonoBehaviour target, string method) { list.Add(new EventDelegate(target, method)); }

		/// <summary>A button that calls target.method when tapped.</summary>
		public static UIButton OnClick(this GameObject go, MonoBehaviour target, string method)
		{
			UIButton button = go.GetComponent<UIButton>() ?? go.Add<UIButton>();
			Wire(button.onClick, target, method);
			return button;
		}

		public static TextAsset Text(string path) { return Resources.Load(path) as TextAsset; }

		public static AudioClip Clip(string name) { return new AudioClip(name); }
	}
}
