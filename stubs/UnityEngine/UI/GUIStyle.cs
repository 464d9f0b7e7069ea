// Engine stand-in: Unity's GUIStyle; keeps its alignment.
namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        // Unity looks the name up in the current skin.
        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.GetStyle(str);
        }
    }

    public enum TextAnchor
    {
        UpperCenter = 1
    }
}
