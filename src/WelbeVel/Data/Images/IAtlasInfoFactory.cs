/*
 * Factory that hands out IAtlasInfo objects and takes no input.
 */
namespace WelbeVel.Data.Images
{
    public interface IAtlasInfoFactory
    {
        IAtlasInfo GetAtlasInfo();
    }
}
