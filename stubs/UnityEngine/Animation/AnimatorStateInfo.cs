// Engine stand-in: Unity's AnimatorStateInfo. The state an Animator was last told to Play, with the tag
// the Animator was given for it (no controller asset is read): otherwise the empty tag.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Tag;
        private float m_NormalizedTime;

        internal AnimatorStateInfo(int fullPathHash, int tagHash, float normalizedTime)
        {
            m_FullPath = fullPathHash;
            m_Tag = tagHash;
            m_NormalizedTime = normalizedTime;
        }

        public int fullPathHash
        {
            get { return m_FullPath; }
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public bool IsTag(string tag)
        {
            return Animator.StringToHash(tag) == m_Tag;
        }
    }
}
