// Stand-in for UnityEngine's Physics2D and RaycastHit2D: rays against the enabled BoxCollider2Ds
// of active objects (the Ignore Raycast layer left out); the nearest hit wins, and among equally
// near ones the one nearest the camera (lowest z), and at the same z the one made last.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		const int IgnoreRaycastLayer = 2;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D best = new RaycastHit2D();
			Vector2 dir = direction.magnitude > 0f ? direction / direction.magnitude : Vector2.zero;
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
			{
				if (!box.enabled || box.gameObject.layer == IgnoreRaycastLayer) continue;
				float d = box.Hit(origin, dir);
				if (d < 0f) continue;
				if (best.collider == null || d < best.distance || (d == best.distance && box.transform.position.z <= best.collider.transform.position.z))
					best = new RaycastHit2D { collider = box, distance = d };
			}
			return best;
		}
	}
}
