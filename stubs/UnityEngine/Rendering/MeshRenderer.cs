// Engine stand-in: Unity's MeshRenderer; a Renderer, draws nothing.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
