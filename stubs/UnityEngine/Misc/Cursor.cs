// Engine stand-in: Unity's Cursor; keeps the visible flag and the texture set, shows nothing.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        /// <summary>The texture last set, kept as the engine keeps it.</summary>
        internal static Texture2D texture;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
        }
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 2
    }
}
