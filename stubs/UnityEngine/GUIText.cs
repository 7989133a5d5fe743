// Stand-in for UnityEngine's GUIText: text drawn on the screen while enabled.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
