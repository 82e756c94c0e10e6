/*
 * Target store platforms, with explicit values 0 to 2.
 */
namespace WelbeVel.IAP
{
    public enum Platform
    {
        Android = 0,
        Iphone = 1,
        windowsPhone = 2

    }
}
