// Stand-in for UnityEngine's TextMesh: text shown in the world, a line one unit high and a
// character half a unit wide (before the object's scale).
using System.Linq;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;

		internal Vector3 LocalSize()
		{
			string[] lines = (text ?? "").Split('\n');
			return new Vector3(lines.Max(l => l.Length) * 0.5f, lines.Length, 0f);
		}
	}
}
