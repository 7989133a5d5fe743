// Stand-in for UnityEngine's BoxCollider, Collider2D and BoxCollider2D: boxes in the object's
// local space (centre or offset, and size); an enabled BoxCollider2D is hit by Physics2D.Raycast.
namespace UnityEngine
{
	public class BoxCollider : Behaviour
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		/// <summary>How far along the world line from origin in direction the box is first met; negative when it is not.</summary>
		internal float Hit(Vector2 origin, Vector2 direction)
		{
			float z = transform.position.z;
			Vector3 o = transform.InverseTransformPoint(new Vector3(origin.x, origin.y, z));
			Vector3 d = transform.InverseTransformPoint(new Vector3(origin.x + direction.x, origin.y + direction.y, z)) - o;
			float[] from = { o.x - offset.x, o.y - offset.y }, step = { d.x, d.y }, half = { size.x / 2, size.y / 2 };
			float enter = 0f, exit = float.MaxValue;
			for (int i = 0; i < 2; i++)
			{
				if (Mathf.Abs(step[i]) < 1e-9f)
				{
					if (Mathf.Abs(from[i]) > half[i]) return -1f;
					continue;
				}
				float a = (-half[i] - from[i]) / step[i], b = (half[i] - from[i]) / step[i];
				enter = Mathf.Max(enter, Mathf.Min(a, b));
				exit = Mathf.Min(exit, Mathf.Max(a, b));
			}
			return enter <= exit ? enter * direction.magnitude : -1f;
		}
	}
}
