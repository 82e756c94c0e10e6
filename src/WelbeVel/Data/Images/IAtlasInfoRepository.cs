/*
 * An IRepository specialised to IAtlasInfo items, with string as its second type argument.
 */
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public interface IAtlasInfoRepository : IRepository<IAtlasInfo, string>
    {
    }
}
