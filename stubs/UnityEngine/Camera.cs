// Stand-in for UnityEngine's Camera: an orthographic view through its transform (looking along
// its forward axis), onto the part `rect` of the screen; converts between screen and world points.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		float? fixedAspect;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		/// <summary>Width over height: the viewport's own, until a value is set.</summary>
		public float aspect
		{
			get { return fixedAspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { fixedAspect = value; }
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		/// <summary>A screen point (pixels; z the distance in front of the camera) to the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float vx = (position.x - p.x) / p.width * 2f - 1f, vy = (position.y - p.y) / p.height * 2f - 1f;
			Vector3 local = new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>A world point to the screen (pixels; z its distance in front of the camera).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect p = pixelRect;
			return new Vector3(p.x + (local.x / (orthographicSize * aspect) + 1f) / 2f * p.width,
				p.y + (local.y / orthographicSize + 1f) / 2f * p.height, local.z);
		}
	}
}
