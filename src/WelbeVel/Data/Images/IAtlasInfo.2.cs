using System.Collections.Generic;

namespace WelbeVel.Data.Images
{
    /// <summary>
    /// Groups sprite infos under one atlas name, the same name ISpriteLocation pairs with a sprite.
    /// </summary>
    public interface IAtlasInfo
    {
        string AtlasName { get; }
        List<ISpriteInfo> SpriteInfos { get; }
    }
}
