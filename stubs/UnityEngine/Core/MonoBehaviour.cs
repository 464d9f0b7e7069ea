// Engine stand-in: Unity's MonoBehaviour (coroutines and invokes; its messages are sent by EngineLoop).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the coroutine method of that name, passing the value when it takes one.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            Coroutine c = Coroutines.Start(this, routine);
            if (c != null)
            {
                c.methodName = methodName;
            }
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine, null, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, null, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, null, null, methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Invokes.Cancel(this, methodName);
        }
    }
}
