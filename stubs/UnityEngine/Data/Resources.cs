// Stand-in for Unity's Resources (UnityEngine): loads from the Resources folder beside the build. Text files
// (.txt, .json, .bytes, .xml ...) load as TextAsset; ScriptableObject assets from a JSON file of their fields (path +
// ".json" or ".asset"; an "m_Script" entry names the class when the asked type is a base class), with references to
// other assets given as their path; any other engine object type (Sprite, AudioClip, Material ...) loads as a blank
// placeholder named by its path. A missing file gives null. An asset loads once per session, so references to it
// are the same object; a session ends when Application.persistentDataPath moves (each test starts one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".yaml", ".html", ".htm" };
        private static readonly string[] AssetExtensions = { ".json", ".asset" };
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();
        private static string _session;

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string session = Application.persistentDataPath;
            if (session != _session)
            {
                Loaded.Clear();
                _session = session;
            }
            bool scriptable = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance);
            string key = (scriptable ? "asset" : systemTypeInstance.FullName) + ":" + path;
            Object asset;
            if (!Loaded.TryGetValue(key, out asset) || !asset)
            {
                asset = LoadNew(path, systemTypeInstance);
                Loaded[key] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object LoadNew(string path, Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Find(path, AssetExtensions);
                return file == null ? null : LoadScriptableObject(path, file, type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = Find(path, TextExtensions);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = path };
            }
            if (type.IsAbstract)
            {
                return null;
            }
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = path;
            return placeholder;
        }

        private static string Find(string path, string[] extensions)
        {
            return extensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
        }

        private static Object LoadScriptableObject(string path, string file, Type type)
        {
            JObject fields = JObject.Parse(File.ReadAllText(file));
            string script = (string)fields["m_Script"];
            if (script != null)
            {
                fields.Remove("m_Script");
                type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                    .FirstOrDefault(t => (t.FullName == script || t.Name == script) && type.IsAssignableFrom(t));
            }
            return ScriptableObject.Create(type, so =>
            {
                so.name = path;
                JsonUtility.FromJsonOverwrite(fields.ToString(), so);
            });
        }
    }
}
