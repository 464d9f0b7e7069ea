// Engine stand-in: Unity's CapsuleCollider; keeps its radius and height.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, it has no center or direction, so raycasts treat it as upright about its
    /// object's origin.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        private float capsuleRadius = 0.5f;
        private float capsuleHeight = 2f;

        public float radius
        {
            get { return capsuleRadius; }
            set { capsuleRadius = value; }
        }

        public float height
        {
            get { return capsuleHeight; }
            set { capsuleHeight = value; }
        }
    }
}
