// Engine stand-in: Unity's Collision, the argument of OnCollision* messages (which nothing sends here).
namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject { get; }

        public ContactPoint[] contacts { get; } = new ContactPoint[0];
    }
}
