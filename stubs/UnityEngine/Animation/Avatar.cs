// Engine stand-in: Unity's Avatar, a blank placeholder asset (from Resources) that reports itself valid.
namespace UnityEngine
{
    public class Avatar : Object
    {
        internal Avatar()
        {
        }

        public bool isValid
        {
            get { return true; }
        }
    }
}
