// Engine stand-in: Unity's NavMeshAgent. No navmesh is baked, so its path is a straight line to the destination;
// with updatePosition on it walks its transform along it by speed each frame. Its position is its transform's.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour, ITicking
    {
        private Vector3 m_Destination;
        private bool m_HasPath;
        private NavMeshPathStatus m_PathStatus = NavMeshPathStatus.PathComplete;
        private float m_Speed = 3.5f;
        private float m_StoppingDistance;
        private int m_AreaMask = -1;
        private bool m_UpdatePosition = true;
        private bool m_UpdateRotation = true;

        public Vector3 destination
        {
            get { return m_Destination; }
            set { SetDestination(value); }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float stoppingDistance
        {
            get { return m_StoppingDistance; }
            set { m_StoppingDistance = value; }
        }

        public int areaMask
        {
            get { return m_AreaMask; }
            set { m_AreaMask = value; }
        }

        public bool updatePosition
        {
            get { return m_UpdatePosition; }
            set { m_UpdatePosition = value; }
        }

        public bool updateRotation
        {
            get { return m_UpdateRotation; }
            set { m_UpdateRotation = value; }
        }

        public bool hasPath
        {
            get { return m_HasPath; }
        }

        // Paths are found at once.
        public bool pathPending
        {
            get { return false; }
        }

        public NavMeshPathStatus pathStatus
        {
            get { return m_PathStatus; }
        }

        public float remainingDistance
        {
            get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
        }

        public Vector3 steeringTarget
        {
            get { return m_HasPath ? m_Destination : transform.position; }
        }

        // The velocity it walks with while it is farther than stoppingDistance from its destination,
        // whether or not it moves the transform itself.
        public Vector3 velocity
        {
            get
            {
                if (!m_HasPath || !isActiveAndEnabled || remainingDistance <= m_StoppingDistance)
                {
                    return Vector3.zero;
                }
                return (m_Destination - transform.position).normalized * m_Speed;
            }
        }

        public NavMeshPath path
        {
            get
            {
                return m_HasPath ? new NavMeshPath(new Vector3[] { transform.position, m_Destination }) : new NavMeshPath();
            }
        }

        // No off-mesh links are traversed.
        public bool isOnOffMeshLink
        {
            get { return false; }
        }

        public OffMeshLinkData currentOffMeshLinkData
        {
            get { return default(OffMeshLinkData); }
        }

        public void CompleteOffMeshLink()
        {
        }

        // As in Unity, fails for an agent that is not active and enabled.
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            m_Destination = target;
            m_HasPath = true;
            m_PathStatus = NavMeshPathStatus.PathComplete;
            return true;
        }

        public void ResetPath()
        {
            m_HasPath = false;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        // With updatePosition off the agent's position is still the transform's, so only the transform can move it.
        public void Move(Vector3 offset)
        {
            if (m_UpdatePosition)
            {
                transform.position += offset;
            }
        }

        void ITicking.Tick()
        {
            if (!m_HasPath)
            {
                return;
            }
            Vector3 position = transform.position;
            float remaining = Vector3.Distance(position, m_Destination);
            if (m_UpdatePosition && remaining > m_StoppingDistance)
            {
                Vector3 next = Vector3.MoveTowards(position, m_Destination, Mathf.Min(m_Speed * Time.deltaTime, remaining - m_StoppingDistance));
                Vector3 heading = next - position;
                heading.y = 0f;
                if (m_UpdateRotation && heading.sqrMagnitude > 0f)
                {
                    transform.rotation = Quaternion.LookRotation(heading);
                }
                transform.position = next;
                remaining = Vector3.Distance(next, m_Destination);
            }
            // At the end of its path the agent has no path any more.
            if (remaining < 0.0001f)
            {
                m_HasPath = false;
            }
        }
    }
}
