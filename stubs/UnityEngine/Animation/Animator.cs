// Engine stand-in: Unity's Animator (Mecanim). It keeps its parameters, by name or by hash, and the
// state it was last told to Play; no controller is evaluated, so there is no transition, a state's
// tag and the root motion are only what a test gives (deltaPosition is zero unless set, rootRotation
// is the object's rotation). Each frame it sends
// OnAnimatorMove to the scripts of its object, as Unity does after the animation update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour, ITicking
    {
        [Serializable]
        private class Parameter
        {
            public int id;
            public float floatValue;
            public int intValue;
            public bool boolValue;
        }

        private List<Parameter> m_Parameters = new List<Parameter>();
        private int m_StateHash;
        private int m_StateTag;
        private float m_StateTime;

        /// <summary>
        /// Not Unity API: the tags of the controller's states, by state name, as the controller asset
        /// holds them (a test gives them); a state without one has the empty tag.
        /// </summary>
        internal readonly Dictionary<string, string> stateTags = new Dictionary<string, string>();

        public Avatar avatar { get; set; }

        public bool stabilizeFeet { get; set; }

        /// <summary>
        /// Not Unity API: the velocity, along the object's own axes in units per second, with which
        /// the playing animation moves its root (as a walk clip's root motion would); zero unless set.
        /// </summary>
        internal Vector3 rootVelocity;

        /// <summary>The root's movement over the last frame, in world space.</summary>
        public Vector3 deltaPosition
        {
            get { return transform.rotation * (rootVelocity * Time.deltaTime); }
        }

        public Quaternion rootRotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>Unity's hash of a parameter or state name: the CRC-32 of the string.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return (int)~crc;
        }

        private Parameter Get(int id)
        {
            Parameter p = m_Parameters.Find(x => x.id == id);
            if (p == null)
            {
                p = new Parameter { id = id };
                m_Parameters.Add(p);
            }
            return p;
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            Get(id).intValue = value;
        }

        public int GetInteger(string name)
        {
            return GetInteger(StringToHash(name));
        }

        public int GetInteger(int id)
        {
            return Get(id).intValue;
        }

        public void SetFloat(int id, float value)
        {
            Get(id).floatValue = value;
        }

        /// <summary>Moves the value toward the target, reaching it over dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            Parameter p = Get(id);
            p.floatValue = dampTime <= 0f ? value : Mathf.Lerp(p.floatValue, value, deltaTime / dampTime);
        }

        public float GetFloat(int id)
        {
            return Get(id).floatValue;
        }

        public void SetBool(int id, bool value)
        {
            Get(id).boolValue = value;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_StateHash = StringToHash(stateName.IndexOf('.') < 0 ? "Base Layer." + stateName : stateName);
            string tag;
            m_StateTag = StringToHash(stateTags.TryGetValue(stateName, out tag) ? tag : "");
            m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_StateHash, m_StateTag, m_StateTime);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public void SetLookAtPosition(Vector3 lookAtPosition)
        {
        }

        public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f)
        {
        }

        void ITicking.Tick()
        {
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                if (!mb.destroyed && mb.enabled && mb.started)
                {
                    Messages.Call(mb, "OnAnimatorMove", null);
                }
            }
        }
    }
}
