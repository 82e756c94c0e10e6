/*
 * A settable record of a sprite's name, a UnityEngine.Object source and its Sprite.
 */
using UnityEngine;

namespace WelbeVel.Data.Images
{
    public class SpriteInfo : ISpriteInfo
    {
        public string SpriteName { get; set; }

        public Object Source { get; set; }

        public Sprite TargetSprite { get; set; }
    }
}
