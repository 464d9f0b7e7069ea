/*
 * Drives a gamepad help panel for the pause screen. Show slides it in from its hidden pose, and
 * Update animates the slide on unscaled time. When the panel arrives, Update notifies pauseUI and
 * hands gamepad focus to AllowedButtons. Hide, or the cancel input, slides it back out and then
 * deactivates the object. Moving focus onto the Ingame, Inventory or Menu button swaps all eleven
 * labels to the localized text for that page. visiblePos is taken from the local position in
 * Awake, so the panel must sit at its shown spot in the scene.
 */
using System;
using UnityEngine;

public class PauseUIGamePad : MonoBehaviour
{
    #region Enum Definitions
    /// <summary>
    /// Update only moves the panel in Showing and Hiding, and each of those ends by switching to
    /// Visible or Hidden.
    /// </summary>
    public enum State
    {
        Hidden,
        Showing,
        Visible,
        Hiding
    }
    /// <summary>
    /// Values index into button, and Back also indexes into AllowedButtons, so those inspector
    /// arrays must be filled in this order.
    /// </summary>
    public enum Buttons
    {
        Back,
        Ingame,
        Menu,
        Inventory
    }
    /// <summary>
    /// Member names go verbatim into localization keys through ToString, so renaming one changes
    /// the key it looks up; the order matches buttonText slots 0 to 10.
    /// </summary>
    public enum GamePadButtons
    {
        A,
        B,
        X,
        Y,
        RIGHTBUMPER,
        LEFTBUMPER,
        START,
        BACK,
        LEFTSTICK,
        RIGHTSTICK,
        DPAD
    }
    #endregion
    #region Component references
    /// <summary>
    /// The PauseUI component causing this one to have play actions
    /// </summary>
    public PauseUI pauseUI;

    /// <summary>
    /// The spirte text of the buttons
    /// </summary>
    public SpriteText[] buttonText;
    /// <summary>
    /// The buttons associated with game options
    /// </summary>
    public ButtonBase[] button;
    #endregion
    #region State management
    /// <summary>
    /// The State of this instance
    /// </summary>
    public State state;

    /// <summary>
    /// The default position of being hidden 
    /// </summary>
    private Vector3 hiddenPos;
    /// <summary>
    /// The default position of being showned
    /// </summary>
    private Vector3 visiblePos;

    #endregion

    #region Input management
    /// <summary>
    /// The allowed button list 
    /// </summary>
    public ButtonBase[] AllowedButtons;
    #endregion
    /// <summary>
    /// The time elapsed
    /// </summary>
    private float elapsed;
    #region Unity Methods
    void Awake()
    {
        this.visiblePos = transform.localPosition;
        this.hiddenPos = this.visiblePos;
        // The hidden pose keeps the visible y and z and changes only x, so the slide is purely
        // horizontal.
        this.hiddenPos.x = 200;            
        transform.position = this.hiddenPos;
        this.state = State.Hidden;        
        this.gameObject.SetActive(false);
    }
    protected void Start()
    {       
        // Back reacts to clicks, while the other three react to focus, so simply moving the
        // gamepad selection onto them relabels the panel.
        this.button[(int)Buttons.Back].OnClick += new OnButtonClick(Button_Back);
        this.button[(int)Buttons.Ingame].FocusOn+=new OnButtonClick(Button_Ingame);
        this.button[(int)Buttons.Inventory].FocusOn += new OnButtonClick(Button_Inventory);
        this.button[(int)Buttons.Menu].FocusOn += new OnButtonClick(Button_Menu);

        SetOnPosition();
    }
    public void SetOnPosition()
    {
        // This is the orthographic camera's view width in world units (twice the half-height times
        // aspect). Half of it, divided by this panel's x scale, becomes Back's local x. For
        // example, size 5 and aspect 1.6 give a width of 16 and a half of 8, so with scale 0.5 the
        // local x is 16.
        float maxX = pauseUI.cameraUI.orthographicSize * 2f * pauseUI.cameraUI.aspect;
        button[(int)Buttons.Back].transform.localPosition = new Vector3( maxX * 0.5f/ transform.localScale.x,                       
                                                                         button[(int)Buttons.Back].transform.localPosition.y,
                                                                         button[(int)Buttons.Back].transform.localPosition.z );
    }
    private void Button_Menu(InputPhase inputPhase, ButtonBase button)
    {        
        ChangeText("MENU");       
    }
    private void Button_Inventory(InputPhase inputPhase, ButtonBase button)
    {
        ChangeText("INV");              
    }
    private void Button_Ingame(InputPhase inputPhase, ButtonBase button)
    {
        ChangeText("GAME");        
    }
    private string GetLocalizationKey(string prefix, GamePadButtons button)
    {
        // For example, prefix GAME and button A give M_PADGAME_A.
        return string.Format("M_PAD{0}_{1}",prefix, button.ToString());
    }
    /// <summary>
    /// buttonText needs at least eleven entries; slot i gets the text for the GamePadButtons member
    /// at the same position.
    /// </summary>
    private void ChangeText(string prefix)
    {
        this.buttonText[0].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.A)];
        this.buttonText[1].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.B)];
        this.buttonText[2].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.X)];
        this.buttonText[3].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.Y)];
        this.buttonText[4].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.RIGHTBUMPER)];
        this.buttonText[5].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.LEFTBUMPER)];
        this.buttonText[6].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.START)];
        this.buttonText[7].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.BACK)];
        this.buttonText[8].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.LEFTSTICK)];
        this.buttonText[9].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.RIGHTSTICK)];
        this.buttonText[10].Text = Localization.current[GetLocalizationKey(prefix, GamePadButtons.DPAD)];
    }
    private void Button_Back(InputPhase inputPhase, ButtonBase button)
    {
        // Only the press phase closes the panel, so other phases of the same input do nothing.
        if (inputPhase == InputPhase.InputBegan)
        {
            if (button != null)
            {
                button.OnFocusOff();
            }
            Hide();
        }
    }
    public void OnEnter()
    {
        // Restricts gamepad navigation to this panel's buttons and starts the selection on the
        // Back entry of AllowedButtons.
        GamePadManager.Instance.Enabled = true;
        GamePadManager.Instance.AllowedButtons = this.AllowedButtons;
        GamePadManager.Instance.Current = this.AllowedButtons[(int)Buttons.Back];
    }
    public void GoBack()
    {        
    }
    /// <summary>
    /// Show the PauseUI with entering animation
    /// </summary>
    public void Show()
    {

        // Resetting elapsed restarts the lerp from zero, and snapping to hiddenPos means a show
        // begun mid-hide still starts from the hidden pose.
        this.elapsed = 0;
        gameObject.SetActive(true);
        transform.localPosition = hiddenPos;
        state = State.Showing;
        ChangeText("GAME");
        
    }
    /// <summary>
    /// Hide the PauseUI with existing animation
    /// </summary>
    public void Hide()
    {
        this.elapsed = 0;
        state = State.Hiding;
        // pauseUI hears about the hide when the slide-out starts, while OnGamePadHidden follows
        // only after the slide ends.
        pauseUI.OnPauseUIBeginHiding();
    }
    void Update()
    {
        switch (state)
        {
            case State.Visible:
                if (InputManager.AllowGamePad && Platform.InputManagerScript.cancel)
                {
                    Hide();
                }
                break;
            case State.Showing:
                // Unscaled time keeps the slide running while the game is paused; the factor 5
                // makes elapsed pass 1 after about 0.2 seconds.
                elapsed += Time.unscaledDeltaTime * 5;
                transform.localPosition = Vector3.Lerp(hiddenPos,visiblePos,elapsed);
                // Lerp already clamps t at 1, but this branch also fixes the final pose and fires
                // the arrival callbacks exactly once, because state leaves Showing.
                if (elapsed > 1)
                {
                    transform.localPosition = visiblePos;
                    state = State.Visible;
                    pauseUI.OnPauseUIVisible();
                    pauseUI.EnableTC();
                    OnEnter();
                }
                break;
            case State.Hiding:
                elapsed += Time.unscaledDeltaTime * 5;
                transform.localPosition = Vector3.Lerp(visiblePos, hiddenPos, elapsed);
                if (elapsed > 1)
                {
                    transform.localPosition = hiddenPos;
                    state = State.Hidden;
                    pauseUI.OnGamePadHidden();
                    this.gameObject.SetActive(false);
                }
                break;
        }
  
    }
    #endregion
}
