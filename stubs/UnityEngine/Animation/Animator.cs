// Stand-in for Unity's Animator, AnimatorStateInfo and AnimationClip (UnityEngine): plain; the Animator records the state, time, speed and layer weights it is given.
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();

        public float speed { get; set; } = 1f;

        /// <summary>Stand-in only: the playable last given to Play(Playable).</summary>
        public Playable PlayedPlayable { get; private set; }

        /// <summary>Plays a state on a layer from a normalized time; an empty name restarts the layer's current state.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int index = layer < 0 ? 0 : layer;
            AnimatorStateInfo current = GetCurrentAnimatorStateInfo(index);
            string name = string.IsNullOrEmpty(stateName) ? current.Name : stateName;
            float time = float.IsNegativeInfinity(normalizedTime) ? (name == current.Name ? current.normalizedTime : 0f) : normalizedTime;
            _states[index] = new AnimatorStateInfo(name, time);
        }

        public void Play(Playable playable)
        {
            PlayedPlayable = playable;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            return _states.TryGetValue(layerIndex, out info) ? info : new AnimatorStateInfo("", 0f);
        }

        /// <summary>Layer 0 weighs 1 unless set, the other layers 0.</summary>
        public float GetLayerWeight(int layerIndex)
        {
            float weight;
            return _layerWeights.TryGetValue(layerIndex, out weight) ? weight : (layerIndex == 0 ? 1f : 0f);
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            _layerWeights[layerIndex] = weight;
        }
    }

    public struct AnimatorStateInfo
    {
        internal readonly string Name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            Name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        public bool IsName(string name)
        {
            return name == Name;
        }
    }
}
