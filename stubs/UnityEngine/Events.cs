// Stand-in for the namespace UnityEngine.Events (a using of the game's; its types are not used).
namespace UnityEngine.Events
{
	internal static class UnityEvents { }
}
