/*
 * Fades an AudioSource's volume linearly over game time: startTween takes the current volume as
 * the start, Update moves it each frame, and at the end a fade to 0 stops the source and the
 * tweener idles.
 */
using UnityEngine;

namespace Sound
{
    /// <summary>
    /// Moves an AudioSource's volume to a target over a time; a source faded to 0 is stopped.
    /// </summary>
    public class soundTweener : MonoBehaviour
    {
        private AudioSource source;
        private float from;
        private float to;
        private float duration;
        private float elapsed;

        public void startTween(AudioSource audio, float volume, float time)
        {
            source = audio;
            from = audio.volume;
            to = volume;
            duration = time;
            elapsed = 0f;
        }

        void Update()
        {
            if (source == null)
            {
                return;
            }
            elapsed += Time.deltaTime;
            // A time of 0 or less jumps to the target on the next frame; e.g. 1 to 0 over 2 s
            // gives 0.5 after 1 s.
            float k = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            source.volume = Mathf.Lerp(from, to, k);
            if (k >= 1f)
            {
                if (to <= 0f)
                {
                    source.Stop();
                }
                source = null;
            }
        }
    }
}
