/*
 * Spawns copies of its own GameObject at a chosen pose and keeps them in a list, so they can be
 * hidden or destroyed early; each copy is destroyed LifeTime seconds after it was spawned. A copy
 * ended by that timer turns null in the list and is pruned only when IsPlaying or CountAlive is
 * read, which is why Pause and Stop check each entry for null.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    /// <summary>
    /// Sits on an effect prefab and plays copies of that prefab. Each copy lives LifeTime seconds.
    /// </summary>
    public class EffectHandlerBase : MonoBehaviour, IEffectHandler
    {
        public float LifeTime = 2f;

        private readonly List<GameObject> _copies = new List<GameObject>();

        public int ID { get; private set; }

        public bool IsPlaying
        {
            get
            {
                RemoveDead();
                // A paused copy still exists but is inactive, so it counts for CountAlive but not
                // here.
                return _copies.Exists(c => c.activeSelf);
            }
        }

        public int CountAlive
        {
            get
            {
                RemoveDead();
                return _copies.Count;
            }
        }

        public virtual void Instantiation(int id)
        {
            ID = id;
        }

        /// <summary>
        /// Plays at the prefab's own place.
        /// </summary>
        public virtual void Play()
        {
            Play(transform.position, transform.rotation);
        }

        public virtual void Play(Vector3 position)
        {
            Play(position, Quaternion.identity);
        }

        public virtual void Play(Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(gameObject, position, rotation);
            // A clone keeps its source's active state, so an inactive template would otherwise
            // give an invisible copy.
            copy.SetActive(true);
            _copies.Add(copy);
            Destroy(copy, LifeTime);
        }

        /// <summary>
        /// Hides the playing copies; they still end after their LifeTime.
        /// </summary>
        public virtual void Pause()
        {
            foreach (GameObject copy in _copies)
            {
                if (copy != null)
                {
                    copy.SetActive(false);
                }
            }
        }

        public virtual void Stop()
        {
            foreach (GameObject copy in _copies)
            {
                if (copy != null)
                {
                    Destroy(copy);
                }
            }
            // Destroy only takes effect at the end of the frame, so the list is cleared here
            // rather than left for RemoveDead.
            _copies.Clear();
        }

        private void RemoveDead()
        {
            _copies.RemoveAll(c => c == null);
        }
    }
}
