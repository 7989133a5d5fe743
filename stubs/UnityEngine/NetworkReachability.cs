// Stand-in for UnityEngine's NetworkReachability, the answer of Application.internetReachability.
namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
