// Engine stand-in: Unity's legacy Animation component. Its named AnimationStates (one per clip added
// with AddClip or set as `clip`) keep time while playing: each frame they advance, fade, fire their
// clip's events on this object's scripts, and a clip played once stops at its length. Nothing is posed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public sealed class Animation : Behaviour, IEnumerable, ITicking
    {
        [Serializable]
        private class QueuedPlay
        {
            public string name;
            public float fadeLength;
            public PlayMode mode;
        }

        private List<AnimationState> m_States = new List<AnimationState>();
        private List<QueuedPlay> m_Queue = new List<QueuedPlay>();
        private AnimationClip m_Clip;
        private bool m_PlayAutomatically = true;
        // Set once the default clip has been played automatically, or the scripts took control first.
        private bool m_Controlled;

        public AnimationClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                if (value != null && this[value.name] == null)
                {
                    AddClip(value, value.name);
                }
            }
        }

        public bool playAutomatically
        {
            get { return m_PlayAutomatically; }
            set { m_PlayAutomatically = value; }
        }

        public bool isPlaying
        {
            get { return m_States.Exists(s => s.enabled); }
        }

        public AnimationState this[string name]
        {
            get { return m_States.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                Debug.LogError("Animation clip is null");
                return;
            }
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(this, clip, newName));
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state != null ? state.clip : null;
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public bool Play(PlayMode mode = PlayMode.StopSameLayer)
        {
            if (m_Clip == null)
            {
                return false;
            }
            return Play(m_Clip.name, mode);
        }

        /// <summary>Starts the state (not rewound if it already plays) and stops the others of its layer, or all.</summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            m_Controlled = true;
            AnimationState state = Find(animation);
            if (state == null)
            {
                return false;
            }
            DropQueued(state, mode);
            foreach (AnimationState other in Others(state, mode))
            {
                other.Stop();
            }
            state.Start(false);
            state.weight = 1f;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            m_Controlled = true;
            AnimationState state = Find(animation);
            if (state != null)
            {
                DropQueued(state, mode);
                StartCrossFade(state, fadeLength, mode);
            }
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            m_Controlled = true;
            AnimationState state = Find(animation);
            if (state == null)
            {
                return null;
            }
            if (queue == QueueMode.PlayNow)
            {
                StartCrossFade(state, fadeLength, mode);
            }
            else
            {
                m_Queue.Add(new QueuedPlay { name = animation, fadeLength = fadeLength, mode = mode });
            }
            return state;
        }

        /// <summary>Fades the state's weight toward targetWeight, starting it if needed; others are untouched.</summary>
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            m_Controlled = true;
            AnimationState state = Find(animation);
            if (state != null)
            {
                state.Start(true);
                state.FadeTo(targetWeight, fadeLength, false);
            }
        }

        public void Stop()
        {
            m_Controlled = true;
            m_Queue.Clear();
            foreach (AnimationState state in m_States)
            {
                state.Stop();
            }
        }

        public void Stop(string name)
        {
            m_Controlled = true;
            m_Queue.RemoveAll(q => q.name == name);
            AnimationState state = this[name];
            if (state != null)
            {
                state.Stop();
            }
        }

        public void Rewind()
        {
            foreach (AnimationState state in m_States)
            {
                state.time = 0f;
            }
        }

        public void Rewind(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.time = 0f;
            }
        }

        // Applies the states' poses at their current times: nothing to pose here.
        public void Sample()
        {
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }

        private AnimationState Find(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\n"
                    + "Please attach an animation clip with the name '" + animation + "' or call this function only for existing animations.", this);
            }
            return state;
        }

        /// <summary>The other states that a play of this state in this mode stops or fades out.</summary>
        private List<AnimationState> Others(AnimationState state, PlayMode mode)
        {
            return m_States.FindAll(s => s != state && (mode == PlayMode.StopAll || s.layer == state.layer));
        }

        private void DropQueued(AnimationState state, PlayMode mode)
        {
            m_Queue.RemoveAll(q => mode == PlayMode.StopAll || this[q.name] == null || this[q.name].layer == state.layer);
        }

        private void StartCrossFade(AnimationState state, float fadeLength, PlayMode mode)
        {
            foreach (AnimationState other in Others(state, mode))
            {
                if (other.enabled)
                {
                    other.FadeTo(0f, fadeLength, true);
                }
            }
            state.Start(true);
            state.FadeTo(1f, fadeLength, false);
        }

        // A script that plays a state first keeps the default clip from starting automatically.
        internal void TakeControl()
        {
            m_Controlled = true;
        }

        void ITicking.Tick()
        {
            if (!m_Controlled && m_PlayAutomatically && m_Clip != null)
            {
                Play();
            }
            m_Controlled = true;
            foreach (AnimationState state in m_States.ToArray())
            {
                state.Advance(Time.deltaTime);
            }
            StartQueued();
        }

        /// <summary>Starts the first queued play once every state of its layer has finished (or is within its fade of the end).</summary>
        private void StartQueued()
        {
            if (m_Queue.Count == 0)
            {
                return;
            }
            QueuedPlay next = m_Queue[0];
            AnimationState state = this[next.name];
            if (state == null)
            {
                m_Queue.RemoveAt(0);
                return;
            }
            foreach (AnimationState s in m_States)
            {
                if (s.layer == state.layer && !s.Finishing(next.fadeLength))
                {
                    return;
                }
            }
            m_Queue.RemoveAt(0);
            if (state.enabled)
            {
                state.time = 0f; // a queued play starts the clip afresh
            }
            StartCrossFade(state, next.fadeLength, next.mode);
        }

        /// <summary>Calls the event's method on this object's scripts, passing the event to a method that takes one, and its intParameter to a method taking an int.</summary>
        internal void SendEvent(AnimationEvent evt, AnimationClip clip)
        {
            bool received = false;
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb.destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), evt.functionName, true);
                if (m != null)
                {
                    System.Reflection.ParameterInfo[] p = m.GetParameters();
                    bool takesEvent = p.Length == 1 && p[0].ParameterType == typeof(AnimationEvent);
                    bool takesInt = p.Length == 1 && p[0].ParameterType == typeof(int);
                    received |= Messages.Call(mb, evt.functionName, takesEvent ? evt : takesInt ? (object)evt.intParameter : null);
                }
            }
            if (!received)
            {
                Debug.LogError("'" + gameObject.name + "' AnimationEvent '" + evt.functionName + "' on animation '" + clip.name + "' has no receiver! Are you missing a component?");
            }
        }
    }
}
