// Stand-in for UnityEngine.Debug: the log, printed as log:, warning:, error: and exception: lines.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.Out("log: " + message); }
		public static void LogWarning(object message) { Engine.Out("warning: " + message); }
		public static void LogError(object message) { Engine.Out("error: " + message); }
	}
}
