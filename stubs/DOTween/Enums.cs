// Stand-in for DOTween's Ease, LoopType, RotateMode and TweenCallback (DG.Tweening): the settings a tween is given.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Unset plays as OutQuad, DOTween's default ease.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Odd loops play backwards.</summary>
        Yoyo,
        /// <summary>Each loop goes on from where the last one ended.</summary>
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>The shortest way to the end rotation.</summary>
        Fast,
        /// <summary>Euler angles tween to the end values as given, so 360 is a full turn.</summary>
        FastBeyond360
    }
}
