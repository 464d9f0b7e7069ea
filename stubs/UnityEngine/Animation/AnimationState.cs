// Engine stand-in: Unity's legacy AnimationState. It keeps its values; while enabled, the owning
// Animation advances its time each frame, fades its weight, fires its clip's events and stops it at
// the end of a clip played once. Time is not wrapped: a looping state's normalizedTime goes past 1.
using System;

namespace UnityEngine
{
    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    [Serializable]
    public sealed class AnimationState
    {
        private Animation m_Animation;
        private AnimationClip m_Clip;
        private string m_Name;
        private bool m_Enabled;
        private float m_Time;
        private float m_Speed = 1f;
        private float m_Weight;
        private int m_Layer;
        private AnimationBlendMode m_BlendMode;
        private WrapMode m_WrapMode;
        private bool m_WrapModeSet;
        private bool m_Fading;
        private float m_FadeTarget;
        private float m_FadeRate;
        private bool m_StopWhenFaded;
        // Events exactly at the current time fire on the next advance (after Play, Rewind or a set time).
        private bool m_EventsAtTime = true;

        private AnimationState()
        {
        }

        internal AnimationState(Animation animation, AnimationClip clip, string name)
        {
            m_Animation = animation;
            m_Clip = clip;
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value && !m_Enabled)
                {
                    m_EventsAtTime = true;
                }
                if (value && m_Animation != null)
                {
                    m_Animation.TakeControl();
                }
                m_Enabled = value;
            }
        }

        public float time
        {
            get { return m_Time; }
            set
            {
                m_Time = value;
                m_EventsAtTime = true;
            }
        }

        public float normalizedTime
        {
            get { return length > 0f ? m_Time / length : 0f; }
            set { time = value * length; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float length
        {
            get { return m_Clip != null ? m_Clip.length : 0f; }
        }

        public float weight
        {
            get { return m_Weight; }
            set
            {
                m_Weight = value;
                m_Fading = false;
            }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public AnimationBlendMode blendMode
        {
            get { return m_BlendMode; }
            set { m_BlendMode = value; }
        }

        // Until set on the state, the clip's wrap mode applies.
        public WrapMode wrapMode
        {
            get { return m_WrapModeSet || m_Clip == null ? m_WrapMode : m_Clip.wrapMode; }
            set
            {
                m_WrapMode = value;
                m_WrapModeSet = true;
            }
        }

        private bool Repeats
        {
            get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
        }

        private bool StopsAtEnd
        {
            get { return wrapMode != WrapMode.ClampForever && !Repeats; }
        }

        internal void Start(bool fromZeroWeight)
        {
            if (!m_Enabled)
            {
                m_Enabled = true;
                m_EventsAtTime = true;
                if (fromZeroWeight)
                {
                    m_Weight = 0f;
                }
            }
        }

        /// <summary>Stopped, as Unity stops a state: disabled and rewound.</summary>
        internal void Stop()
        {
            m_Enabled = false;
            m_Fading = false;
            time = 0f;
        }

        internal void FadeTo(float target, float fadeLength, bool stopWhenFaded)
        {
            m_FadeTarget = target;
            m_StopWhenFaded = stopWhenFaded;
            m_Fading = true;
            m_FadeRate = fadeLength > 0f ? Mathf.Abs(target - m_Weight) / fadeLength : float.PositiveInfinity;
            if (fadeLength <= 0f || m_FadeRate == 0f)
            {
                FinishFade();
            }
        }

        private void FinishFade()
        {
            m_Weight = m_FadeTarget;
            m_Fading = false;
            if (m_StopWhenFaded && m_Weight <= 0f)
            {
                Stop();
            }
        }

        /// <summary>Near enough to its end that a queued animation may start (fading in over fadeLength).</summary>
        internal bool Finishing(float fadeLength)
        {
            if (!m_Enabled)
            {
                return true;
            }
            if (Repeats || m_Speed == 0f)
            {
                return false;
            }
            return m_Speed > 0f ? m_Time >= length - fadeLength : m_Time <= fadeLength;
        }

        /// <summary>
        /// Only the time, the events and the fade weight move here; unlike Unity's legacy
        /// Animation, nothing is sampled onto the object's transforms, since a clip in these stubs
        /// holds no curves.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (!m_Enabled)
            {
                return;
            }
            float from = m_Time;
            float to = from + deltaTime * m_Speed;
            bool atFrom = m_EventsAtTime;
            m_Time = to;
            m_EventsAtTime = false;
            FireEvents(from, to, atFrom);
            if (!m_Enabled || m_Time != to)
            {
                return; // an event's receiver stopped, replayed or moved the state
            }
            if (StopsAtEnd && ((m_Speed > 0f && m_Time >= length) || (m_Speed < 0f && m_Time <= 0f)))
            {
                Stop();
                return;
            }
            if (m_Fading)
            {
                m_Weight = Mathf.MoveTowards(m_Weight, m_FadeTarget, m_FadeRate * deltaTime);
                if (m_Weight == m_FadeTarget)
                {
                    FinishFade();
                }
            }
        }

        /// <summary>Calls the clip's events whose time lies between from and to (clip time repeats for loops).</summary>
        private void FireEvents(float from, float to, bool includeFrom)
        {
            if (m_Clip == null || m_Clip.Events.Count == 0 || m_Animation == null)
            {
                return;
            }
            AnimationEvent[] events = m_Clip.Events.ToArray();
            float len = length;
            int firstCycle = 0;
            int lastCycle = 0;
            if (Repeats && len > 0f)
            {
                firstCycle = Mathf.FloorToInt(Mathf.Min(from, to) / len);
                lastCycle = Math.Min(Mathf.FloorToInt(Mathf.Max(from, to) / len), firstCycle + 100);
            }
            for (int cycle = firstCycle; cycle <= lastCycle; cycle++)
            {
                foreach (AnimationEvent e in events)
                {
                    float t = cycle * len + e.time;
                    bool hit = to >= from
                        ? (t > from || (includeFrom && t == from)) && t <= to
                        : (t < from || (includeFrom && t == from)) && t >= to;
                    if (hit)
                    {
                        m_Animation.SendEvent(e, m_Clip);
                    }
                }
            }
        }
    }
}
