// Stand-in for Unity's JsonUtility (UnityEngine): JSON through Newtonsoft.Json under Unity's serializer rules: public
// and [SerializeField] fields (no properties, statics, readonly or [NonSerialized] fields) of serializable types;
// null strings and lists are written empty; references to UnityEngine.Object assets are written and read as their
// Resources path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Settings send every type through UnityFieldsResolver, which picks the fields, reads and
    /// writes them through FieldValue, and hands engine-object fields and list items to
    /// AssetReference.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            // Newtonsoft serializes whatever object is passed here, so an array, list or primitive
            // passed directly becomes JSON, whereas Unity's JsonUtility supports only plain class
            // or struct objects at the top level.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }

        /// <summary>Unity's serializer takes these field types: primitives, enums, strings, engine objects and structs,
        /// [Serializable] classes and structs, and one-level arrays and lists of those.</summary>
        private static bool IsSerializable(Type type, bool element = false)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                return !element && (!type.IsArray || type.GetArrayRank() == 1) && IsSerializable(item, true);
            }
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            return !type.IsAbstract && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly)
                    {
                        break;
                    }
                    // Base class fields come first, as Unity writes them.
                    members.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                var field = (FieldInfo)member;
                property.Readable = true;
                property.Writable = true;
                property.ValueProvider = new FieldValue(field);
                if (typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    property.Converter = AssetReference.Instance;
                }
                else if (typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    Type item = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
                    if (typeof(Object).IsAssignableFrom(item))
                    {
                        property.ItemConverter = AssetReference.Instance;
                    }
                }
                return property;
            }
        }

        /// <summary>Reads and writes the field; a null string is written as "", a null array or list as [].</summary>
        private class FieldValue : IValueProvider
        {
            private readonly FieldInfo _field;

            public FieldValue(FieldInfo field)
            {
                _field = field;
            }

            public object GetValue(object target)
            {
                object value = _field.GetValue(target);
                if (value != null)
                {
                    return value;
                }
                Type type = _field.FieldType;
                if (type == typeof(string))
                {
                    return "";
                }
                if (type.IsArray)
                {
                    return Array.CreateInstance(type.GetElementType(), 0);
                }
                // A null [Serializable] class field is written as null in this stub, whereas
                // Unity's serializer writes a default instance of that class.
                return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null;
            }

            public void SetValue(object target, object value)
            {
                _field.SetValue(target, value);
            }
        }

        /// <summary>An engine object field holds an asset: written as its name (its Resources path), read back through Resources.Load.</summary>
        private class AssetReference : JsonConverter
        {
            public static readonly AssetReference Instance = new AssetReference();

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var asset = value as Object;
                if (asset)
                {
                    // Unity's JsonUtility writes an object reference as its instance ID; this stub
                    // writes the name instead, which reads back only if Resources.Load finds an
                    // asset at that path.
                    writer.WriteValue(asset.name);
                }
                else
                {
                    writer.WriteNull();
                }
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                return token.Type == JTokenType.String ? Resources.Load((string)token, objectType) : null;
            }
        }
    }
}
