// Engine stand-in: Unity's KeyCode, the keys the scripts name, with Unity's values (the scans from Mouse0 to Mouse6
// and over the joystick buttons step through the values between).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        LeftBracket = 91,
        RightBracket = 93,
        B = 98,
        J = 106,
        K = 107,
        L = 108,
        O = 111,
        P = 112,
        S = 115,
        Z = 122,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        CapsLock = 301,
        LeftShift = 304,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse6 = 329,
        JoystickButton0 = 330,
        Joystick4Button19 = 429
    }
}
