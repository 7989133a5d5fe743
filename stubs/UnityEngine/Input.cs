// Stand-in for UnityEngine's Input: keys, mouse buttons and touches, fed by the start program
// (PressKey, SetTouch) and cleared by the engine at the end of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3];
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		/// <summary>The device: a key pressed this frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>The device: the one finger in this phase at a screen point; it drives mouse button 0 too.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 screenPos)
		{
			touchList.Clear();
			touchList.Add(new Touch { position = screenPos, phase = phase });
			mousePosition = screenPos;
			if (phase == TouchPhase.Began) buttonDown[0] = true;
			else if (phase == TouchPhase.Ended) buttonUp[0] = true;
		}

		/// <summary>End of frame: one-frame state goes; an ended touch is lifted, a held one stays still.</summary>
		internal static void EndFrame()
		{
			keysDown.Clear();
			for (int i = 0; i < 3; i++) buttonDown[i] = buttonUp[i] = false;
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended) { touchList.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				touchList[i] = t;
			}
		}
	}
}
