// Engine stand-in: Unity's immediate-mode GUI; draws nothing and nobody clicks its buttons.
namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin defaultSkin;

        public static Color color { get; set; } = Color.white;

        public static GUISkin skin
        {
            get
            {
                if (defaultSkin == null)
                {
                    defaultSkin = ScriptableObject.CreateInstance<GUISkin>();
                }
                return defaultSkin;
            }
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}
