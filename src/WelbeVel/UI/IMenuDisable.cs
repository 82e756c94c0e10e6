/*
 * Single hook that a menu implements to disable itself.
 */
namespace WelbeVel.UI
{
    public interface IMenuDisable
    {
        void MenuDisable();
    }
}
