// Engine stand-in: Unity's legacy ParticleRenderer; a Renderer, draws nothing.
namespace UnityEngine
{
    public class ParticleRenderer : Renderer
    {
    }
}
