/*
 * Creates the fallback SpriteLocation for ImageIDContext.Get. Each call returns a new object
 * holding fixed placeholder atlas and sprite names.
 */
namespace WelbeVel.Data.Images
{
    public class ImageIDFactory : IImageIDFactory
    {
        public ImageIDFactory()
        {

        }

        public ISpriteLocation GetSpriteLocation()
        {
            ISpriteLocation location = new SpriteLocation();
            location.SetAtlasName("DEFAULT_ATLAS_NAME");
            location.SetSpriteName("DEFAULT_SPRITE_NAME");

            return location;
        }
    }
}
