// Engine stand-in: Unity's AnimatorStateInfo. The state an Animator was last told to Play, with no
// tags (no controller asset is read): IsTag is true only for the empty tag.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Tag;
        private float m_NormalizedTime;

        internal AnimatorStateInfo(int fullPathHash, float normalizedTime)
        {
            m_FullPath = fullPathHash;
            m_Tag = 0;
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
