// Engine stand-in: Unity's scenes. Engine scenes are not written, so a loaded scene holds no objects;
// a single-mode load destroys what DontDestroyOnLoad does not keep.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }

        /// <summary>
        /// Unity gives the scene's real asset path; this stub always builds it from the name under
        /// Assets/Scenes.
        /// </summary>
        public string path
        {
            get { return "Assets/Scenes/" + sceneName + ".unity"; }
        }

        public bool IsValid()
        {
            return handle != 0;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handle == b.handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handle != b.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).handle == handle;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        private const string FirstSceneName = "Boot";
        private static readonly List<Scene> scenes = new List<Scene>();
        private static readonly List<KeyValuePair<Scene, LoadSceneMode>> pendingLoads = new List<KeyValuePair<Scene, LoadSceneMode>>();
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static int nextHandle = 1;
        private static Scene active;

        internal static Scene DontDestroyOnLoadScene = new Scene { handle = -1, sceneName = "DontDestroyOnLoad" };

        public static int sceneCount
        {
            get
            {
                EnsureFirstScene();
                return scenes.Count;
            }
        }

        private static void EnsureFirstScene()
        {
            if (scenes.Count == 0)
            {
                active = Make(FirstSceneName);
                scenes.Add(active);
            }
        }

        private static Scene Make(string name)
        {
            return new Scene { handle = nextHandle++, sceneName = name };
        }

        public static Scene GetActiveScene()
        {
            EnsureFirstScene();
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>Loads at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            EnsureFirstScene();
            // Unity refuses a scene name that is not in the build settings; here any name makes
            // and loads a new scene.
            pendingLoads.Add(new KeyValuePair<Scene, LoadSceneMode>(Make(sceneName), mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        /// <summary>Loads on a later frame, once the operation is allowed to activate the scene.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            EnsureFirstScene();
            Scene scene = Make(sceneName);
            return new AsyncOperation(() => Load(scene, mode));
        }

        private static void Load(Scene scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.transform.parent == null && !go.dontDestroyOnLoad && go)
                    {
                        EngineLoop.DestroyNow(go);
                    }
                }
                scenes.Clear();
                active = scene;
                Time.levelLoadTime = Time.time;
            }
            scenes.Add(scene);
            Debug.Log("Scene loaded: " + scene.name);
        }

        internal static void Register(AsyncOperation operation)
        {
            operations.Add(operation);
        }

        /// <summary>Runs the loads asked for before this frame, and completes waiting operations.</summary>
        internal static void ProcessLoads()
        {
            KeyValuePair<Scene, LoadSceneMode>[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (KeyValuePair<Scene, LoadSceneMode> load in loads)
            {
                Load(load.Key, load.Value);
            }
            foreach (AsyncOperation op in operations.ToArray())
            {
                if (op.startFrame < Time.frameCount && op.allowSceneActivation)
                {
                    operations.Remove(op);
                    op.Complete();
                }
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            pendingLoads.Clear();
            operations.Clear();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action action;
        internal readonly int startFrame;

        internal AsyncOperation(Action action)
        {
            this.action = action;
            startFrame = Time.frameCount;
            allowSceneActivation = true;
            SceneManagement.SceneManager.Register(this);
        }

        public bool isDone { get; private set; }

        /// <summary>
        /// This stays 0 until the load completes and then becomes 1; Unity reports values in
        /// between and stops at 0.9 while scene activation is held back.
        /// </summary>
        public float progress { get; private set; }

        /// <summary>
        /// This is kept but ignored; waiting operations complete in the order they were registered.
        /// </summary>
        public int priority { get; set; }

        public bool allowSceneActivation { get; set; }

        internal void Complete()
        {
            if (action != null)
            {
                action();
            }
            progress = 1f;
            isDone = true;
        }
    }
}
