using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace WelbeVel.ItemEditor
{
    /// <summary>
    /// Holds the item catalogue that the item editor writes: one JSON array of items, each with a name, a category and
    /// its properties. Init loads it once from the TextAsset at Resources/ItemDatabase.
    /// </summary>
    public static class ResourceDatabase
    {
        public const string PATH = "ItemDatabase";

        private static JArray _items;

        public static void Init()
        {
            if (_items != null)
                return;

            var file = Resources.Load<TextAsset>(PATH);
            if (file == null)
                throw new NullReferenceException("no item catalogue at Resources/" + PATH);

            _items = JArray.Parse(file.text);
        }

        /// <summary>
        /// Every item of the catalogue; throws when Init has not run.
        /// </summary>
        internal static JArray Items
        {
            get
            {
                if (_items == null)
                    throw new NullReferenceException("the item catalogue is not loaded, did you forget to call ResourceDatabase.Init first");

                return _items;
            }
        }
    }
}
