/*
 * Builds the placeholder that AtlasInfoContext.Get returns on a miss: an atlas with an empty name
 * and a new, empty sprite list.
 */
using System.Collections.Generic;

namespace WelbeVel.Data.Images
{
    public class AtlasInfoFactory : IAtlasInfoFactory
    {
        public AtlasInfoFactory()
        {
        }

        public IAtlasInfo GetAtlasInfo()
        {
            return new AtlasInfo { AtlasName = string.Empty, SpriteInfos = new List<ISpriteInfo>() };
        }
    }
}
