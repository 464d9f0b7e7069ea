// Engine stand-in: Unity's LensFlare; keeps its brightness, draws nothing.
namespace UnityEngine
{
    public sealed class LensFlare : Behaviour
    {
        private float flareBrightness = 1f;

        public float brightness
        {
            get { return flareBrightness; }
            set { flareBrightness = value; }
        }
    }
}
