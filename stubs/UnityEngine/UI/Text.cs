// Engine stand-in: UnityEngine.UI's Text; keeps its text, draws nothing. Unity's bases between it and
// MonoBehaviour (MaskableGraphic, Graphic, UIBehaviour) are left out: src uses none of them.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public virtual string text { get; set; } = "";
    }
}
