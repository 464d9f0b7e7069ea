// Engine stand-in: Unity's RaycastHit; the physics queries never fill one (nothing is hit).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; }

        public int triangleIndex { get; }
    }
}
