// Engine stand-in: Unity's Resources, read from the Resources folder copied next to the build.
// A TextAsset comes from any file of that path; a ScriptableObject type from <path>.json holding its
// public fields; a GameObject from a prefab file naming its components (and their references to each
// other); any other asset type is a blank placeholder where a file of that name exists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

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
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            string file = FindFile(path, typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) ? ".json" : null);
            if (file == null)
            {
                return null;
            }
            asset = Create(file, systemTypeInstance);
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(file);
                loaded[key] = asset;
            }
            return asset;
        }

        internal static Object Create(string file, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllBytes(file));
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
                options.Converters.Add(new JsonStringEnumConverter());
                return (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, options);
            }
            if (type == typeof(GameObject))
            {
                CreatingAsset = true;
                try
                {
                    return Prefab(file);
                }
                finally
                {
                    CreatingAsset = false;
                }
            }
            if (type.IsAbstract)
            {
                return null;
            }
            return (Object)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// A prefab file is a blank object, or a text file naming its components one a line; after a
        /// component's name, `field=Type` sets a reference field to the prefab's component of that type.
        /// </summary>
        private static GameObject Prefab(string file)
        {
            GameObject prefab = new GameObject(Path.GetFileNameWithoutExtension(file));
            List<string[]> references = new List<string[]>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                string typeName = words[0];
                Type componentType = FindType(typeName);
                if (componentType == null)
                {
                    Debug.LogError("Prefab " + file + " names an unknown component " + typeName);
                    continue;
                }
                if (prefab.GetComponent(componentType) == null)
                {
                    prefab.AddComponent(componentType);
                }
                references.Add(words);
            }
            foreach (string[] words in references)
            {
                Component owner = prefab.GetComponent(FindType(words[0]));
                for (int i = 1; i < words.Length; i++)
                {
                    string[] pair = words[i].Split('=');
                    owner.GetType().GetField(pair[0]).SetValue(owner, prefab.GetComponent(FindType(pair[1])));
                }
            }
            return prefab;
        }

        private static Type FindType(string name)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                {
                    return t;
                }
            }
            return null;
        }

        private static bool CreatingAsset
        {
            set { EngineLoop.CreatingAsset = value; }
        }

        /// <summary>The file under Resources whose path without extension matches, letter case aside.</summary>
        private static string FindFile(string path, string extension)
        {
            string dir = Root;
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                string match = null;
                if (i < parts.Length - 1)
                {
                    foreach (string d in Directory.GetDirectories(dir))
                    {
                        if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                        {
                            match = d;
                        }
                    }
                }
                else
                {
                    foreach (string f in Directory.GetFiles(dir))
                    {
                        bool sameName = string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase);
                        if (sameName && (extension == null || string.Equals(Path.GetExtension(f), extension, StringComparison.OrdinalIgnoreCase)))
                        {
                            match = f;
                        }
                    }
                }
                if (match == null)
                {
                    return null;
                }
                dir = match;
            }
            return dir;
        }

        /// <summary>Every live object of the type, inactive ones and loaded assets included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.ComponentList)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            // Only assets cached by Load are added, so a ScriptableObject made with CreateInstance
            // is left out here, unlike Unity, which returns every loaded object of the type.
            foreach (Object asset in loaded.Values)
            {
                if (asset && type.IsInstanceOfType(asset))
                {
                    found.Add(asset);
                }
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        /// <summary>
        /// This stub only drops the cache entry, so the next Load builds a new object while the old
        /// one stays usable; Unity instead frees the asset's loaded data.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    loaded.Remove(pair.Key);
                }
            }
        }

        /// <summary>
        /// This stub frees nothing, unlike Unity, which unloads assets that nothing references any
        /// more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(null);
        }

        internal static void Reset()
        {
            loaded.Clear();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
