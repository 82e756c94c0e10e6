// Stand-in for DOTween's tween manager (DG.Tweening.Core): steps every live tween at the start of each engine frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        private static readonly List<Tween> Active = new List<Tween>();

        static TweenManager()
        {
            Engine.BeforeFrame += Update;
        }

        internal static void Add(Tween tween)
        {
            Active.Add(tween);
        }

        /// <summary>Tweens made during a frame take their first step in the next one.</summary>
        private static void Update()
        {
            foreach (Tween tween in Active.ToArray())
            {
                if (tween.Step(tween.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    Active.Remove(tween);
                }
            }
        }
    }
}
