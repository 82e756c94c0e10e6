// Stand-in for DOTween's easing (DG.Tweening.Core): Penner's ease curves, mapping time 0..1 to progress.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class Easing
    {
        /// <summary>
        /// These values are fixed here. DOTween lets SetEase pass an overshoot for Back eases and
        /// an amplitude and period for Elastic ones.
        /// </summary>
        private const float Back = 1.70158f;
        private const float BackInOut = Back * 1.525f;
        private const float ElasticPeriod = 2f * Mathf.PI / 3f;
        private const float ElasticInOutPeriod = 2f * Mathf.PI / 4.5f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : Pow2(10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Pow2(-10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return t < 0.5f ? Pow2(20f * t - 10f) / 2f : (2f - Pow2(-20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
                case Ease.InElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return -Pow2(10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * ElasticPeriod);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return Pow2(-10f * t) * Mathf.Sin((t * 10f - 0.75f) * ElasticPeriod) + 1f;
                case Ease.InOutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return t < 0.5f
                        ? -(Pow2(20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * ElasticInOutPeriod)) / 2f
                        : Pow2(-20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * ElasticInOutPeriod) / 2f + 1f;
                case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
                case Ease.OutBack: return 1f + (Back + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + Back * (t - 1f) * (t - 1f);
                case Ease.InOutBack:
                    return t < 0.5f
                        ? 4f * t * t * ((BackInOut + 1f) * 2f * t - BackInOut) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((BackInOut + 1f) * (2f * t - 2f) + BackInOut) + 2f) / 2f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return Out(t, 2);
            }
        }

        private static float In(float t, int power)
        {
            return Mathf.Pow(t, power);
        }

        private static float Out(float t, int power)
        {
            return 1f - Mathf.Pow(1f - t, power);
        }

        private static float InOut(float t, int power)
        {
            return t < 0.5f ? Mathf.Pow(2f, power - 1) * Mathf.Pow(t, power) : 1f - Mathf.Pow(2f - 2f * t, power) / 2f;
        }

        private static float Pow2(float exponent)
        {
            return (float)Math.Pow(2.0, exponent);
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
