// Engine stand-in: Unity's Screen; a 1280x720 window whose size changes at once through SetResolution.
namespace UnityEngine
{
    public static class Screen
    {
        private static int screenWidth = 1280;
        private static int screenHeight = 720;
        private const int RefreshRate = 60;

        public static int width
        {
            get { return screenWidth; }
        }

        public static int height
        {
            get { return screenHeight; }
        }

        public static bool fullScreen { get; set; }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = screenWidth, height = screenHeight, refreshRate = RefreshRate }; }
        }

        // The one display mode there is: the current one.
        public static Resolution[] resolutions
        {
            get { return new Resolution[] { currentResolution }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
            fullScreen = fullscreen;
        }
    }
}
