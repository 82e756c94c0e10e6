/*
 * An IRepository specialised to ISpriteInfo items, with string as its second type argument.
 */
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public interface ISpriteInfoRepository : IRepository<ISpriteInfo, string>
    {
    }
}
