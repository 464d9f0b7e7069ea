// Engine stand-in: Unity's Renderer; keeps its materials and enabled flag, draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool isEnabled = true;

        // A renderer starts with one blank material of its own, as a scene's renderer holds one.
        private Material[] shared = { new Material() };

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        // Nothing is drawn, so nothing is seen.
        public bool isVisible
        {
            get { return false; }
        }

        /// <summary>No mesh: an empty box at the object's position.</summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0)
                {
                    shared = new Material[1];
                }
                shared[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        /// <summary>The first material, copied for this renderer alone on first access, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (shared.Length == 0)
                {
                    return null;
                }
                shared[0] = Own(shared[0]);
                return shared[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null)
                {
                    value.owner = this;
                }
            }
        }

        /// <summary>All materials, each copied for this renderer alone on first access.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++)
                {
                    shared[i] = Own(shared[i]);
                }
                return (Material[])shared.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in shared)
                {
                    if (m != null)
                    {
                        m.owner = this;
                    }
                }
            }
        }

        private Material Own(Material m)
        {
            if (m == null || m.owner == this)
            {
                return m;
            }
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            copy.owner = this;
            return copy;
        }
    }
}
