// Engine stand-in: Unity's AudioSource. No sound: it keeps its values, and a playing source's time
// advances with real (unscaled) time times pitch, stopping at its clip's length unless it loops.
// One-shots count as playing until their clip's length has passed. AudioListener.pause holds all.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour, ITicking
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private float m_Pitch = 1f;
        private bool m_Loop;
        private float m_Time;
        private bool m_Playing;
        private bool m_Paused;
        // Seconds left of each one-shot still sounding.
        private List<float> m_OneShots = new List<float>();

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = Mathf.Clamp(value, -3f, 3f); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        // The position in the clip, kept within it.
        public float time
        {
            get { return m_Time; }
            set { m_Time = m_Clip != null ? Mathf.Clamp(value, 0f, m_Clip.length) : 0f; }
        }

        public bool isPlaying
        {
            get { return !m_Paused && (m_Playing || m_OneShots.Count > 0); }
        }

        /// <summary>Plays the clip from its current time; a source already playing restarts from the beginning.</summary>
        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            if (m_Playing && !m_Paused)
            {
                m_Time = 0f;
            }
            m_Playing = true;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            m_OneShots.Add(clip.length);
        }

        void ITicking.Tick()
        {
            if (m_Paused || AudioListener.pause)
            {
                return;
            }
            float step = Time.unscaledDeltaTime * m_Pitch;
            float rate = Mathf.Abs(m_Pitch);
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= Time.unscaledDeltaTime * rate;
                if (m_OneShots[i] <= 0f)
                {
                    m_OneShots.RemoveAt(i);
                }
            }
            if (!m_Playing)
            {
                return;
            }
            if (m_Clip == null)
            {
                Stop();
                return;
            }
            float length = m_Clip.length;
            m_Time += step;
            if (m_Time >= length || m_Time < 0f)
            {
                if (m_Loop && length > 0f)
                {
                    m_Time = Mathf.Repeat(m_Time, length);
                }
                else if (m_Loop)
                {
                    m_Time = 0f;
                }
                else
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
        }
    }
}
