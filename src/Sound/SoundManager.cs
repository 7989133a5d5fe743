/*
 * A singleton that keeps music and sound on/off flags in memory, seeded on first access from
 * PlayerPrefs on mobile or from the current profile elsewhere. Click sounds play through the
 * AudioSource on the scene object named "Sound". Music is looped on the object named "Music", and
 * its volume is faded by a soundTweener that is added to the object when missing. Nothing here
 * writes the flags back, so the toggles last only for the session. The scene objects must exist
 * before soundClick, playMusic or stopMusic are called.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Sound
{
    public class SoundManager
    {
        AudioSource music;
        private bool isMusic;
        private bool isSound;
        private soundTweener soundTween;

        private static SoundManager _instance = null;
        public static SoundManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundManager();
                    // SoundManager is not a MonoBehaviour, so Unity never calls Awake. It is run
                    // by hand once, right after construction.
                    _instance.Awake();
                }
                return _instance;
            }
        }

        void Awake()
        {
            int isMusicInt;
            if (Application.isMobilePlatform)
            {
                isMusicInt = PlayerPrefs.GetInt("music");
            }
            else
            {
                isMusicInt = Profile.ProfileManager.Instance.currentProfile().Music;
            }
            // Both 0 and 1 count as on, and only other values turn music off. A missing
            // PlayerPrefs key reads as 0, so music starts enabled.
            if ((isMusicInt == 1) || (isMusicInt == 0))
            {
                isMusic = true;
            }
            else
            {
                isMusic = false;
            }

            int isSoundInt;
            if (Application.isMobilePlatform)
            {
                isSoundInt = PlayerPrefs.GetInt("sound");
            }
            else
            {
                isSoundInt = Profile.ProfileManager.Instance.currentProfile().Sound;
            }
            // Same rule as music: 0 or 1 means on, so a fresh install has sound enabled.
            if ((isSoundInt == 1) || (isSoundInt == 0))
            {
                isSound = true;
            }
            else
            {
                isSound = false;
            }
        }

        public void soundOn()
        {
            isSound=true;
        }

        public void soundOff()
        {
            isSound=false;
        }

        public bool isPlayingSound()
        {
            return isSound;
        }

        public void soundClick()
        {
            // Turning sound off only silences clicks. Music is governed separately by isMusic.
            if (!isSound)
            {
                return;
            }
            // GameObject.Find only sees active objects, so an inactive or missing "Sound" object
            // leaves go null and the next line throws.
            GameObject go = GameObject.Find("Sound");

            AudioSource audio = go.GetComponent<AudioSource>();
            audio.Play();
        }

        public void playMusic()
        {
            isMusic = true;

            GameObject go = GameObject.Find("Music");
            music = go.GetComponent<AudioSource>();
            music.loop = true;

            soundTween = go.GetComponent<soundTweener>();
            if (soundTween == null)
            {
                // After adding the component it is fetched again, so soundTween is never null when
                // startTween is reached.
                go.AddComponent<soundTweener>();
            }
            soundTween = go.GetComponent<soundTweener>();
            
            // Volume is dropped to 0 before Play so the tween starts from silence instead of
            // jumping in at the clip's old volume.
            music.volume = 0.0f;
            music.Play();
            soundTween.startTween(music, 0.3f, 0.1f);
        }

        public void stopMusic()
        {
            isMusic = false;
            // This looks the object up by tag, while playMusic looks it up by name.
            GameObject go = GameObject.FindGameObjectWithTag("Sound");
            music = go.GetComponent<AudioSource>();

            soundTween = go.GetComponent<soundTweener>();
            if (soundTween == null)
            {
                go.AddComponent<soundTweener>();
            }
            soundTween = go.GetComponent<soundTweener>();

            // AudioSource.Stop is never called. Only a tween toward 0.0f is started on whatever
            // source the tagged object holds.
            soundTween.startTween(music, 0.0f, 0.1f);
        }

        public bool isPlayingMusic()
        {
            return isMusic;
        }
    }
}
