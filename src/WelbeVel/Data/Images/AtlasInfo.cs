/*
 * A settable record pairing an atlas name with its sprite entries.
 */
using System.Collections.Generic;

namespace WelbeVel.Data.Images
{
    public class AtlasInfo : IAtlasInfo
    {
        public string AtlasName { get; set; }

        public List<ISpriteInfo> SpriteInfos { get; set; }
    }
}
