// Engine stand-in: Unity's Shader; a named handle, and the table of property ids.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
        private static readonly List<string> propertyNames = new List<string>();

        private Shader()
        {
        }

        /// <summary>The shader of that name; every name is found, and one name gives one shader.</summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!propertyIds.TryGetValue(name, out id))
            {
                id = propertyNames.Count;
                propertyNames.Add(name);
                propertyIds[name] = id;
            }
            return id;
        }

        internal static string PropertyName(int nameID)
        {
            return nameID >= 0 && nameID < propertyNames.Count ? propertyNames[nameID] : "";
        }
    }
}
