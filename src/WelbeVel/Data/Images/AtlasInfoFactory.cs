namespace WelbeVel.Data.Images
{
    public class AtlasInfoFactory : IAtlasInfoFactory
    {
        public AtlasInfoFactory()
        {
        }

        public IAtlasInfo GetAtlasInfo()
        {
            IAtlasInfo info = null;

            return info;
        }
    }
}
