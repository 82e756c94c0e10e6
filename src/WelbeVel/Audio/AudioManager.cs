using UnityEngine;
using WelbeVel.Common;

namespace WelbeVel.Audio
{
    /// <summary>
    /// Plays the game's sounds from one place that lives across scenes: music loops on its own
    /// source, everything else plays as one-shots on the effects source.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        private AudioSource _musicSource;
        private AudioSource _effectsSource;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            _musicSource = gameObject.AddComponent<AudioSource>();
            _musicSource.loop = true;
            _effectsSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f, SoundType.FX);
        }

        public void PlayOneShot(AudioClip clip, float volume, SoundType soundType)
        {
            AudioSource source = soundType == SoundType.Music ? _musicSource : _effectsSource;
            source.PlayOneShot(clip, volume);
        }

        /// <summary>
        /// The music that is already playing goes on instead of starting over, so a scene that
        /// sets the same music again does not restart it.
        /// </summary>
        public void PlayMusic(AudioClip clip)
        {
            if (_musicSource.clip == clip && _musicSource.isPlaying)
            {
                return;
            }

            _musicSource.clip = clip;
            _musicSource.Play();
        }
    }
}
