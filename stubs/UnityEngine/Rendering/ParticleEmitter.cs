// Engine stand-in: Unity's legacy ParticleEmitter; keeps its settings, emits nothing.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        private bool emitting = true;
        private float energyMin = 3f;
        private float energyMax = 3f;

        public bool emit
        {
            get { return emitting; }
            set { emitting = value; }
        }

        public float minEnergy
        {
            get { return energyMin; }
            set { energyMin = value; }
        }

        public float maxEnergy
        {
            get { return energyMax; }
            set { energyMax = value; }
        }

        public void ClearParticles()
        {
        }
    }
}
