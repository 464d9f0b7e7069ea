// Engine stand-in: Unity's OffMeshLink component; no agent ever traverses one here.
namespace UnityEngine.AI
{
    public sealed class OffMeshLink : Behaviour
    {
    }
}
