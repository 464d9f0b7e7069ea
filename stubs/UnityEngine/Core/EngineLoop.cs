// Engine stand-in, not Unity API: the loop that the player and the tests call to run frames, set input
// and reset the world. It keeps the live objects and sends Unity's messages in Unity's order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class PendingDestroy
        {
            public Object target;
            public float due;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        internal static bool CreatingAsset;
        private static bool inFrame;

        /// <summary>Set by Application.Quit; the player stops running frames.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>An asset read from a file outside Resources (a blank placeholder for art), for plugin stand-ins.</summary>
        public static Object LoadAssetFile(string file, Type type)
        {
            Object asset = Resources.Create(file, type);
            if (asset != null)
            {
                asset.name = System.IO.Path.GetFileNameWithoutExtension(file);
            }
            return asset;
        }

        /// <summary>How many coroutines are running, so a caller can run frames until loading is over.</summary>
        public static int RunningCoroutines
        {
            get { return Coroutines.Count; }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static GameObject[] SceneObjects()
        {
            return objects.ToArray();
        }

        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale for the game clock).</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.NextFrame();
                SceneManagement.SceneManager.ProcessLoads();
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                }
                Broadcast("Update");
                TickComponents();
                Coroutines.Resume(false);
                Invokes.Run();
                Broadcast("LateUpdate");
                Coroutines.Resume(true);
                RunDestroys();
            }
            finally
            {
                inFrame = false;
            }
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                if (QuitRequested)
                {
                    return false;
                }
                Frame(deltaTime);
            }
            return condition();
        }

        /// <summary>Destroys every object and clears time, input, scenes, coroutines and invokes.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            pendingDestroys.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            QuitRequested = false;
        }

        internal static void Quit()
        {
            Broadcast("OnApplicationQuit");
            QuitRequested = true;
        }

        public static void ApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void ApplicationFocus(bool focused)
        {
            Broadcast("OnApplicationFocus", focused);
        }

        // Input, as the device would give it; it takes effect on the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            Input.SetKey(key, down);
        }

        public static void SetMouseButton(int button, bool down)
        {
            Input.SetMouseButton(button, down);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.SetMousePosition(position);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.SetAxis(axisName, value);
        }

        public static void SetButton(string buttonName, bool down)
        {
            Input.SetButton(buttonName, down);
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.ComponentList.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.enabled && mb.awoken && go.activeInHierarchy)
                    {
                        yield return mb;
                    }
                }
            }
        }

        /// <summary>Advances the engine's own components (animation states, audio sources) by a frame.</summary>
        private static void TickComponents()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.ComponentList.ToArray())
                {
                    ITicking ticking = c as ITicking;
                    if (ticking != null && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
                    {
                        ticking.Tick();
                    }
                }
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && !mb.destroyed && mb.enabled)
                {
                    Messages.Send(mb, message);
                }
            }
        }

        private static void Broadcast(string message, bool value)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                Messages.Call(mb, message, value);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                Messages.Send(mb, "OnEnable");
            }
        }

        internal static void HierarchyActivated(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Wake((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform)
            {
                HierarchyActivated(child.gameObject);
            }
        }

        internal static void HierarchyDeactivating(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.ComponentList.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && !mb.destroyed)
                {
                    Messages.Send(mb, "OnDisable");
                }
            }
            Coroutines.StopAllOf(go);
            foreach (Transform child in go.transform)
            {
                HierarchyDeactivating(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.gameObject == null || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Wake(mb);
            }
            else if (mb.awoken)
            {
                Messages.Send(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
            if (!inFrame && delay <= 0f && !(target is GameObject) && !(target is Component))
            {
                RunDestroys();
            }
        }

        private static void RunDestroys()
        {
            foreach (PendingDestroy p in pendingDestroys.ToArray())
            {
                if (p.due <= Time.time)
                {
                    pendingDestroys.Remove(p);
                    DestroyNow(p.target);
                }
            }
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy, then the object and its children are gone.</summary>
        internal static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go != null)
            {
                HierarchyDeactivating(go);
                DestroyTree(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                return;
            }
            Component c = target as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy)
                {
                    Messages.Send(mb, "OnDisable");
                }
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb);
                    if (mb.awoken)
                    {
                        Messages.Send(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
                c.gameObject.ComponentList.Remove(c);
                return;
            }
            target.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.ComponentList.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb);
                    if (mb.awoken)
                    {
                        Messages.Send(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    /// <summary>An engine component that EngineLoop advances once a frame, after Update.</summary>
    internal interface ITicking
    {
        void Tick();
    }
}
