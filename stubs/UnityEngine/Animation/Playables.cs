// Stand-in for the Playables of Unity's UnityEngine.Experimental.Director: plain; a playable records its inputs, their weights and its time.
using System.Collections.Generic;

namespace UnityEngine.Experimental.Director
{
    public class Playable
    {
        private readonly List<Playable> _inputs = new List<Playable>();
        private readonly List<float> _weights = new List<float>();

        public double time { get; set; }

        public int inputCount
        {
            get { return _inputs.Count; }
        }

        /// <summary>Adds an input with weight 0 and returns its index.</summary>
        public int AddInput(Playable input)
        {
            _inputs.Add(input);
            _weights.Add(0f);
            return _inputs.Count - 1;
        }

        public Playable GetInput(int index)
        {
            return _inputs[index];
        }

        /// <summary>False when there is no input at that index.</summary>
        public bool SetInputWeight(int index, float weight)
        {
            if (index < 0 || index >= _weights.Count)
            {
                return false;
            }
            _weights[index] = weight;
            return true;
        }

        public float GetInputWeight(int index)
        {
            return index < 0 || index >= _weights.Count ? 0f : _weights[index];
        }
    }

    public class AnimationPlayable : Playable
    {
    }

    public class AnimationMixerPlayable : AnimationPlayable
    {
    }

    public class AnimationClipPlayable : AnimationPlayable
    {
        public AnimationClipPlayable(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }
    }
}
