// Engine stand-in: Unity's ContactPoint, one contact of a Collision.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; }
    }
}
