using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.ItemEditor
{
    /// <summary>
    /// Queries over the catalogue held by ResourceDatabase, in catalogue order.
    /// </summary>
    public static class DataRetriever
    {
        /// <summary>
        /// The items whose category is category; a null filter keeps them all.
        /// </summary>
        public static IEnumerable<JToken> GetCategory(string category, Func<JToken, bool> filter)
        {
            var items = ResourceDatabase.Items.Where(item => (string)item["category"] == category);
            return filter == null ? items.ToList() : items.Where(filter).ToList();
        }

        /// <summary>
        /// The first item with this name, or null.
        /// </summary>
        public static JToken GetItemByName(string name)
        {
            return ResourceDatabase.Items.FirstOrDefault(item => (string)item["name"] == name);
        }
    }
}
