// Stand-in for UnityEngine.UI's CanvasScaler: how a canvas is to scale with the screen (settings
// only; there is no canvas to draw).
namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		public enum ScaleMode { ScaleWithScreenSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand }

		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode;
		public float matchWidthOrHeight;
	}
}
