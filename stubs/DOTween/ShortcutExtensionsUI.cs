// Stand-in for DOTween's UI shortcuts (DG.Tweening): tweens of an Image's alpha.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.color.a, p =>
            {
                Color color = target.color;
                color.a = Mathf.LerpUnclamped(start, endValue, p);
                target.color = color;
            });
        }
    }
}
