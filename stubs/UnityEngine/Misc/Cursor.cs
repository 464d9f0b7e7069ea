// Engine stand-in: Unity's Cursor; keeps the visible flag, SetCursor shows nothing.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 2
    }
}
