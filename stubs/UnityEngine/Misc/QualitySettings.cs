// Engine stand-in: Unity's QualitySettings; three levels (the game's menu offers three), it keeps the one set.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static readonly string[] levelNames = { "Low", "Medium", "High" };
        private static int level = levelNames.Length - 1;

        public static string[] names
        {
            get { return (string[])levelNames.Clone(); }
        }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = Mathf.Clamp(index, 0, levelNames.Length - 1);
        }
    }
}
