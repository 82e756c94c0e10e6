/*
 * Returns a new SpriteInfo with an empty name, which SpriteInfoContext.Get uses as its placeholder
 * for a miss.
 */
namespace WelbeVel.Data.Images
{
    public class SpriteInfoFactory : ISpriteInfoFactory
    {
        public SpriteInfoFactory()
        {

        }

        public ISpriteInfo GetSpriteInfo()
        {
            return new SpriteInfo { SpriteName = string.Empty };
        }
    }
}
