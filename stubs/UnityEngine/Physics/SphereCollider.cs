// Engine stand-in: Unity's SphereCollider; keeps its center and radius.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        private Vector3 sphereCenter = Vector3.zero;
        private float sphereRadius = 0.5f;

        public Vector3 center
        {
            get { return sphereCenter; }
            set { sphereCenter = value; }
        }

        public float radius
        {
            get { return sphereRadius; }
            set { sphereRadius = value; }
        }
    }
}
