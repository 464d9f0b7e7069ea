// Engine stand-in: Unity's Rigidbody; keeps its values, nothing is simulated (forces move nothing).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 bodyVelocity = Vector3.zero;
        private float bodyMass = 1f;
        private bool kinematic;
        private bool gravity = true;
        private RigidbodyConstraints bodyConstraints = RigidbodyConstraints.None;

        public Vector3 velocity
        {
            get { return bodyVelocity; }
            set { bodyVelocity = value; }
        }

        public float mass
        {
            get { return bodyMass; }
            set { bodyMass = value; }
        }

        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; }
        }

        public bool useGravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        public RigidbodyConstraints constraints
        {
            get { return bodyConstraints; }
            set { bodyConstraints = value; }
        }

        // As in Unity, the same as the three rotation bits of constraints.
        public bool freezeRotation
        {
            get { return (bodyConstraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value)
                {
                    bodyConstraints |= RigidbodyConstraints.FreezeRotation;
                }
                else
                {
                    bodyConstraints &= ~RigidbodyConstraints.FreezeRotation;
                }
            }
        }

        // The body's pose is its transform's: there is no separate physics pose.
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// Moves the transform at once; Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // No simulation: the force changes nothing.
        }

        /// <summary>
        /// Empty: Unity puts the body to sleep; here there is no sleep state.
        /// </summary>
        public void Sleep()
        {
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112
    }
}
