/*
 * Adds a bare item: Item.CreateTokenItem puts a JSON object with empty property arrays into the
 * query's array, then an Item record with its name, guid and token is stored under the category,
 * whose list must already exist.
 */
using System.Collections.Generic;

namespace WelbeVel.ItemEditor
{
    public class PlayerDataItemTemplate : IItemDataTemplate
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

            categoryItems[category].Add(item);

            return itemToken;
        }
    }
}
