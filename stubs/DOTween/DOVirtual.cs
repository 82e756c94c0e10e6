// Stand-in for DOTween's DOVirtual (DG.Tweening): a call made after a delay, counted over frames.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>The call is dropped if its owner (a Unity object) is destroyed first.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = new Tweener(callback.Target as UnityEngine.Object, delay, null, null);
            tween.IgnoreTimeScale = ignoreTimeScale;
            tween.Completed = callback;
            return tween;
        }
    }
}
