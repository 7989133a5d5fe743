// Stand-in for UnityEngine's AudioSource: what it would play or stop is printed as an `audio:` line.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		/// <summary>
		/// Stays true until Stop; in Unity it also clears when a non-looping clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		void Print(string what, AudioClip c)
		{
			Engine.Out("audio: " + what + " " + c.name + " (" + gameObject.name + ")");
		}

		bool CanPlay()
		{
			if (enabled && gameObject.activeInHierarchy) return true;
			Debug.LogWarning("audio source on " + gameObject.name + " is off: nothing played");
			return false;
		}

		public void Play()
		{
			if (clip == null || !CanPlay()) return;
			isPlaying = true;
			Print("play", clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot == null) { Debug.LogError("PlayOneShot on " + gameObject.name + ": no clip"); return; }
			if (CanPlay()) Print("play", oneShot);
		}

		public void Stop()
		{
			if (!isPlaying) return;
			isPlaying = false;
			if (clip != null) Print("stop", clip);
		}
	}
}
