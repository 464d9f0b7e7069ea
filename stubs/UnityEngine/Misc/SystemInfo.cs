// Engine stand-in: Unity's SystemInfo, describing a plain desktop with a shader model 5 card; tests may
// describe another machine through the internal fields.
namespace UnityEngine
{
    public static class SystemInfo
    {
        internal static int shaderLevel = 50;
        internal static int memorySize = 1024;

        public static int graphicsShaderLevel
        {
            get { return shaderLevel; }
        }

        // In megabytes.
        public static int graphicsMemorySize
        {
            get { return memorySize; }
        }
    }
}
