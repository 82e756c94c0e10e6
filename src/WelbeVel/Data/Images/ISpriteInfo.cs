using UnityEngine;

namespace WelbeVel.Data.Images
{
    /// <summary>
    /// A information object for creating a sprite info
    /// </summary>
    public interface ISpriteInfo
    {
        /// <summary>
        /// The name of the sprite
        /// </summary>
        /// <returns> the sprite name</returns>
        string SpriteName { get; }
        /// <summary>
        /// Object is UnityEngine.Object here, since this file imports UnityEngine and not System.
        /// </summary>
        Object Source { get; }
        /// <summary>
        /// SpriteInfoContext looks entries up by SpriteName, never by this sprite.
        /// </summary>
        Sprite TargetSprite { get; }
    }
}
