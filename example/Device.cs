// The device's part of the start: taps, drags, touches, keys and typing delivered as the engine and
// NGUI's camera would, and the dump/show views of what is on the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Turns one text command into input events or a text report. Each input command then steps the
	/// engine at least one frame, so the game has reacted before the next command is read; dump and
	/// show only read the scene.
	/// </summary>
	static class Device
	{
		/// <summary>Runs one command; false ends the program.</summary>
		public static bool Run(string line)
		{
			// Splits at the first space only, so the argument keeps its own spaces: "type
			// input_name Bob Smith" gives the command "type" and the rest "input_name Bob Smith".
			// A bare command leaves rest empty.
			string[] w = line.Split(' ', 2);
			string rest = w.Length > 1 ? w[1] : "";
			switch (w[0])
			{
				// Seconds become frames at 60 per second, rounded: "wait 0.5" steps 30 frames and
				// "wait 0.01" rounds 0.6 up to 1. The invariant culture makes "0.5" parse the same
				// under any locale.
				case "wait": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60f)); break;
				case "click": Click(Active(rest)); break;
				case "drag":
					// "drag A B" takes two object names separated by a single space.
					string[] ft = rest.Split(' ');
					Drag(Active(ft[0]), Active(ft[1]));
					break;
				case "touch":
					string[] t = rest.Split(' ');
					// The phase name is parsed without regard to case, so "touch began 100 200"
					// sends Began at screen point (100, 200).
					Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), t[0], true),
						new Vector2(float.Parse(t[1], CultureInfo.InvariantCulture), float.Parse(t[2], CultureInfo.InvariantCulture)));
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					Frames(1);
					break;
				case "button":
					GUI.Click(rest);
					Frames(1);
					break;
				case "type":
					string[] nt = rest.Split(' ', 2);
					// A target of "-" sends the text to GUI rather than to an object's UIInput. A
					// missing text sends the empty string.
					if (nt[0] == "-") GUI.Type(nt.Length > 1 ? nt[1] : "");
					else Active(nt[0]).GetComponent<UIInput>().Type(nt.Length > 1 ? nt[1] : "");
					Frames(1);
					break;
				case "screen": // the display switched outside the game, as Alt+Enter does
					// Any argument other than "full" switches to windowed.
					Screen.fullScreen = rest == "full";
					Frames(1);
					break;
				case "dump": Dump(); break;
				case "show": Show(rest); break;
				case "quit": return false;
				default: Engine.Out("error: unknown command " + w[0]); break;
			}
			// A command that leads the game to request quitting also ends the run, even when the
			// command was not "quit".
			return !Engine.QuitRequested;
		}

		/// <summary>
		/// Stops early once a quit is requested, so a long wait does not keep stepping after the
		/// game has finished.
		/// </summary>
		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
		}

		/// <summary>
		/// Joins names from the root down with slashes, e.g. "UI Root/menu_Options/btn_back".
		/// </summary>
		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>
		/// The leading slash makes a name match only whole trailing segments. "btn_back" matches
		/// "UI Root/menu_Options/btn_back" but not "UI Root/xbtn_back", and "menu_Options/btn_back"
		/// picks one of several btn_back objects.
		/// </summary>
		static bool Matches(GameObject g, string name) { string p = "/" + PathOf(g.transform); return p.EndsWith("/" + name); }

		static GameObject Find(string name, bool activeOnly)
		{
			// The first match in Engine.Objects order wins. With activeOnly set, an object under
			// an inactive ancestor is skipped.
			GameObject go = Engine.Objects.FirstOrDefault(g => (!activeOnly || g.activeInHierarchy) && Matches(g, name));
			// Throws instead of returning null, so a bad name in a command surfaces from Run as an
			// exception.
			if (go == null) throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + name);
			return go;
		}

		static GameObject Active(string name) { return Find(name, true); }

		/// <summary>A tap through NGUI's camera; an object whose collider is off takes none.</summary>
		static void Click(GameObject go)
		{
			var box = go.GetComponent<BoxCollider>();
			// Only a disabled BoxCollider blocks the tap. An object with no BoxCollider is still
			// clicked, and the frame advances in both cases.
			if (box != null && !box.enabled) Engine.Out("warning: " + go.name + " takes no tap");
			else UICamera.Click(go);
			Frames(1);
		}

		static Camera CameraFor(GameObject go)
		{
			// Searches everything under the object's root, so objects under "Game" find the camera
			// built beside them. Falls back to Camera.main when the root holds no camera.
			Camera cam = go.transform.root.GetComponentInChildren<Camera>();
			return cam != null ? cam : Camera.main;
		}

		static void Touch(TouchPhase phase, Vector2 point)
		{
			Input.SetTouch(phase, point);
			Frames(1);
		}

		static void Drag(GameObject from, GameObject to)
		{
			Camera cam = CameraFor(from);
			// Both ends are projected through the sender's camera. Depth is dropped by the
			// conversion to Vector2.
			Vector2 a = cam.WorldToScreenPoint(from.transform.position), b = cam.WorldToScreenPoint(to.transform.position);
			UICamera.Hover(from, true);
			// Four touches of one frame each. With a = (100, 100) and b = (300, 500), the middle
			// move lands at (200, 300).
			Touch(TouchPhase.Began, a);
			Touch(TouchPhase.Moved, Vector2.Lerp(a, b, 0.5f));
			Touch(TouchPhase.Moved, b);
			Touch(TouchPhase.Ended, b);
			UICamera.Hover(from, false);
		}

		static string Shown(GameObject g)
		{
			// Takes the first text found in this order: an enabled UILabel, then any TextMesh,
			// then an enabled GUIText. Returns null when there is none.
			var label = g.GetComponent<UILabel>();
			if (label != null && label.enabled) return label.text;
			var mesh = g.GetComponent<TextMesh>();
			if (mesh != null) return mesh.text;
			var gui = g.GetComponent<GUIText>();
			if (gui != null && gui.enabled) return gui.text;
			return null;
		}

		/// <summary>
		/// "a\r\nb" becomes "a | b", so each report stays on one output line.
		/// </summary>
		static string OneLine(string s) { return s.Replace("\r", "").Replace("\n", " | "); }

		static void Dump()
		{
			foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
			{
				string text = Shown(g);
				if (text != null) Engine.Out(PathOf(g.transform) + ": " + OneLine(text));
			}
			// After the scene's texts, lists the captions recorded by GUI.
			foreach (string b in GUI.LastButtons) Engine.Out("button: " + OneLine(b));
		}

		static void Show(string name)
		{
			GameObject g = Find(name, false);
			Vector3 p = g.transform.localPosition, s = g.transform.localScale;
			// Positions print with at most two decimals. Scale prints only when it is not exactly
			// one.
			Engine.Out(PathOf(g.transform) + ": " + (g.activeInHierarchy ? "active" : "inactive")
				+ string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z)
				+ (s == Vector3.one ? "" : string.Format(CultureInfo.InvariantCulture, " scale ({0:0.###}, {1:0.###}, {2:0.###})", s.x, s.y, s.z)));
			string text = Shown(g);
			if (text != null) Engine.Out("  text: " + OneLine(text));
			var sprite = g.GetComponent<UISprite>();
			if (sprite != null) Engine.Out("  sprite: " + sprite.spriteName + (sprite.enabled ? "" : " (hidden)"));
			// GetMethod returns the most derived public ToString. Only components that override it
			// beneath UnityEngine.Object print their own description.
			foreach (Component c in g.GetComponents<Component>())
				if (c.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(UnityEngine.Object))
					Engine.Out("  " + c.GetType().Name + ": " + c);
			// Names the direct children whose own active flag is set, even when this object itself
			// is inactive.
			string children = string.Join(" ", Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject)
				.Where(c => c.activeSelf).Select(c => c.name));
			Engine.Out("  children: " + children);
		}
	}
}
