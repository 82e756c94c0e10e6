/*
 * Keeps ISpriteInfo entries in a list and looks them up by SpriteName. Add and Delete run the base
 * Context null checks, then require an ISpriteInfo and refuse other types with
 * NullReferenceException. When no entry has the requested name, Get logs a warning and returns a
 * placeholder from the factory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class SpriteInfoContext : Context
    {
        private readonly List<ISpriteInfo> spriteInfoList;
        private readonly ISpriteInfoFactory factory;

        public SpriteInfoContext(ISpriteInfoFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this.spriteInfoList = new List<ISpriteInfo>();
            this.factory = factory;
        }

        /// <summary>
        /// The caller's list is kept by reference, so changes made on either side are visible to
        /// the other.
        /// </summary>
        public SpriteInfoContext(ISpriteInfoFactory factory, List<ISpriteInfo> sprites)
        {
            if (sprites == null)
            {
                throw new ArgumentNullException("sprites");
            }

            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this.spriteInfoList = sprites;
            this.factory = factory;
        }

        public override void Add(object objectToAdd)
        {
            base.Add(objectToAdd);

            if (this.spriteInfoList == null)
            {
                throw new NullReferenceException("sprites");
            }

            ISpriteInfo spriteInfo = objectToAdd as ISpriteInfo;

            if (spriteInfo == null)
            {
                throw new NullReferenceException("spriteInfo");
            }

            // Duplicates are allowed, so the same info can be added twice and then appears twice
            // in GetAll.
            this.spriteInfoList.Add(spriteInfo);
        }

        public override void Delete(object objectToDelete)
        {
            base.Delete(objectToDelete);

            if (this.spriteInfoList == null)
            {
                throw new NullReferenceException("sprites");
            }

            ISpriteInfo spriteInfo = objectToDelete as ISpriteInfo;

            if (spriteInfo == null)
            {
                throw new NullReferenceException("spriteInfo");
            }

            // Remove deletes only the first equal entry and ignores a missing one.
            this.spriteInfoList.Remove(spriteInfo);
        }

        public override void DeleteAll()
        {
            if (this.spriteInfoList == null)
            {
                throw new NullReferenceException("sprites");
            }

            this.spriteInfoList.Clear();
        }

        public override object Get(string name)
        {
            if (this.spriteInfoList == null)
            {
                throw new NullReferenceException("sprites");
            }

            ISpriteInfo entity = null;

            foreach (ISpriteInfo entitySprite in this.spriteInfoList)
            {
                // There is no break, so a later entry with the same name overrides an earlier
                // match and the last one wins.
                if (entitySprite.SpriteName.Equals(name))
                {
                    entity = entitySprite;
                }
            }

            if (entity == null)
            {
                Debug.LogWarning("The SpriteInfo is null, so I return a empty one.");
                // Each miss yields a new placeholder that is not stored in the list.
                entity = this.factory.GetSpriteInfo();
            }

            return entity;
        }

        public override object[] GetAll()
        {
            if (this.spriteInfoList == null)
            {
                throw new NullReferenceException("sprites");
            }

            // The entries are copied into an ISpriteInfo[] so that SpriteInfoRepository's cast to
            // ISpriteInfo[] succeeds, and later list changes do not affect the returned array.
            ISpriteInfo[] infoArray = new ISpriteInfo[this.spriteInfoList.Count];

            for (int i = 0; i < this.spriteInfoList.Count; i++)
            {
                infoArray[i] = this.spriteInfoList[i];
            }

            return infoArray;
        }
    }
}
