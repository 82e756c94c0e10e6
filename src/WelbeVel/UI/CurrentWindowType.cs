/*
 * How to treat the current window: disable or close one window or all of them.
 */
namespace WelbeVel.UI
{
    public enum CurrentWindowType
    {
        Diasable,
        DiasableAll,
        Close,
        CloseAll,
        None
    }
}
