// Stand-in for UnityEngine's GUI (the immediate-mode OnGUI controls) and GUISkin. Nothing is drawn:
// the controls of each frame are remembered for `dump`, and the start program's clicks (GUI.Click)
// and typing (GUI.Type) are answered by the first control drawn with that text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly List<string> queuedClicks = new List<string>(), clicks = new List<string>();
		static readonly Queue<string> typed = new Queue<string>();
		static List<string> drawn = new List<string>();
		static int scrollViews;

		/// <summary>The texts of the buttons and toggles drawn in the last frame.</summary>
		public static IEnumerable<string> LastButtons { get; private set; } = new List<string>();

		/// <summary>The device: a click on the control with this text, in the next frame.</summary>
		public static void Click(string text) { queuedClicks.Add(text); }

		/// <summary>The device: text typed into the next text field drawn (it replaces the field's text).</summary>
		public static void Type(string text) { typed.Enqueue(text); }

		internal static void BeginFrame()
		{
			clicks.AddRange(queuedClicks);
			queuedClicks.Clear();
			drawn = new List<string>();
		}

		internal static void EndFrame()
		{
			foreach (string text in clicks) Debug.LogWarning("no OnGUI button " + text);
			clicks.Clear();
			LastButtons = drawn;
			if (scrollViews != 0) Debug.LogError("GUI: BeginScrollView and EndScrollView do not pair up");
			scrollViews = 0;
		}

		static bool Clicked(string text)
		{
			drawn.Add(text);
			return clicks.Remove(text);
		}

		public static bool Button(Rect position, string text) { return Clicked(text); }

		public static bool Toggle(Rect position, bool value, string text) { return Clicked(text) ? !value : value; }

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed.Count == 0) return text;
			string t = typed.Dequeue();
			return t.Length > maxLength ? t.Substring(0, maxLength) : t;
		}

		/// <summary>Scrolling stays within the content: the position is clamped to it.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollViews++;
			return new Vector2(Mathf.Clamp(scrollPosition.x, 0f, Mathf.Max(0f, viewRect.width - position.width)),
				Mathf.Clamp(scrollPosition.y, 0f, Mathf.Max(0f, viewRect.height - position.height)));
		}

		public static void EndScrollView() { scrollViews--; }

		/// <summary>A window's controls are its function's: it is called at once.</summary>
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}
	}
}
