/*
 * Effect handlers kept under integer IDs, with play, pause and stop for one handler by ID or for
 * all at once. The Play overloads take the same optional position and rotation as IEffectHandler,
 * and debug state can be given at instantiation or set later.
 */
using UnityEngine;

namespace WelbeVel.Effects.Api
{
    public interface IEffectHandlerCollection
    {
        int Count { get; }

        void Instantiation();
        void Instantiation(bool debugState);

        void Add(int id, IEffectHandler effectHandler);
        void Remove(int id);
        void Clear();

        bool IsPlaying(int id);

        void Play(int id);
        void Play(int id, Vector3 position);
        void Play(int id, Vector3 position, Quaternion rotation);

        void Pause(int id);
        void Stop(int id);

        void PlayAll();
        void PauseAll();
        void StopAll();

        void SetDebug(bool debugState);
    }
}
