/*
 * Three menu states, closed, disabled or open, matching the three menu hooks.
 */
namespace WelbeVel.UI
{
    public enum MenuState
    {
        Close,
        Disable,
        Open
    }
}
