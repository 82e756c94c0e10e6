/*
 * Keeps effect handlers by int id and passes play, pause and stop requests to the handler under
 * one id, or to all of them. Each per-id call goes through Get, so an unknown id does nothing. The
 * miss is logged as a warning only while the debug flag from SetDebug or Instantiation is on.
 * Instantiation gives each handler its own id, so handlers must be added before it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    /// <summary>
    /// Effect handlers by id. An id with no handler plays nothing; in debug state it is logged.
    /// </summary>
    public class EffectsHandler : MonoBehaviour, IEffectHandlerCollection
    {
        /// <summary>
        /// One handler per id. Add throws on an id that is already present, because Dictionary.Add
        /// does, while Remove of an absent id does nothing.
        /// </summary>
        private readonly Dictionary<int, IEffectHandler> _handlers = new Dictionary<int, IEffectHandler>();
        /// <summary>
        /// Read by Get to decide whether a missing id is logged. It is kept between calls so the
        /// parameterless Instantiation can reuse it.
        /// </summary>
        private bool _debugState;

        public int Count
        {
            get { return _handlers.Count; }
        }

        public void Instantiation()
        {
            // Reapplies the stored debug state, which stays false unless SetDebug or the other
            // overload has set it.
            Instantiation(_debugState);
        }

        /// <summary>
        /// Sets up every handler under its id.
        /// </summary>
        public void Instantiation(bool debugState)
        {
            SetDebug(debugState);
            // Only handlers present at this moment are initialized. A handler added later gets no
            // Instantiation call from here.
            foreach (KeyValuePair<int, IEffectHandler> pair in _handlers)
            {
                pair.Value.Instantiation(pair.Key);
            }
        }

        public void Add(int id, IEffectHandler effectHandler)
        {
            _handlers.Add(id, effectHandler);
        }

        public void Remove(int id)
        {
            _handlers.Remove(id);
        }

        public void Clear()
        {
            _handlers.Clear();
        }

        public bool IsPlaying(int id)
        {
            IEffectHandler handler = Get(id);
            // An unknown id reads as not playing.
            return handler != null && handler.IsPlaying;
        }

        public void Play(int id)
        {
            IEffectHandler handler = Get(id);
            if (handler != null)
            {
                handler.Play();
            }
        }

        public void Play(int id, Vector3 position)
        {
            IEffectHandler handler = Get(id);
            if (handler != null)
            {
                handler.Play(position);
            }
        }

        public void Play(int id, Vector3 position, Quaternion rotation)
        {
            IEffectHandler handler = Get(id);
            if (handler != null)
            {
                handler.Play(position, rotation);
            }
        }

        public void Pause(int id)
        {
            IEffectHandler handler = Get(id);
            if (handler != null)
            {
                handler.Pause();
            }
        }

        public void Stop(int id)
        {
            IEffectHandler handler = Get(id);
            if (handler != null)
            {
                handler.Stop();
            }
        }

        public void PlayAll()
        {
            // PlayAll, PauseAll and StopAll skip Get, so they never log and reach every registered
            // handler.
            foreach (IEffectHandler handler in _handlers.Values)
            {
                handler.Play();
            }
        }

        public void PauseAll()
        {
            foreach (IEffectHandler handler in _handlers.Values)
            {
                handler.Pause();
            }
        }

        public void StopAll()
        {
            foreach (IEffectHandler handler in _handlers.Values)
            {
                handler.Stop();
            }
        }

        public void SetDebug(bool debugState)
        {
            _debugState = debugState;
        }

        private IEffectHandler Get(int id)
        {
            IEffectHandler handler;
            // On a miss TryGetValue leaves handler null, so every per-id method turns an unknown
            // id into a no-op. The warning is written only when debug is on.
            if (!_handlers.TryGetValue(id, out handler) && _debugState)
            {
                Debug.LogWarning("EffectsHandler: no effect with id " + id);
            }
            return handler;
        }
    }
}
