// Engine stand-in: Unity's OffMeshLinkData, the link an agent stands on (none here: all default).
namespace UnityEngine.AI
{
    public struct OffMeshLinkData
    {
        public Vector3 endPos { get; }

        public OffMeshLink offMeshLink { get; }
    }
}
