// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): tweens of a Transform's position and rotation.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition, p => target.localPosition = Vector3.LerpUnclamped(start, endValue, p));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.y, p =>
            {
                Vector3 position = target.localPosition;
                position.y = Mathf.LerpUnclamped(start, endValue, p);
                target.localPosition = position;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.FastBeyond360)
            {
                Vector3 startAngles = Vector3.zero;
                return new Tweener(target, duration, () => startAngles = target.eulerAngles, p => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(startAngles, endValue, p)));
            }
            Quaternion start = Quaternion.identity;
            Quaternion end = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => start = target.rotation, p => target.rotation = Quaternion.SlerpUnclamped(start, end, p));
        }
    }
}
