/*
 * Clockwise or counterclockwise spin for a rotation tween.
 */
namespace WelbeVel.MoreGames
{
    public enum TweenRotationDirection
    {
        Clockwise,
        CounterClockwise
    }
}
