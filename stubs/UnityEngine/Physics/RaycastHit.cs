// Engine stand-in: Unity's RaycastHit; a raycast fills the point and the collider hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; internal set; }

        public int triangleIndex { get; }
    }
}
