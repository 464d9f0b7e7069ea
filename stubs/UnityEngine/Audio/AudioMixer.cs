// Engine stand-in: Unity's AudioMixer, so that `using UnityEngine.Audio` resolves; src calls none of its members.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal AudioMixer()
        {
        }
    }
}
