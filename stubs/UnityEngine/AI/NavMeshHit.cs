// Engine stand-in: Unity's NavMeshHit, the result of a NavMesh query.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        private Vector3 m_Position;
        private int m_Mask;

        public Vector3 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public int mask
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }
    }
}
