// Stand-in for UnityEngine's Screen: the window's size in pixels and full-screen state. The start
// program gives the display's size with SetSize; SetResolution changes the window like a player would, and prints it.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		static Resolution display = new Resolution { width = 1024, height = 768 };

		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		static bool full = true;
		public static bool fullScreen { get { return full; } set { SetResolution(width, height, value); } }

		/// <summary>The display's modes; this display has one, its own size.</summary>
		public static Resolution[] resolutions { get { return new[] { display }; } }

		public static void SetSize(int w, int h)
		{
			display = new Resolution { width = w, height = h };
			width = w;
			height = h;
		}

		/// <summary>Switches the display; a change of size or mode is printed (`screen: 1024x768 window`).</summary>
		public static void SetResolution(int w, int h, bool fullScreen)
		{
			if (w == width && h == height && fullScreen == full) return;
			width = w;
			height = h;
			full = fullScreen;
			Engine.Out("screen: " + w + "x" + h + (full ? " full" : " window"));
		}
	}
}
