// Engine stand-in: Unity's AudioListener; its static pause holds every AudioSource's time.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
