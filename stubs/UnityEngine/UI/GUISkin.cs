// Engine stand-in: Unity's GUISkin; hands out one style per name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUISkin : ScriptableObject
    {
        private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle style;
            // Unity warns about an unknown name; here it makes a new style.
            if (!styles.TryGetValue(styleName, out style))
            {
                style = new GUIStyle();
                styles.Add(styleName, style);
            }
            return style;
        }
    }
}
