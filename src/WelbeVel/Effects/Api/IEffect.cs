/*
 * A playable effect tied to a GameObject, with an alive flag and play, pause and stop.
 */
using UnityEngine;

namespace WelbeVel.Effects.Api
{
    public interface IEffect
    {
        GameObject GameObject { get; }
        Transform Transform { get; }

        bool IsAlive { get; }

        void Play();
        void Pause();
        void Stop();
    }
}
