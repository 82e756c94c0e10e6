using System.Collections.Generic;

namespace WelbeVel.Data.Images
{
    /// <summary>
    /// A interface for creating an atlas info
    /// </summary>
    public interface IAtlasInfo
    {
        /// <summary>
        /// The name of the atlas
        /// </summary>
        /// <returns> the AtlasName</returns>
        string AtlasName { get; }
        /// <summary>
        /// The factory placeholder supplies an empty list here, not null.
        /// </summary>
        List<ISpriteInfo> SpriteInfos { get; }
    }
}
