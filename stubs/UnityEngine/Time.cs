// Stand-in for UnityEngine.Time: game time advanced by Engine's frames of 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.now; } }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}
}
