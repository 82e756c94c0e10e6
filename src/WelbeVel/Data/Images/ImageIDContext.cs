/*
 * Maps string keys to ISpriteLocation values in a dictionary. Keyed Add and both Delete overloads
 * run the base Context null checks first, and the first value stored under a key is kept. Get
 * falls back to a placeholder from the factory, with a logged warning, when a key is missing or
 * maps to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class ImageIDContext : Context
    {
        private readonly Dictionary<string, ISpriteLocation> ids;
        private readonly IImageIDFactory factory;

        public ImageIDContext(IImageIDFactory factory)
        {
            this.ids = new Dictionary<string, ISpriteLocation>();
            this.factory = factory;
        }

        public ImageIDContext(IImageIDFactory factory, Dictionary<string, ISpriteLocation> ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }

            this.ids = ids;
            this.factory = factory;
        }

        public override void Add(string key, object objectToAdd)
        {
            base.Add(key, objectToAdd);

            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            // A repeated key is ignored without error, so adding "a" twice keeps the first
            // location.
            if (!ids.ContainsKey(key))
            {
                // An object that is not an ISpriteLocation is stored as null, and Get then treats
                // that key like a missing one.
                this.ids.Add(key, objectToAdd as ISpriteLocation);
            }
        }

        public override void Delete(object objectToDelete)
        {
            base.Delete(objectToDelete);

            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            // The keys are copied first because removing from a dictionary while enumerating its
            // Keys throws InvalidOperationException.
            foreach (string key in new List<string>(this.ids.Keys))
            {
                // This is a reference comparison, so every key mapped to this exact object is
                // removed, such as both "a" and "b" if they share it.
                if (this.ids[key] == objectToDelete)
                {
                    this.ids.Remove(key);
                }
            }
        }

        public override void Delete(string key)
        {
            base.Delete(key);

            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            if (ids.ContainsKey(key))
            {
                ids.Remove(key);
            }
        }

        public override void DeleteAll()
        {
            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            this.ids.Clear();
        }

        public override object Get(string name)
        {
            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            ISpriteLocation location = null;
            // TryGetValue throws ArgumentNullException for a null name, and a missing key leaves
            // location null.
            this.ids.TryGetValue(name, out location);

            if (location == null)
            {
                Debug.LogWarning("The SpriteLocation is null, so I return a empty one.");
                location = this.factory.GetSpriteLocation();
            }

            return location;
        }

        public override object[] GetAll()
        {
            if (this.ids == null)
            {
                throw new NullReferenceException("ids");
            }

            // Values come out in the dictionary's enumeration order, which is not specified. The
            // result is an ISpriteLocation[], which matches the repository's cast.
            List<ISpriteLocation> locations = new List<ISpriteLocation>();

            foreach (KeyValuePair<string, ISpriteLocation> keyValue in this.ids)
            {
                locations.Add(keyValue.Value);
            }

            return locations.ToArray();
        }
    }
}
