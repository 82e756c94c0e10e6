/*
 * Creates a mission item: Item.CreateTokenItem appends a new JSON object to the query's array.
 * Then five string fields, two booleans, one number and two texture slots are added to it before
 * an Item record joins the category's list.
 */
using System.Collections.Generic;

namespace WelbeVel.ItemEditor
{
    public class MissionItemTemplate : IItemDataTemplate
    {
        public Newtonsoft.Json.Linq.JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items)
        {
            return AddItem(category, categoryItems, items);
        }

        private Newtonsoft.Json.Linq.JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items)
        {
            var itemToken = Item.CreateTokenItem(category, items);
            Item item = new Item();
            item.name = itemToken["name"].ToString();
            item.guid = itemToken["guid"].ToString();
            item.token = itemToken;

            // Every field entry here gets an empty value and location 0. They are appended in this
            // order, which is the order they take in each array.
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "MissionName", true);
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "MissionDescription", true);
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "Objective1", true);
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "Objective2", true);
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "Objective3", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsBonus", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsUnlocked", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as Newtonsoft.Json.Linq.JArray, "StarsUnlocked", true);

            // Asset slots have no value or location, only a name and empty uguid, path,
            // absolutePath and assetName.
            Item.AddAssetProperty(itemToken["properties"]["textures"] as Newtonsoft.Json.Linq.JArray, "MissionIcon");
            Item.AddAssetProperty(itemToken["properties"]["textures"] as Newtonsoft.Json.Linq.JArray, "VehicleIcon");

            // Needs an existing list for the category, otherwise KeyNotFoundException.
            categoryItems[category].Add(item);
            return itemToken;
        }
    }
}
