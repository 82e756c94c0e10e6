/*
 * Base for catalogue readers. The constructor fetches a named category's items from DataRetriever,
 * and each subclass calls PollCategoryList from its own constructor, so GetItemFromCategory runs
 * once per item. Items are expected to hold a properties object grouped by type name, each group
 * being a list of entries with a name plus a value or path. GetAsString and GetAsJtoken pick one
 * such entry by name.
 */
using System.Collections.Generic;
using WelbeVel.ItemEditor;
using Newtonsoft.Json.Linq;
using System.Linq;

public abstract class Repository
{
    public const string Properties = "properties";
    public const string Name = "name";
    public const string Value = "value";
    public const string Path = "path";

    public const string Type_Numbers = "numbers";
    public const string Type_Strings = "strings";
    public const string Type_Textures = "textures";
    public const string Type_Booleans = "booleans";
    public const string Type_StringsCollection = "stringsCollection";

    
    protected IEnumerable<JToken> _category;
    protected Dictionary<string, JToken> _categoryTokens;

    /// <summary>
    /// Only stores the category and does not poll, since subclass fields are still unset while the
    /// base constructor runs.
    /// </summary>
    public Repository(string categoryName)
    {
        _category = GetCategory(categoryName);
    }

    protected JToken GetTokenByName(string name)
    {
        // Throws when the dictionary is null or empty, then again when the name is absent.
        if (_categoryTokens == null || _categoryTokens.Count <= 0)
            throw new System.NullReferenceException("_categoryTokens");

        if(!_categoryTokens.ContainsKey(name))
            throw new System.Exception("can't find a token with name : " + name);

        return _categoryTokens[name];
    }

    protected IEnumerable<JToken> GetCategory(string categoryName)
    {
        return DataRetriever.GetCategory(categoryName, null);
    }
    
    protected string GetAsString(JToken item, string type, string name, string value)
    {
        // SingleOrDefault returns null when no entry has the name and throws when several do. A
        // missing entry yields an empty string, which callers' TryParse treats as a failed parse.
        // A missing properties object or type group makes this line throw.
        var query = item[Properties][type].SingleOrDefault(x => x[Repository.Name].ToString() == name);
        return query != null ? query[value].ToString() : string.Empty;
    }

    protected JToken GetAsJtoken(JToken item, string type, string name, string value)
    {
        var query = item[Properties][type].SingleOrDefault(x => x[Repository.Name].ToString() == name);
        // Returns the raw token without conversion, or null when no entry matches.
        return query != null ? query[value] : null;
    }

    protected JToken GetItemByName(string name)
    {
        return DataRetriever.GetItemByName(name);
    }

    protected virtual void PollCategoryList()
    {
        foreach (var item in _category)
        {
            GetItemFromCategory(item);
        }
    }

    protected virtual void GetItemFromCategory(JToken token)
    {
    }
}
