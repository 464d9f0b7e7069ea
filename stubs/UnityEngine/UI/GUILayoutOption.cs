// Engine stand-in: Unity's GUILayoutOption, an opaque layout hint.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }
}
