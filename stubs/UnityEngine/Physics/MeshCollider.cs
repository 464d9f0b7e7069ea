// Engine stand-in: Unity's MeshCollider; src only switches it on and off (Collider.enabled).
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
