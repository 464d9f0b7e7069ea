// Engine stand-in: coroutines and the yield instructions Unity resumes them on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingOn;
        internal int resumeAfterFrame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Runs the coroutines of all scripts; EngineLoop resumes them at their point of the frame.</summary>
    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        public static int Count
        {
            get { return running.Count; }
        }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.root = routine;
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits on.</summary>
        private static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.resumeAfterFrame = Time.frameCount;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    c.resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.stack.Clear();
            running.Remove(c);
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitingOn;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= c.resumeAt;
            }
            if (w is Coroutine && !((Coroutine)w).done)
            {
                return false;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return Time.frameCount > c.resumeAfterFrame;
        }

        /// <summary>Resumes every coroutine whose wait is over at this point of the frame.</summary>
        public static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                {
                    c.waitingOn = null;
                    Step(c);
                }
            }
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == owner && (c == coroutine || (routine != null && c.root == routine) || (methodName != null && c.methodName == methodName)))
                {
                    Finish(c);
                }
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == owner)
                {
                    Finish(c);
                }
            }
        }

        public static void StopAllOf(GameObject go)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner.gameObject == go)
                {
                    Finish(c);
                }
            }
        }

        public static void Clear()
        {
            running.Clear();
        }
    }

    /// <summary>Calls the methods scheduled by Invoke when their time comes.</summary>
    internal static class Invokes
    {
        private class Entry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        public static void Add(MonoBehaviour target, string method, float delay)
        {
            entries.Add(new Entry { target = target, method = method, due = Time.time + delay });
        }

        public static void Cancel(MonoBehaviour target, string method = null)
        {
            entries.RemoveAll(e => e.target == target && (method == null || e.method == method));
        }

        public static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.target == null)
                {
                    entries.Remove(e);
                    continue;
                }
                if (Time.time < e.due || !entries.Contains(e))
                {
                    continue;
                }
                entries.Remove(e);
                if (Messages.Find(e.target.GetType(), e.method, false) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Messages.Invoke(e.target, e.method, null);
            }
        }

        public static void Clear()
        {
            entries.Clear();
        }
    }
}
