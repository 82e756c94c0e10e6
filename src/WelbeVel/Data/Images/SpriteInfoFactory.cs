namespace WelbeVel.Data.Images
{
    public class SpriteInfoFactory : ISpriteInfoFactory
    {
        public SpriteInfoFactory()
        {

        }

        public ISpriteInfo GetSpriteInfo()
        {
            ISpriteInfo info = new SpriteInfo { SpriteName = string.Empty };

            return info;
        }
    }
}
