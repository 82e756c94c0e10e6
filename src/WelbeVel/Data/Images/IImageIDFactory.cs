/*
 * Factory that hands out ISpriteLocation objects and takes no input.
 */
namespace WelbeVel.Data.Images
{
    public interface IImageIDFactory
    {
        ISpriteLocation GetSpriteLocation();
    }
}
