// Engine stand-in: Unity's AudioClip. A clip is a blank placeholder: no samples, 0 seconds long
// unless a stand-in caller gives it a length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }

        public int samples
        {
            get { return (int)(length * frequency); }
        }

        public int frequency
        {
            get { return 44100; }
        }

        public int channels
        {
            get { return 2; }
        }
    }
}
