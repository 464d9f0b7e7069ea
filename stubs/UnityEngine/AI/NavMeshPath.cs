// Engine stand-in: Unity's NavMeshPath; a path here is straight, from the agent to its destination.
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];

        public NavMeshPath()
        {
        }

        internal NavMeshPath(Vector3[] corners)
        {
            m_Corners = corners;
        }

        public Vector3[] corners
        {
            get { return (Vector3[])m_Corners.Clone(); }
        }
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }
}
