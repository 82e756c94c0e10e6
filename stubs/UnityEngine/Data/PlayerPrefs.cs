// Stand-in for Unity's PlayerPrefs (UnityEngine): int, float and string values held in memory, written by Save to
// PlayerPrefs.json under Application.persistentDataPath and read from there on first use after that folder changes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _loadedFrom;

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>Writes every value to the file; ints, floats and strings keep their kind.</summary>
        public static void Save()
        {
            var file = new JObject();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                file[pair.Key] = new JObject { ["type"] = pair.Value.GetType().Name, ["value"] = JToken.FromObject(pair.Value) };
            }
            // Only this call writes the file, whereas Unity also writes PlayerPrefs on quit.
            File.WriteAllText(Path.Combine(_loadedFrom, FileName), file.ToString(Formatting.Indented));
        }

        /// <summary>The values of the current persistent data folder, read from its file when the folder has changed.</summary>
        private static Dictionary<string, object> Values
        {
            get
            {
                string folder = Application.persistentDataPath;
                // Unsaved values are dropped when Application.persistentDataPath changes, which
                // Unity's PlayerPrefs never do.
                if (folder != _loadedFrom)
                {
                    _values = new Dictionary<string, object>();
                    _loadedFrom = folder;
                    string path = Path.Combine(folder, FileName);
                    if (File.Exists(path))
                    {
                        foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(path)))
                        {
                            JToken value = pair.Value["value"];
                            switch ((string)pair.Value["type"])
                            {
                                case "Int32":
                                    _values[pair.Key] = value.Value<int>();
                                    break;
                                case "Single":
                                    _values[pair.Key] = value.Value<float>();
                                    break;
                                default:
                                    _values[pair.Key] = value.Value<string>();
                                    break;
                            }
                        }
                    }
                }
                return _values;
            }
        }
    }
}
