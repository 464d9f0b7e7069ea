// Engine stand-in: Unity's Light; keeps its values, lights nothing.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        private float lightIntensity = 1f;
        private Color lightColor = Color.white;
        private int mask = -1;

        public float intensity
        {
            get { return lightIntensity; }
            set { lightIntensity = value; }
        }

        public Color color
        {
            get { return lightColor; }
            set { lightColor = value; }
        }

        public int cullingMask
        {
            get { return mask; }
            set { mask = value; }
        }
    }
}
