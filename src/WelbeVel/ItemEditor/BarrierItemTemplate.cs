/*
 * Creates a barrier item: Item.CreateTokenItem appends a new JSON object to the query's array,
 * then the numbers ID and Stars and the boolean IsEndBarrier are added to it, each with an empty
 * value and location 0.
 */
using System.Collections.Generic;

namespace WelbeVel.ItemEditor
{
    public class BarrierItemTemplate : IItemDataTemplate
    {
        public Newtonsoft.Json.Linq.JToken Apply(string category, Dictionary<string,List<Item>> categoryItems, Query items)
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

            Item.AddFieldProperty(itemToken["properties"]["numbers"] as Newtonsoft.Json.Linq.JArray, "ID", true);
            Item.AddFieldProperty(itemToken["properties"]["numbers"] as Newtonsoft.Json.Linq.JArray, "Stars", true);
            Item.AddFieldProperty(itemToken["properties"]["booleans"] as Newtonsoft.Json.Linq.JArray, "IsEndBarrier", true);
           
            // Throws KeyNotFoundException if the category has no list in the dictionary, and by
            // then the JSON object is already in the array.
            categoryItems[category].Add(item);
            return itemToken;
        }
    }
}
