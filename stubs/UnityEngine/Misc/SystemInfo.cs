// Engine stand-in: Unity's SystemInfo, describing a plain desktop with a shader model 5 card.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int graphicsShaderLevel
        {
            get { return 50; }
        }

        // In megabytes.
        public static int graphicsMemorySize
        {
            get { return 1024; }
        }
    }
}
