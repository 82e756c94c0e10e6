/*
 * Factory that hands out ISpriteInfo objects and takes no input.
 */
namespace WelbeVel.Data.Images
{
    public interface ISpriteInfoFactory
    {
        ISpriteInfo GetSpriteInfo();
    }
}
