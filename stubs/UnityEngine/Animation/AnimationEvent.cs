// Engine stand-in: Unity's AnimationEvent, a method called by name when a playing clip passes its time;
// a method taking an int gets the event's intParameter.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
    }
}
