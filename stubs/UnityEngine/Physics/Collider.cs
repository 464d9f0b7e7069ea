// Engine stand-in: Unity's Collider, the base of the collider components; keeps its values; raycasts hit the box, sphere and capsule ones (Physics), nothing collides.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }
}
