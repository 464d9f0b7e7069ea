// Engine stand-in: Unity's AnimationClip. A clip is a blank placeholder: no curves, 0 seconds long
// unless a stand-in caller gives it a length; it keeps its wrap mode and the events added to it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; internal set; }

        public WrapMode wrapMode { get; set; }

        internal List<AnimationEvent> Events
        {
            get { return m_Events; }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }

        // Poses the object at that time: nothing to pose here.
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }
}
