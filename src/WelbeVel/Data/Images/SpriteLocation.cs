/*
 * Serializable pair of atlas and sprite names, read through getters and changed only through
 * setters that reject null, so a name once set is never null again. A new instance holds null for
 * both names until they are set. BinaryFormatter includes the private fields because of
 * [Serializable].
 */
using System;
using UnityEngine;

namespace WelbeVel.Data.Images
{
    [Serializable]
    public class SpriteLocation : ISpriteLocation
    {
        private string atlasName;
        private string spriteName;

        public SpriteLocation()
        {
        }

        public string AtlasName
        {
            get { return this.atlasName; }
        }

        public string SpriteName
        {
            get { return this.spriteName; }
        }

        public void SetAtlasName(string atlasName)
        {
            if (atlasName == null)
            {
                throw new ArgumentNullException("atlasName");
            }

            this.atlasName = atlasName;
        }

        public void SetSpriteName(string spriteName)
        {
            if (spriteName == null)
            {
                throw new ArgumentNullException("spriteName");
            }

            this.spriteName = spriteName;
        }
    }
}
