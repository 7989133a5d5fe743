// Stand-in for UnityEngine's TextAsset: a text file of the project's data.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}
}
