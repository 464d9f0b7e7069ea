// Engine stand-in: Unity's SkinnedMeshRenderer; a Renderer, skins and draws nothing.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
