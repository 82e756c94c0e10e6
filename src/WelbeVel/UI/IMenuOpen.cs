/*
 * Single hook that a menu implements to open itself.
 */
namespace WelbeVel.UI
{
    public interface IMenuOpen
    {
        void MenuOpen();
    }
}
