// Engine stand-in: Unity's TextMesh; keeps its text and font size, draws nothing.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; }
    }
}
