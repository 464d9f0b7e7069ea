// Engine stand-in: Unity's Random number source (UnityEngine.Random).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        // Between 0 and 1, both inclusive.
        public static float value
        {
            get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f;
                float radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // The upper end is exclusive; equal ends give that value, and swapped ends give (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                return (int)generator.NextInt64(minInclusive, maxExclusive);
            }
            return (int)generator.NextInt64(maxExclusive + 1L, minInclusive + 1L);
        }
    }
}
