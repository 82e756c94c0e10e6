/*
 * Single hook that a menu implements to close itself.
 */
namespace WelbeVel.UI
{
    public interface IMenuClose
    {
        void MenuClose();
    }
}
