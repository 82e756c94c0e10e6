/*
 * Creates a skin item with one string field, four boolean fields and an Icon texture slot, all
 * added to the JSON object that Item.CreateTokenItem has already placed in the query's array.
 */
using System.Collections.Generic;

namespace WelbeVel.ItemEditor
{
    public class SkinItemTemplate : IItemDataTemplate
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

            // Each field starts with an empty string value and location 0, the booleans included.
            Item.AddFieldProperty(itemToken["properties"]["strings"] as Newtonsoft.Json.Linq.JArray, "SkinName", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsBuyable", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsUsed", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsOwned", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsCompletePack", true);

            Item.AddAssetProperty(itemToken["properties"]["textures"] as Newtonsoft.Json.Linq.JArray, "Icon");

            // The Item record shares the token, so later edits through item.token change the array
            // entry as well.
            categoryItems[category].Add(item);
            return itemToken;
        }
    }
}
