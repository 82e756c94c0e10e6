/*
 * Landscape or portrait orientation choice.
 */
namespace WelbeVel.MoreGames
{
    public enum ScreenOrientationType
    {
        Landscape,
        Portrait
    }
}
