/*
 * Holds the JSON model of editor items and a small filter helper over Json.NET tokens.
 * Item.CreateTokenItem builds a new item from a fixed skeleton, gives it a new GUID, adds empty
 * property arrays and appends it to the JArray wrapped by a Query. The static Add helpers then
 * append entries into those arrays. Query keeps a lazy filtered sequence between calls, so Where
 * calls chain until Result or Reset clears it.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.ItemEditor
{
    public class GameItem
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Category { get; set; }
        public string Set { get; set; }
        public AssetData Icon { get; set; }
        public PropertiesData Properties { get; set; }
    }

    /// <summary>
    /// Groups item fields by kind; each Collection array holds named lists of fields or assets
    /// rather than single entries.
    /// </summary>
    public class PropertiesData
    {
        public TypeData[] Types { get; set; }
        public FieldData<string>[] Strings { get; set; }
        public FieldData<float>[] Numbers { get; set; }
        public AssetData[] Textures { get; set; }
        public AssetData[] Meshes { get; set; }
        public AssetData[] Audio { get; set; }

        public FieldCollection<string>[] StringsCollection { get; set; }
        public FieldCollection<float>[] NumbersCollection { get; set; }

        public AssetCollection[] TexturesCollection { get; set; }
        public AssetCollection[] MeshesCollection { get; set; }
        public AssetCollection[] AudioCollection { get; set; }
    }

    public class FieldData<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }
        public DataLocation Location { get; set; }
    }

    public class TypeData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class AssetData
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class FieldCollection <T>
    {
        public string Name { get; set; }
        public FieldData<T>[] Items { get; set; }
    }

    public class AssetCollection
    {
        public string Name { get; set; }
        public AssetData[] Items { get; set; }
    }

    /// <summary>
    /// Links an item's name and guid with the JToken holding its data. Each static helper below
    /// appends one new JObject to the array passed in and returns it, so the caller can keep
    /// filling it.
    /// </summary>
    public class Item
    {
        public string guid;
        public string name;
        public Newtonsoft.Json.Linq.JToken token;

        /// <summary>
        /// An asset slot has a name and empty uguid, path, absolutePath and assetName, but no value
        /// or location.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject AddAssetProperty(Newtonsoft.Json.Linq.JArray token, string name)
        {
            var field = new Newtonsoft.Json.Linq.JObject();
            field["name"] = name;
            field["uguid"] = string.Empty;
            field["path"] = string.Empty;
            field["absolutePath"] = string.Empty;
            field["assetName"] = string.Empty;
            token.Add(field);
            return field;
        }

        /// <summary>
        /// The value starts as an empty string. Passing addLocation false leaves out location, as
        /// the types arrays do. A null array throws NullReferenceException on Add.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject AddFieldProperty(Newtonsoft.Json.Linq.JArray token, string name, bool addLocation = true)
        {
            var field = new Newtonsoft.Json.Linq.JObject();
            field["name"] = name;
            field["value"] = string.Empty;
            if (addLocation) field["location"] = 0;
            token.Add(field);
            return field;
        }

        /// <summary>
        /// Adds all fourteen empty arrays only when properties is missing. An existing properties
        /// object is left as it is, even if some arrays are absent. Json.NET accepts the
        /// single-quoted string.
        /// </summary>
        public static void ValidatePropertyObjects(Newtonsoft.Json.Linq.JObject token)
        {
            if (token["properties"] == null)
                token.Add("properties", Newtonsoft.Json.Linq.JObject.Parse("{'types':[],'strings':[],'numbers':[], 'booleans':[], 'textures':[], 'materials':[], 'meshes':[], 'audio':[],'stringsCollection':[],'numbersCollection':[], 'materialsCollection':[], 'texturesCollection':[], 'meshesCollection':[], 'audioCollection':[]}"));
        }

        /// <summary>
        /// The returned object's items array is where AddToCollection puts entries, as the mesh
        /// collections in the templates do.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject AddCollection(Newtonsoft.Json.Linq.JArray collectionToken, string name)
        {
            var item = new Newtonsoft.Json.Linq.JObject();
            item["name"] = name;
            item["items"] = new Newtonsoft.Json.Linq.JArray();
            collectionToken.Add(item);
            return item;
        }

        public static Newtonsoft.Json.Linq.JObject AddToCollection(Newtonsoft.Json.Linq.JArray list)
        {
            var obj = new Newtonsoft.Json.Linq.JObject();
            obj["uguid"] = string.Empty;
            obj["path"] = string.Empty;
            obj["absolutePath"] = string.Empty;
            obj["assetName"] = string.Empty;
            list.Add(obj);
            return obj;
        }

        public static Newtonsoft.Json.Linq.JObject AddFieldToCollection(Newtonsoft.Json.Linq.JArray list)
        {
            var obj = new Newtonsoft.Json.Linq.JObject();
            obj["value"] = string.Empty;
            obj["location"] = 0;
            list.Add(obj);
            return obj;
        }

        public static Newtonsoft.Json.Linq.JObject AddFieldNoLocationToCollection(Newtonsoft.Json.Linq.JArray list)
        {
            var obj = new Newtonsoft.Json.Linq.JObject();
            obj["value"] = string.Empty;
            list.Add(obj);
            return obj;
        }

        /// <summary>
        /// The skeleton's guid -1 is replaced by a new GUID string, then name and category are set
        /// and properties added before the token is appended. addTo.Token must be a JArray,
        /// otherwise items is null and Add throws.
        /// </summary>
        public static Newtonsoft.Json.Linq.JToken CreateTokenItem(string Category, Query addTo)
        {
            var setupToken = Newtonsoft.Json.Linq.JToken.Parse(CreateToken());
            setupToken["guid"] = System.Guid.NewGuid().ToString();
            setupToken["name"] = "New KDD Item";
            setupToken["category"] = Category;
            ValidatePropertyObjects(setupToken as Newtonsoft.Json.Linq.JObject);
            var items = addTo.Token as Newtonsoft.Json.Linq.JArray;
            // The freshly parsed token has no parent, so JArray.Add inserts this same instance
            // rather than a copy. The templates' later edits to the returned token therefore land
            // in the array.
            items.Add(setupToken);
            return setupToken;
        }

        /// <summary>
        /// The skeleton has no properties key, so ValidatePropertyObjects always adds the arrays
        /// for new items.
        /// </summary>
        public static string CreateToken()
        {
            return  
          @"{
            'guid': -1,
            'category': '',
            'set': 'None',
            'icon': { 
                'path':'none',
                'absolutePath' :'none',
                'uguid' : 'none'
            },
            'name': 'New Item'
          }";
        }
    }

    /// <summary>
    /// Wraps a token, normally an array of items, and keeps the current filtered sequence in
    /// result. Null means no filter yet, so the next Where starts from the token's children.
    /// </summary>
    public class Query
    {
        Newtonsoft.Json.Linq.JToken token;
        IEnumerable<Newtonsoft.Json.Linq.JToken> result;

        public Query(Newtonsoft.Json.Linq.JToken token)
        {
            this.token = token;
            this.result = null;
        }

        public Newtonsoft.Json.Linq.JToken Token { get { return token; } }

        public Query Where(string property, Condition equation, float value, string inObject = "", float eps = 1)
        {
            // Chains on the previous filter when there is one. The filter is deferred, so nothing
            // is compared until the result is enumerated.
            IEnumerable<Newtonsoft.Json.Linq.JToken> source = result == null ? token as IEnumerable<Newtonsoft.Json.Linq.JToken> : result;
            bool hasPath = inObject != string.Empty;

            result = source.Where(jtoken =>
            {
                var target = hasPath == true ? jtoken[inObject] : jtoken;
                switch (equation)
                {
                    case Condition.Equal:
                        return target.Value<float>(property) == value;
                    case Condition.LessThan:
                        return target.Value<float>(property) < value;
                    case Condition.LessOrEqual:
                        return target.Value<float>(property) <= value;
                    case Condition.GreaterThan:
                        return target.Value<float>(property) > value;
                    case Condition.GreaterOrEqual:
                        return target.Value<float>(property) >= value;
                    case Condition.NotEqual:
                        return target.Value<float>(property) != value;
                    // Proximity keeps values closer than eps. With value 5 and eps 1, a property
                    // of 5.6 passes (0.6) and 6.2 fails (1.2). Any other Condition compares the
                    // value read as int.
                    case Condition.Proximity:
                        return UnityEngine.Mathf.Abs(value - target.Value<float>(property)) < eps;
                    default:
                        return target.Value<int>(property) == value;
                }
            });

            return this;
        }

        public void Reset()
        {
            result = null;
        }

        /// <summary>
        /// String equality filter. A non-null customCollection replaces both the token and the
        /// previous result as source.
        /// </summary>
        public Query Where(string property, string isValue, IEnumerable<Newtonsoft.Json.Linq.JToken> customCollection = null, string inObject = "", string inSecondObject = "")
        {
            bool hasPath = inObject != string.Empty;
            IEnumerable<Newtonsoft.Json.Linq.JToken> source = result == null && customCollection == null ? token as IEnumerable<Newtonsoft.Json.Linq.JToken> : customCollection == null ? result : customCollection;

            result = from jtoken in source
                    where hasPath == true ? jtoken[inObject].Value<string>(property) == isValue : jtoken.Value<string>(property) == isValue
                    select jtoken;

            return this;
        }

        /// <summary>
        /// Within jtoken, jtoken[inObject] or jtoken[inObject][inSecondObject], finds the single
        /// entry whose propertyName key equals property and compares its value text. For example,
        /// property "Title", propertyName "name", inObject "properties" and inSecondObject
        /// "strings" keep items whose strings entry named Title has that value. SingleOrDefault
        /// throws if two entries match.
        /// </summary>
        public Query Where(string property, string propertyName, string value,  string inObject = "", string inSecondObject = "", IEnumerable<Newtonsoft.Json.Linq.JToken> customCollection = null)
        {
            bool hasPath = inObject != string.Empty;
            bool hasSecondPath = inSecondObject != string.Empty;

            IEnumerable<Newtonsoft.Json.Linq.JToken> source = result == null && customCollection == null ? token as IEnumerable<Newtonsoft.Json.Linq.JToken>: customCollection == null ? result : customCollection;

            result = from jtoken in source where
                hasPath == true ? hasSecondPath == true ? jtoken[inObject][inSecondObject].SingleOrDefault(x=> x[propertyName].ToString() == property)["value"].ToString() == value : jtoken[inObject].SingleOrDefault(x => x[propertyName].ToString() == property)["value"].ToString() == value : jtoken.SingleOrDefault( x=> x[propertyName].ToString() == property)["value"].ToString() == value
                    select jtoken;

            return this;
        }

        /// <summary>
        /// Keeps tokens whose property is not null, then stores their children through Values().
        /// The result therefore holds the children of the matches, not the matches themselves.
        /// </summary>
        public Query WhereExists(string property, string inObject = "")
        {
            bool hasPath = inObject != string.Empty;

            IEnumerable<Newtonsoft.Json.Linq.JToken> source = result == null ? token as IEnumerable<Newtonsoft.Json.Linq.JToken> : result;

            var r = from jtoken in source
                    where hasPath == true ? jtoken[inObject][property] != null : jtoken[property] != null
                    select jtoken;

            result = r.Values();

            return this;
        }

        /// <summary>
        /// With a filter, returns the first filtered token that has the property, not the
        /// property's value, and the filter stays in place.
        /// </summary>
        public Newtonsoft.Json.Linq.JToken GetObjectValue(string property)
        {
            if (result == null)
                return token[property];
            else
                return result.FirstOrDefault(jToken => jToken[property] != null);
        }

        public Newtonsoft.Json.Linq.JToken GetObjectInArray(int index)
        {
            if (result == null)
                return token[index];
            else
                return result.FirstOrDefault(jToken => jToken[index] != null);
        }

        /// <summary>
        /// Returns the filtered sequence and clears it, so the next chain starts from the whole
        /// token. With no filter, the token's children are returned.
        /// </summary>
        public IEnumerable<Newtonsoft.Json.Linq.JToken> Result()
        {
            if (result != null)
            {
                var r = result;
                Reset();
                return r;
            }
            return token as IEnumerable<Newtonsoft.Json.Linq.JToken>;
        }

        /// <summary>
        /// Returns default(T) when the token or its property is missing, for example 0 for float or
        /// null for string.
        /// </summary>
        public static T GetItemValue<T>(Newtonsoft.Json.Linq.JToken token, string property)
        {
            if (token == null)
                return default(T);

            if (token[property] == null)
                return default(T);

            return token.Value<T>(property);
        }
    }
}
