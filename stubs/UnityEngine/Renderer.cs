// Stand-in for UnityEngine's Renderer, SpriteRenderer and MeshRenderer: what an object draws. Its
// bounds come from the transform: a unit quad, or the text of a TextMesh on the same object.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				TextMesh mesh = GetComponent<TextMesh>();
				Vector3 size = mesh != null ? mesh.LocalSize() : Vector3.one;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }
}
