/*
 * Keeps IAtlasInfo entries in a list and looks them up by AtlasName. Add and Delete first run the
 * base Context null checks, then require the object to be an IAtlasInfo and refuse other types
 * with NullReferenceException. A lookup that finds nothing logs a warning and returns a
 * placeholder from the factory instead of null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class AtlasInfoContext : Context
    {
        private readonly List<IAtlasInfo> atlasList;
        private readonly IAtlasInfoFactory factory;

        public AtlasInfoContext(IAtlasInfoFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this.atlasList = new List<IAtlasInfo>();
            this.factory = factory;
        }

        /// <summary>
        /// The given list is held by reference, not copied, so later changes by the caller show up
        /// here, and Add or Delete here change the caller's list.
        /// </summary>
        public AtlasInfoContext(IAtlasInfoFactory factory, List<IAtlasInfo> atlasses)
        {
            if (atlasses == null)
            {
                throw new ArgumentNullException("atlasses");
            }

            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this.atlasList = atlasses;
            this.factory = factory;
        }

        public override void Add(object objectToAdd)
        {
            base.Add(objectToAdd);

            if (this.atlasList == null)
            {
                throw new NullReferenceException("atlasses");
            }

            IAtlasInfo atlasInfo = objectToAdd as IAtlasInfo;

            if (atlasInfo == null)
            {
                throw new NullReferenceException("spritepackeratlas");
            }

            this.atlasList.Add(atlasInfo);
        }

        public override void Delete(object objectToDelete)
        {
            base.Delete(objectToDelete);

            if (this.atlasList == null)
            {
                throw new NullReferenceException("atlasses");
            }

            IAtlasInfo atlasInfo = objectToDelete as IAtlasInfo;

            if (atlasInfo == null)
            {
                throw new NullReferenceException("spritepackeratlas");
            }

            // List.Remove drops only the first entry equal to the argument and does nothing if
            // none matches.
            this.atlasList.Remove(atlasInfo);
        }

        public override void DeleteAll()
        {
            if (this.atlasList == null)
            {
                throw new NullReferenceException("atlasses");
            }

            this.atlasList.Clear();
        }

        public override object Get(string name)
        {
            if (this.atlasList == null)
            {
                throw new NullReferenceException("atlasses");
            }

            IAtlasInfo entity = null;

            // The loop does not stop at a match, so when several atlases share a name the last one
            // in the list is returned.
            foreach (IAtlasInfo entityAtlas in this.atlasList)
            {
                if (entityAtlas.AtlasName.Equals(name))
                {
                    entity = entityAtlas;
                }
            }

            if (entity == null)
            {
                Debug.LogWarning("The AtlasInfo is null, so I return a empty one.");
                // A new placeholder is created for each miss, and it is not added to the list.
                entity = this.factory.GetAtlasInfo();
            }

            return entity;
        }

        public override object[] GetAll()
        {
            if (this.atlasList == null)
            {
                throw new NullReferenceException("atlasses");
            }

            // ToArray creates an IAtlasInfo[] returned as object[], which lets the repository's
            // cast back to IAtlasInfo[] succeed.
            return this.atlasList.ToArray();
        }
    }
}
