using UnityEngine;

namespace WelbeVel.Data.Images
{
    public interface ISpriteInfo
    {
        /// <summary>
        /// Object is UnityEngine.Object here, since this file imports UnityEngine and not System.
        /// </summary>
        Object Source { get; }
        Sprite TargetSprite { get; }
        string SpriteName { get; }
    }
}
