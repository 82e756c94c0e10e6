/*
 * Builds a JSON token from a category, its items grouped by name and a query.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor
{
    public interface IItemDataTemplate
    {
        JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items);
    }
}
