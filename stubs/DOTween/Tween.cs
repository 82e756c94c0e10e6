// Stand-in for DOTween's Tween and Tweener (DG.Tweening): a tween that runs over frames from its start value to its end value, eased and looped.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float Duration;
        internal int Loops = 1;
        internal LoopType LoopType;
        internal Ease Ease;
        internal bool IgnoreTimeScale;
        internal TweenCallback Completed;

        private readonly UnityEngine.Object _target;
        private readonly bool _hasTarget;
        private readonly Action _startup;
        private readonly Action<float> _apply;
        private float _elapsed;
        private bool _started;

        /// <param name="startup">Reads the start value, at the tween's first frame.</param>
        /// <param name="apply">Sets the value for an eased progress (0 at the start value, 1 at the end value).</param>
        internal Tween(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            _target = target;
            _hasTarget = !ReferenceEquals(target, null);
            Duration = duration;
            _startup = startup;
            _apply = apply;
            TweenManager.Add(this);
        }

        /// <summary>Advances the tween; true when it is done (complete, or its target destroyed).</summary>
        internal bool Step(float deltaTime)
        {
            if (_hasTarget && _target == null)
            {
                return true;
            }
            if (!_started)
            {
                _started = true;
                _startup?.Invoke();
            }
            _elapsed += deltaTime;
            int loops = Loops == 0 ? 1 : Loops;
            bool done = Duration <= 0f || (loops > 0 && _elapsed >= Duration * loops);
            if (done)
            {
                Goto(loops > 0 ? loops - 1 : 0, 1f);
            }
            else
            {
                int loop = (int)(_elapsed / Duration);
                Goto(loop, (_elapsed - loop * Duration) / Duration);
            }
            if (done && Completed != null)
            {
                try
                {
                    Completed();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return done;
        }

        private void Goto(int loop, float time)
        {
            if (_apply == null)
            {
                return;
            }
            if (LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                time = 1f - time;
            }
            float progress = Easing.Evaluate(Ease, time);
            if (LoopType == LoopType.Incremental)
            {
                progress += loop;
            }
            _apply(progress);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
            : base(target, duration, startup, apply)
        {
        }
    }
}
