// Engine stand-in: Unity's legacy GUIText; src only declares a field of it.
namespace UnityEngine
{
    public sealed class GUIText : Behaviour
    {
    }
}
