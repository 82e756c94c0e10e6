// Stand-in for Unity's AudioSource and AudioClip (UnityEngine): plain; the source records what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only: the clips that PlayOneShot played, in order.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool mute { get; set; }

        public float spatialBlend { get; set; }

        public float spread { get; set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            OneShots.Add(clip);
        }
    }
}
