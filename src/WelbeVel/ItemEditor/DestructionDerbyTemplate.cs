/*
 * Creates an item with empty slots for materials, meshes, numbers, strings and types.
 * Item.CreateTokenItem first appends a fresh JSON object to the query's array. Every later step
 * edits that same object, so the slots also appear in the array entry. An Item record holding the
 * name, guid and token then joins the category's list, and the token is returned to the caller.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace WelbeVel.ItemEditor
{
    public class DestructionDerbyTemplate : IItemDataTemplate
    {
        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items)
        {
            return AddItem(category, categoryItems, items);
        }

        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items)
        {
            var itemToken = Item.CreateTokenItem(category, items);
            Item item = new Item();
            // The name is read after CreateTokenItem has set it, so it is "New KDD Item" and not
            // the skeleton's default.
            item.name = itemToken["name"].ToString();
            item.guid = itemToken["guid"].ToString();
            item.token = itemToken;

            Item.AddAssetProperty(itemToken["properties"]["materials"] as JArray, "Main");
            Item.AddAssetProperty(itemToken["properties"]["materials"] as JArray, "Addon");
            Item.AddAssetProperty(itemToken["properties"]["materials"] as JArray, "Extra");

            // Each mesh collection gets one empty asset entry in its items array, so Main and
            // Addon both start with a single slot.
            var mainMeshCollection = Item.AddCollection(itemToken["properties"]["meshesCollection"] as JArray, "Main");
            Item.AddToCollection(mainMeshCollection["items"] as JArray);

            var addonMeshCollection = Item.AddCollection(itemToken["properties"]["meshesCollection"] as JArray, "Addon");
            Item.AddToCollection(addonMeshCollection["items"] as JArray);
            
            // Number and string fields carry location 0. The types fields below pass false, so
            // they have only name and value.
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "Health", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "Damage", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "Defense", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "Speed", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "Price", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "ReturnScrapValue", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "ReinforceCost", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as JArray, "SortIndex", true);

            Item.AddFieldProperty(itemToken["properties"]["strings"] as JArray, "Title", true);
            Item.AddFieldProperty(itemToken["properties"]["strings"] as JArray, "Description", true);

            Item.AddFieldProperty(itemToken["properties"]["types"] as JArray, "Class", false);
            Item.AddFieldProperty(itemToken["properties"]["types"] as JArray, "Tier", false);
            Item.AddFieldProperty(itemToken["properties"]["types"] as JArray, "Rarity", false);
            Item.AddFieldProperty(itemToken["properties"]["types"] as JArray, "Sponsor", false);
            Item.AddFieldProperty(itemToken["properties"]["types"] as JArray, "UniqueSet", false);

            // The category must already be a key in the dictionary, or a KeyNotFoundException is
            // thrown after the JSON object has been added.
            categoryItems[category].Add(item);
            return itemToken;
        }
    }
}
