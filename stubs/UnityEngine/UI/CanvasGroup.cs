// Engine stand-in: Unity's CanvasGroup; keeps its alpha, draws nothing.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
