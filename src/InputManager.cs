/*
 * Keeps one shared input mode, gamepad or mouse and keyboard, and switches it to whichever device
 * the player used last. Each frame, Update reads every axis and button into public fields through
 * GetInput. It then looks for activity from the device that is not current. A mouse click or mouse
 * movement switches to mouse and keyboard at once, while gamepad activity is held and cleared
 * until everything is released, and only then does SwitchToGamePad run. Each switch raises
 * InputChanged and shows or hides the sprite cursor through CursorScript. A hint hotkey shows hint
 * stars on every AdventureItem, and a coroutine hides them three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class InputManager : MonoBehaviour
{
    #region HAX

    private bool showCheats = false;

    #endregion

    /// <summary>
    /// Static, so every InputManager instance in every scene reads and writes the same mode;
    /// UseGamePad and UseMouseAndKeyboard only compare against it.
    /// </summary>
    public static InputMode mode;
    public static bool AllowGamePad = true;
    
    private bool startShowControllerInfo = false;
    private bool isInfoShowedAlready = false;

    /// <summary>
    /// Mouse position from the previous frame; Update compares it with currentMousePosition to
    /// detect movement, then copies the current value over it.
    /// </summary>
    public Vector3 lastMousePosition;
    public Vector3 currentMousePosition;

    private bool isStarted=false;

    public const string GamePadPrefsKey = "INPUTMODE";

    //Input names
    private string[] UnityInputNames = new string[] {
        "CursorHorizontal_Win",
        "CursorVertical_Win",
        "Horizontal_Win",
        "Vertical_Win",
        "Bumper_Win",
        "ItemHorizontal_Win",
        "ItemVertical_Win",
        "Mouse ScrollWheel_Win",
        "Fire1_Win",
        "Fire2_Win",
        "Fire3_Win",
        "Start_Win",
        "Cancel_Win",
        "Submit_Win",
        "Back_Win",
        "Inventory_Win",
        "DPAD_UP_",
        "DPAD_DOWN_",
        "DPAD_LEFT_",
        "DPAD_RIGHT_"
    };

    ////Values
    public Vector2 movement;
    public Vector2 cursor;
    public Vector2 items;
    public float bumper;
    public float scrollWheel;
    public bool submitPress;
    public  bool submit;
    public bool submitUp;
    public bool fire1;
    public bool fire1Press;
    public bool fire1Up;
    public bool fire2;
    public bool fire2Press;
    public bool fire3;
    public bool start;
    public bool cancel;
    public bool back;
    public bool inventory;



    /// <summary>
    /// When false, Update stops polling and switching after the hint hotkey check, so the public
    /// input fields keep whatever GetInput wrote last.
    /// </summary>
    protected bool isEnabled = true;


    private const int numberOfControllers = 5;
    #region Delegates and Events

    #region Input Changed Event

    public event OnInputChangedEventHandler InputChanged;

    

        /// <summary>
        /// Called when input changed.
        /// </summary>
    public void OnInputChanged(InputMode mode)
    {
        // With no subscribers the event is null and the mode change is not reported.
        if (InputChanged != null)
        {
            InputChanged(mode);
        }
    }
    #endregion 

    /// <summary>
    /// Checks if pad is connected
    /// </summary>
    /// <returns></returns>
    public bool IsGamePadConnected()
    {
        // Disconnected slots can report an empty name, so only a non-empty entry counts as a
        // connected pad.
        string[] s = Input.GetJoystickNames();
        for (int i = 0; i < s.Length; i++)
        {
            if (!string.IsNullOrEmpty(s[i]))
            {
                return true;
            }
        }
       
        return false;
    }
    #endregion

    /// <summary>
    /// Starts in gamepad mode only if some joystick reports a name; seeding the mouse position
    /// means the first Update sees no movement unless the mouse actually moved.
    /// </summary>
    void Awake()
    {
        AllowGamePad = true;

        mode = InputMode.GamePad;
        if (!IsGamePadConnected())
        {
            mode = InputMode.MouseAndKeyboard;
        }

        lastMousePosition = Input.mousePosition;
    }

    void OnDestroy()
    {
    }

    void Start()
    {
    }
    void ShowControllerInfo()
    {

        // startShowControllerInfo blocks re-entry; if the info was already shown the flag is
        // cleared again, otherwise it stays set once the delayed coroutine starts.
        if (startShowControllerInfo == true)
        {
            return;
        }

        startShowControllerInfo = true;


        if (isInfoShowedAlready == true)
        {
            startShowControllerInfo = false;
            return;
        }
StartCoroutine(ShowControllerInfoDelayed());
    }

    void callControllerApplet()
    {
    }

    public void SwitchToGamePad()
    {

        mode = InputMode.GamePad;
        OnInputChanged(mode);

        //Show cursor
        if (CursorScript.Instance != null)
        {
      // The sprite cursor is shown only outside the menu, bestiariusz, movie and splash scenes; in
      // those scenes only the mode and the event change.
      if(!(SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "bestiariusz" || SceneManager.GetActiveScene().name == "movie"  || SceneManager.GetActiveScene().name == "splash"))
        {
            CursorScript.Instance.mode = CursorScript.CursorMode.Sprite;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
            Cursor.visible = true;
        }
        }
    }

    public void SwitchToMouseAndKeyboard()
    {

        mode = InputMode.MouseAndKeyboard;
        OnInputChanged(mode);

        //Hide cursor
        if (CursorScript.Instance != null)
        {
            CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, false);
            Cursor.visible = false;
        }
    }

    /// <summary>
    /// Waits three seconds, then hides hint stars on every AdventureItem. isStarted lets only one
    /// wait run at a time: a second press during the wait shows the stars again, but they still
    /// hide when the first wait ends.
    /// </summary>
    IEnumerator HideHints()
    {
        if (isStarted)
            yield break;
        isStarted = true;

        
        yield return new WaitForSeconds(3);
        // Items are searched again after the wait, so ones created or destroyed in the meantime
        // are handled.
        AdventureItem[] items = GameObject.FindObjectsOfType<AdventureItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].HideHintStars();

        }
        isStarted = false;

    }


    IEnumerator ShowControllerInfoDelayed()
    {

        yield return new WaitForSeconds(3f);

    }

    bool CheckIfJoyConDisconnected()
    {
        bool result = false;

        return result;
    }

    /// <summary>
    /// Marks the controller info as shown, which makes ShowControllerInfo return early from then
    /// on, and always returns true.
    /// </summary>
    bool CheckIfJoyConPrevState()
    {
        isInfoShowedAlready = true;
        return isInfoShowedAlready;
    }

    // Update is called once per frame
    void Update()
    {
        // The hint hotkey is checked before the isEnabled test, so it works even while input is
        // disabled.
        if (Input.GetKeyDown(KeyCode.J) || Input.GetButtonDown("ShowHints_NSwitch"))//NINTENDO
        {
            Debug.Log("Show hints!");
            AdventureItem[] items = GameObject.FindObjectsOfType<AdventureItem>();
            for (int i = 0; i < items.Length; i++)
            {
                items[i].ShowHintStars();

            }
            StartCoroutine(HideHints());
        }
        if (!isEnabled)
            return;

        // Polling comes before the mode checks because CheckForGamePad inspects the freshly read
        // axes and may clear them.
        GetInput();

        currentMousePosition = Input.mousePosition;


        // Each mode only watches for the other device: gamepad mode looks for mouse clicks or
        // movement, and mouse and keyboard mode looks for pad activity.
        switch (mode)
        {
            case InputMode.GamePad:
                CheckForKeyboardOnMouse();

                break;
            case InputMode.MouseAndKeyboard:
                CheckForGamePad();

                break;

        }

        // Updated after the checks so the next frame measures movement against this frame's
        // position.
        lastMousePosition = currentMousePosition;

        // A touch forces mouse and keyboard mode; when already in that mode the method returns
        // here and the remaining checks are skipped for this frame.
        if (Input.touchCount > 0)
        {
            if (mode == InputMode.MouseAndKeyboard)
                return;

            mode = InputMode.MouseAndKeyboard;
            SwitchToMouseAndKeyboard();
        }


        // In gamepad mode, any key or button held or pressed this frame makes the method return,
        // and the Linux cursor check below is not reached; CheckForGamePad handles switching.
        if (mode == InputMode.GamePad && (Input.anyKey || Input.anyKeyDown))
        {

            if (mode == InputMode.GamePad)
                return;

            mode = InputMode.GamePad;
            SwitchToGamePad();

        }

        // Only positive values of the Linux cursor axes are tested here.
        if (Input.GetAxis("CursorHorizontal_Linux") > 0 || Input.GetAxis("CursorVertical_Linux") > 0)
        {

            if (!(SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "bestiariusz" || SceneManager.GetActiveScene().name == "movie"  || SceneManager.GetActiveScene().name == "splash"))
            {
                CursorScript.Instance.mode = CursorScript.CursorMode.Sprite;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
                Cursor.visible = true;
            }
            
        }
    }

    /// <summary>
    /// Checks if = 0 if x and/or y of Vector2 is within -0.1 and 0.1.
    /// </summary>
    /// <param name="vec">The Vector2 to check.</param>
    protected void CheckVec(ref Vector2 vec)
    {
        // Dead zone of 0.1 applied per component: (0.05, -0.3) becomes (0, -0.3), while exactly
        // 0.1 is kept.
        if (Mathf.Abs(vec.x) < 0.1f)
            vec.x = 0;
        if (Mathf.Abs(vec.y) < 0.1f)
            vec.y = 0;
    }

    /// <summary>
    /// Gets all inputs from UI.
    /// </summary>
    void GetInput()
    {
        #region Controll joystick
        //Control

        cursor.x = Input.GetAxis(UnityInputNames[0]);
        cursor.y = Input.GetAxis(UnityInputNames[1]);
        movement.x = Input.GetAxis(UnityInputNames[2]); 
        movement.y = Input.GetAxis(UnityInputNames[3]); 
        bumper = Input.GetAxis(UnityInputNames[4]); 
        
        items.x = Input.GetAxis(UnityInputNames[5]);
        items.y = Input.GetAxis(UnityInputNames[6]);

        scrollWheel = Input.GetAxis(UnityInputNames[7]);

        // The indices follow the order of UnityInputNames, so reordering that array changes which
        // input lands in each field. For Fire1 and Submit, the Down, held and Up reads give the
        // press frame, every held frame and the release frame.
        fire1 = Input.GetButtonDown(UnityInputNames[8]);
        fire1Press = Input.GetButton(UnityInputNames[8]);
        fire1Up = Input.GetButtonUp(UnityInputNames[8]);
        fire2 = Input.GetButtonDown(UnityInputNames[9]);
        fire2Press = Input.GetButton(UnityInputNames[9]);
        fire3 = Input.GetButtonDown(UnityInputNames[10]);
        start = Input.GetButtonDown(UnityInputNames[11]);
        cancel = Input.GetButtonDown(UnityInputNames[12]);
        submit = Input.GetButtonDown(UnityInputNames[13]);
        submitPress = Input.GetButton(UnityInputNames[13]);
        submitUp = Input.GetButtonUp(UnityInputNames[13]);
        back = Input.GetButtonDown(UnityInputNames[14]);
        inventory = Input.GetButtonDown(UnityInputNames[15]);
        #endregion
    }

    /// <summary>
    /// Set when pad activity is first seen in mouse and keyboard mode; the actual switch waits
    /// until every pad button and stick is released.
    /// </summary>
    bool waitForGamePadRelease = false;

    void CheckForGamePad()
    {
        bool isGamepadPooled = false;

        // Relies on KeyCode listing the joystick buttons in one contiguous run from
        // JoystickButton0 to Joystick4Button19; the first button found down, held or released ends
        // the scan.
        for (KeyCode key = KeyCode.JoystickButton0; key <= KeyCode.Joystick4Button19; key++)
        {
            // Returns true during the frame the user starts pressing down the key identified by the key KeyCode enum parameter.
            if (Input.GetKeyDown(key))
            {
                isGamepadPooled = true;
                break;
            }
            // Returns true while the user holds down the key identified by the key KeyCode enum parameter.
            if (Input.GetKey(key))
            {
                isGamepadPooled = true;
                break;
            }

            // Returns true during the frame the user releases the key identified by the key KeyCode enum parameter.
            if (Input.GetKeyUp(key))
            {
                isGamepadPooled = true;
                break;
            }
        }

        // Once pad activity is pending, keyboard keys and mouse buttons also hold the wait until
        // everything is released.
        if (waitForGamePadRelease && (Input.anyKey || Input.anyKeyDown))
        {
            isGamepadPooled = true;
        }

        if (isGamepadPooled == false)
        {
            // Sticks are tested only when no button was found; the axes were read by GetInput
            // earlier in this frame.
            isGamepadPooled = (movement.x != 0 || movement.y != 0 || cursor.x != 0 || cursor.y != 0 || items.x != 0 || items.y != 0);
        }

        // Example: pressing a pad button in mouse and keyboard mode sets the flag on that frame
        // and keeps it set while held; on the first frame with nothing pressed, the flag is
        // cleared and SwitchToGamePad runs.
        if (waitForGamePadRelease)
        {
            if (isGamepadPooled == false)
            {
                waitForGamePadRelease = false;
                SwitchToGamePad();
            }
        }
        else
        {
            if (isGamepadPooled == true)
            {
                waitForGamePadRelease = true;
            }
        }

        // While waiting for release, the read values are zeroed so the press that triggers the
        // switch is not also acted on by the game.
        if (waitForGamePadRelease)
        {
            ClearInput();
        }

    }

    /// <summary>
    /// Resets the stick vectors and all button flags to their idle values.
    /// </summary>
    void ClearInput()
    {
        movement.x = movement.y = cursor.x = cursor.y = items.x = items.y = 0;

        fire1 = false;
        fire1Press = false;
        fire1Up = false;

        fire2 = false;
        fire2Press = false;

        fire3 = false;

        start = false;
        cancel = false;

        submit = false;
        submitPress = false;
        submitUp = false;

        back = false;

        inventory = false;
    }

    /// <summary>
    /// Any mouse button pressed this frame, or any change in mouse position since the last frame,
    /// switches to mouse and keyboard mode right away, with no wait for release.
    /// </summary>
    void CheckForKeyboardOnMouse()
    {
        // Loop through the mouse buttons
        KeyCode kc = KeyCode.None;
        // Scans the contiguous KeyCode range Mouse0 to Mouse6 and keeps the first button pressed
        // this frame.
        for (KeyCode key = KeyCode.Mouse0; key <= KeyCode.Mouse6; key++)
        {
            // Returns true during the frame the user starts pressing down the key identified by the key KeyCode enum parameter.
            if (Input.GetKeyDown(key))
            {
                kc = key;
                break;
            }
        }
        if (kc != KeyCode.None)
        {
            SwitchToMouseAndKeyboard();
        }

        if (kc != KeyCode.None || currentMousePosition != lastMousePosition)
        {
            SwitchToMouseAndKeyboard();
            return;
        }
    }

    public bool UseMouseAndKeyboard
    {
        get
        {
            return mode == InputMode.MouseAndKeyboard;
        }
    }

    public bool UseGamePad
    {
        get
        {

            return mode == InputMode.GamePad;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
    }

    /// <summary>
    /// Only toggles isEnabled; Update still handles the hint hotkey while disabled.
    /// </summary>
    public void Disable()
    {
        isEnabled = false;
    }

    public void Enable()
    {
        isEnabled = true;
    }
}
