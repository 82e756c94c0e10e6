/*
 * Each direction is a distinct bit, so OR-ing Left (1) and Up (4) gives 5.
 */
namespace WelbeVel.MoreGames
{
    public enum TweenDirection
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 4,
        Down = 8
    }
}
