// Stand-in for UnityEngine's AudioClip: a sound known by its name (there is no sound data here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}
}
