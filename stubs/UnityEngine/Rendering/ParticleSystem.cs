// Engine stand-in: Unity's ParticleSystem; keeps its settings, simulates no particles, so it holds none.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool emissionEnabled = true;

        /// <summary>The emission settings; a handle that reads and writes this system.</summary>
        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool enableEmission
        {
            get { return emissionEnabled; }
            set { emissionEnabled = value; }
        }

        public void Play()
        {
        }

        public void Clear()
        {
        }

        public void Simulate(float t)
        {
        }

        /// <summary>
        /// Unity adds count particles at once; here none are made, so GetParticles still answers 0
        /// afterwards.
        /// </summary>
        public void Emit(int count)
        {
        }

        /// <summary>Copies the live particles out; there are none.</summary>
        public int GetParticles(Particle[] particles)
        {
            return 0;
        }

        public void SetParticles(Particle[] particles, int size)
        {
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }
        }

        public struct Particle
        {
            private float size;
            private Color32 particleColor;

            public float startSize
            {
                get { return size; }
                set { size = value; }
            }

            public Color32 startColor
            {
                get { return particleColor; }
                set { particleColor = value; }
            }

            public Color32 color
            {
                get { return particleColor; }
                set { particleColor = value; }
            }
        }
    }
}
