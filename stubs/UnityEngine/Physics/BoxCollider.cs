// Engine stand-in: Unity's BoxCollider; keeps its center and size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        private Vector3 boxCenter = Vector3.zero;
        private Vector3 boxSize = Vector3.one;

        public Vector3 center
        {
            get { return boxCenter; }
            set { boxCenter = value; }
        }

        public Vector3 size
        {
            get { return boxSize; }
            set { boxSize = value; }
        }
    }
}
