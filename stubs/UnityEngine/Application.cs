// Stand-in for UnityEngine.Application: the platform as the start program sets it; quitting and
// opening a page are printed (quit, url:).
namespace UnityEngine
{
	public static class Application
	{
		public static bool isMobilePlatform { get; set; }
		public static string version { get; set; } = "1.0";
		public static string persistentDataPath { get; set; } = ".";
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Quit() { Engine.RequestQuit(); }
		public static void OpenURL(string url) { Engine.Out("url: " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Engine.Out("url: " + functionName + " " + string.Join(" ", args)); }
	}
}
