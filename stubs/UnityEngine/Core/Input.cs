// Engine stand-in: Unity's Input, whose state EngineLoop sets for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsNext = new HashSet<string>();
        private static HashSet<string> buttonsNow = new HashSet<string>();
        private static HashSet<string> buttonsBefore = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static Touch[] touchesNext = new Touch[0];
        private static Touch[] touchesNow = new Touch[0];
        private static Vector3 mouseNext;

        /// <summary>
        /// This flag is only stored here and changes nothing else in Input, unlike Unity, where it
        /// makes touches produce mouse input.
        /// </summary>
        public static bool simulateMouseWithTouches { get; set; } = true;

        public static Vector3 mousePosition { get; private set; }

        public static Touch[] touches
        {
            get { return (Touch[])touchesNow.Clone(); }
        }

        public static int touchCount
        {
            get { return touchesNow.Length; }
        }

        public static bool anyKey
        {
            get { return keysNow.Count > 0 || buttonsNow.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode k in keysNow)
                {
                    if (!keysBefore.Contains(k))
                    {
                        return true;
                    }
                }
                foreach (string b in buttonsNow)
                {
                    if (!buttonsBefore.Contains(b))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static Touch GetTouch(int index)
        {
            return touchesNow[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keysNow.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysNow.Contains(key) && !keysBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keysNow.Contains(key) && keysBefore.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>
        /// A button name that was never set reads as not pressed here, unlike Unity, which throws
        /// when the name is not a button set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return buttonsNow.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsNow.Contains(buttonName) && !buttonsBefore.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !buttonsNow.Contains(buttonName) && buttonsBefore.Contains(buttonName);
        }

        /// <summary>
        /// An axis name that was never set gives 0 here, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>
        /// Always returns an empty array here, unlike Unity, which lists the connected joysticks.
        /// </summary>
        public static string[] GetJoystickNames()
        {
            return new string[0];
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                keysNext.Add(key);
            }
            else
            {
                keysNext.Remove(key);
            }
        }

        internal static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }

        internal static void SetMousePosition(Vector3 position)
        {
            mouseNext = position;
        }

        internal static void SetTouches(Touch[] touches)
        {
            touchesNext = touches ?? new Touch[0];
        }

        internal static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void SetButton(string buttonName, bool down)
        {
            if (down)
            {
                buttonsNext.Add(buttonName);
            }
            else
            {
                buttonsNext.Remove(buttonName);
            }
        }

        internal static void NextFrame()
        {
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(keysNext);
            buttonsBefore = buttonsNow;
            buttonsNow = new HashSet<string>(buttonsNext);
            touchesNow = touchesNext;
            mousePosition = mouseNext;
        }

        internal static void Reset()
        {
            keysNext.Clear();
            keysNow = new HashSet<KeyCode>();
            keysBefore = new HashSet<KeyCode>();
            buttonsNext.Clear();
            buttonsNow = new HashSet<string>();
            buttonsBefore = new HashSet<string>();
            axes.Clear();
            touchesNext = new Touch[0];
            touchesNow = new Touch[0];
            mouseNext = Vector3.zero;
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        public int tapCount { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
