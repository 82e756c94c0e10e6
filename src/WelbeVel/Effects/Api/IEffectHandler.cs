/*
 * Effect controller identified by an integer ID given to Instantiation, with playback at an
 * optional position and rotation, and a count of live effects.
 */
using UnityEngine;

namespace WelbeVel.Effects.Api
{
    public interface IEffectHandler
    {
        int ID { get; }

        bool IsPlaying { get; }
        int CountAlive { get; }

        void Instantiation(int id);

        void Play();
        void Play(Vector3 position);
        void Play(Vector3 position, Quaternion rotation);

        void Pause();
        void Stop();
    }
}
