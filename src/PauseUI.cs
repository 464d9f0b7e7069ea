/*
 * Runs the in-game pause overlay as a chain of animation callbacks. The pause button calls
 * TogglePause. Each menu button first plays its click clip, and the handler hooked to that clip's
 * end starts the exit run of the current panel's buttons; when that finishes, the next panel is
 * shown (options, load/save or gamepad help). While clips run, state stays Transition so Update
 * ignores pad input; each "shown" callback sets the real state and calls EnableTC. Options edits
 * change working fields that are snapshotted on entry, written on Apply and reverted on Back or
 * unpause. An applied resolution change is then confirmed in a dialog whose countdown coroutine
 * reverts it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PauseUI : MonoBehaviour
{
    /// <summary>
    /// Values are indices into the button, player and buttonClick lists (GamePadButtonClick casts
    /// straight to int), so Gfx = 21 requires all three lists to hold at least 22 entries.
    /// </summary>
    public enum ButtonType
    {
        Continue = 0,
        Save = 1,
        Options = 2,
        Pause = 3,
        Language = 4,
        Music = 5,
        Apply = 6,
        Back = 7,
        LangChange = 8,
        LangIcon = 9,
        Hints = 10,
        Sfx = 11,
        ChangeSlot = 12,
		LoadGame = 13,
		LoadSaveBack = 14,
		ControlChange = 15,
		Control = 16,
        GamePad = 17,

        Gfx = 21,
    }

    /// <summary>
    /// Update only reacts in Main and Options; Transition is set while animations run so pad
    /// presses are ignored, and KeepResolution temporarily replaces the state saved in prevState.
    /// </summary>
    public enum PauseUIState
    {
        Transition,
        Main,
        Options,
        LoadSave,
        GamePad,
		KeepResolution
    }

    public Camera cameraUI;
    public GameObject rightButtons;
    public GameObject optionsButtons;
    public GuiLoadSave guiLoadSave;
    public Collider rayStoper;
    public Sprite pauseSprite;
    public GameObject halfFade;
    /// <summary>
    /// Indexed by ButtonType values; Initialize subscribes handlers by these fixed indices, and
    /// ButtonClick turns a pressed button back into its index with IndexOf.
    /// </summary>
    public List<Button> button;
    /// <summary>
    /// Per-button click animations, parallel to button; each action hooks its next step to the
    /// clip's end, and every handler unsubscribes itself so a later click does not run it twice.
    /// </summary>
    public AnimationPlayer[] buttonClick;
    /// <summary>
    /// Per-button show animation players, parallel to button; Play is called with small per-button
    /// offsets in 0.03 steps so a group of buttons moves one after another.
    /// </summary>
    public AnimationPlayer[] player;

    public ButtonBase musicSlider;
    public ButtonBase sfxSlider;
    public ButtonBase gfxSlider;
    /// <summary>
    /// The x positions of the first and last object bound the music slider's drag range in
    /// OnSlider, and UpdateMusicVolume activates the first musicVolume of them.
    /// </summary>
    public GameObject[] kulki;
    /// <summary>
    /// Same role as kulki for the effects volume slider.
    /// </summary>
    public GameObject[] kulkiSfx;
    /// <summary>
    /// Same role for the quality slider, whose value runs 1 to 3.
    /// </summary>
    public GameObject[] kulkiQuality;

    public GameObject hintCheckbox;
    public GameObject fullScreenCheckbox;

    public SpriteText resolutionText;

    /// <summary>
    /// Gamepad navigation set while the main pause buttons are shown; OptionsUIButtons is used for
    /// the options panel and AllowedButtonsKeepScreen for the resolution dialog, whose first entry
    /// receives focus.
    /// </summary>
    public ButtonBase[] PauseUIMainButtons;
    public ButtonBase[] OptionsUIButtons;
    public ButtonBase[] AllowedButtonsKeepScreen;

    public PauseUIGamePad pauseUIGamePad;
    private SuperGui superGui;

    public GameObject keepResolution;
    public SpriteText keepResTimer;

    PauseUIState _state = PauseUIState.Main;
    public PauseUIState state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }

    bool isPaused;
    public bool IsPaused { get { return isPaused; } }
    /// <summary>
    /// Set only by SaveEnded, so that UnPauseGame leaves halfFade on while the scene switches to
    /// the menu location.
    /// </summary>
    bool wantExit;
    /// <summary>
    /// Set by GamePadEnded and cleared when the gamepad panel is shown; StartHideOptions opens the
    /// gamepad panel instead of the main buttons while it is still set.
    /// </summary>
    bool goToGamePad = false;
    /// <summary>
    /// True between EnableTC and DisableTC; InputManagerScript_InputChanged uses it to decide
    /// whether to re-enable pad navigation after a device switch.
    /// </summary>
    protected bool tcEnabled = false;
    /// <summary>
    /// Captured just before a resolution change so that ChangeResolutionWait can restore gamepad
    /// focus once the new mode is in place.
    /// </summary>
    InputMode prevInputMode;
    /// <summary>
    /// Chooses where ChangeResolutionWait puts pad focus: the keep-resolution dialog when true, the
    /// main pause buttons when false.
    /// </summary>
    bool isKeepWindow;
    PauseUIState prevState;

    /// <summary>
    /// Index into button of the main-menu item that gets focus when the menu reappears; saved when
    /// the pad closes the menu and reset to 0 by Continue.
    /// </summary>
    protected int pauseMenuPadSelection;
    protected CursorScript.CursorMode saveCursorMode;

    /// <summary>
    /// Working copies edited in the options panel: volumes are 0 to 10 steps, quality is 1 to 3
    /// (QualitySettings level plus one), langId indexes Localization.Instance.languages and
    /// resolutionID indexes resolutions.
    /// </summary>
    int sfxVolume;
    int musicVolume;
    int quality;
    bool hints;
    int langId;
    bool noswipe;
    bool fullscreen;
    int resolutionID;

    /// <summary>
    /// Snapshots restored by RevertValues; volumes keep the stored 0 to 1 scale. SaveValues does
    /// not fill savefullscreen or saveresolutionId; StartShowOptions and Button_KeepYes set those
    /// two.
    /// </summary>
    float saveMusicVolume;
    float saveSfxVolume;
    bool saveHints;
    int saveLangId;
    bool savenoswipe;
    bool savefullscreen;
    int saveresolutionId;
    int saveQuality;

    /// <summary>
    /// Filled lazily by GetClosestResolution, with a single fallback entry when the platform
    /// reports none.
    /// </summary>
    Resolution[] resolutions;
    /// <summary>
    /// Set by ApplyValues when resolution or fullscreen differs from the snapshot, consumed by
    /// StartHideOptions and cleared by ShowResolutionChangeDialog.
    /// </summary>
    bool resolutionChange;
    int pauseMenuSelectedButtonIndex;
    /// <summary>
    /// Set by ApplyEnded and cleared by BackEnded and GamePadEnded; StartHideOptions applies when
    /// true and reverts when false.
    /// </summary>
    bool wantApply;
    /// <summary>
    /// Set when unpausing straight from the options panel so that UnPauseGame reverts the unapplied
    /// edits.
    /// </summary>
    bool wantCancelOptions;
    /// <summary>
    /// Set when unpausing from the load/save panel so that UnPauseGame deactivates that panel and
    /// its Back button.
    /// </summary>
    bool exitFromGUILoadSave;

    void Start()
    {
        superGui = cameraUI.GetComponent<SuperGui>();
        Initialize();
    }
   
    
    /// <summary>
    /// Subscribes handlers by fixed list index and resets the overlay to its unpaused look; buttons
    /// 4, 5, 11, 16 and 21 must be LinkedButton, or the casts below yield null and the assignments
    /// throw.
    /// </summary>
    public void Initialize()
    {
        button[3].gameObject.SetActive(true);
        
        // Runs before anything is hidden, so the panels are laid out for the current camera aspect
        // from the start.
        SetStartPosition();

        isPaused = false;
        rayStoper.enabled = false;
        pauseSprite.ChangeFrame("PAUSE_SPRITE", true);
        halfFade.SetActive(false);
        halfFade.GetComponent<Renderer>().enabled = true;

        button[3].OnTouchBegin += PauseButtonClick;
        
        // Main-panel, load/save and gamepad buttons all go through ButtonClick, which dispatches
        // on the button's index.
        button[ 0 ].OnTouchBegin += ButtonClick;
        button[ 1 ].OnTouchBegin += ButtonClick;
        button[ 2 ].OnTouchBegin += ButtonClick;
        button[12].OnTouchBegin += ButtonClick;
        button[ 13 ].OnTouchBegin += ButtonClick;
        button[14].OnTouchBegin += ButtonClick;
        button[ 17 ].OnTouchBegin += ButtonClick;
        
        // Music and language taps also reach ButtonClick, where index 4 returns at once because
        // language is handled through OnClick below; pad left and right step the value.
        button[4].OnTouchBegin += ButtonClick;
        button[5].OnTouchBegin += ButtonClick;
        ( button[5] as LinkedButton ).leftButtonAction = Pad_MusicLeft;
        ( button[5] as LinkedButton ).rightButtonAction = Pad_MusicRight;

        button[11].OnTouchBegin += ButtonClick;
        ( button[11] as LinkedButton ).leftButtonAction = this.Pad_SfxLeft;
        ( button[11] as LinkedButton ).rightButtonAction = this.Pad_SfxRight;

        // Quality taps bypass ButtonClick and step the value with wrap-around.
        button[21].OnTouchBegin += this.Button_GfxClick;
        ( button[21] as LinkedButton ).leftButtonAction = this.Pad_GfxLeft;
        ( button[21] as LinkedButton ).rightButtonAction = this.Pad_GfxRight;

        button[6].OnTouchBegin += ButtonClick;
        button[7].OnTouchBegin += ButtonClick;
        button[10].OnTouchBegin += HintsClick;

        // Language uses OnClick with an input phase so that the touch position can choose the
        // direction.
        button[4].OnClick += Button_LangChange;
        ( button[4] as LinkedButton ).leftButtonAction = Pad_LanguageLeft;
        ( button[4] as LinkedButton ).rightButtonAction = Pad_LanguageRight;

        // Both pad directions toggle the control mode because it has only two values.
        button[16].OnClick += Button_ControlChange;
        ( button[16] as LinkedButton ).leftButtonAction += Pad_ControlLeft;
        ( button[16] as LinkedButton ).rightButtonAction += Pad_ControlRight;


        // The options and load/save panels stay inactive until their buttons open them.
        optionsButtons.SetActive(false);

		guiLoadSave.gameObject.SetActive(false);
        SetButtonsActive(false);

        Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;
        this.keepResolution.SetActive(false);
    }

    /// <summary>
    /// A tap cycles quality 1, 2, 3, then back to 1 through the overflow path.
    /// </summary>
    void Button_GfxClick(ButtonBase button)
    {
        this.Pad_GfxRightOverflow(this.button[11], true);
    }
    /// <summary>
    /// Clamped at 1, so at quality 1 SetQuality sees no change and Apply stays as it was.
    /// </summary>
    void Pad_GfxLeft(ButtonBase btn)
    {
        float newQuality = Mathf.Clamp(quality - 1, 1, 3);
        SetQuality((int)newQuality);
    }

    /// <summary>
    /// Pad right passes overflow, so it wraps 3 to 1; the music and sfx pad-right handlers clamp
    /// instead.
    /// </summary>
    void Pad_GfxRight(ButtonBase btn)
    {
        this.Pad_GfxRightOverflow(btn, true);
    }
    /// <summary>
    /// With overflow, quality 3 becomes 4 and then wraps to 1; without it, 4 is clamped back to 3.
    /// </summary>
    void Pad_GfxRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float newQuality = quality + 1;
        if (overflow)
        {
            if (newQuality > 3)
            {
                newQuality = 1;
            }
        }
        else
        {
            newQuality = Mathf.Clamp(newQuality, 1, 3);
        }

        SetQuality((int)newQuality);
    }

    /// <summary>
    /// Only redraws the indicators and enables Apply; QualitySettings is not touched until
    /// ApplyValues, and a repeated value does nothing.
    /// </summary>
    void SetQuality(int qty)
    {
        if (quality != qty)
        {
            this.quality = qty;
            this.UpdateQuality();
            EnableApply();
        }
    }

    /// <summary>
    /// Only acts while paused. Switching to GamePad restores the saved cursor mode and arrow and
    /// re-runs EnableTC if input was enabled; any other mode saves the cursor mode, hides every
    /// cursor, disables scene input and keeps pad navigation allowed if input was enabled.
    /// </summary>
    void InputManagerScript_InputChanged(InputMode mode)
    {
        if (IsPaused)
        {
            if (mode == InputMode.GamePad)
            {
                CursorScript.Instance.mode = this.saveCursorMode;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
                if( this.tcEnabled )
                {
                    this.EnableTC();
                }
            }
            else
            {
                this.saveCursorMode = CursorScript.Instance.mode;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
                CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
                Cursor.visible = false;
                AdventureScene.Instance.DisableInput();
                if( this.tcEnabled )
                {
                    InputManager.AllowGamePad = true;
                }
            }

            // The load/save panel gets the new mode only while it is enabled.
            if (guiLoadSave.IsEnabled)
            {
                guiLoadSave.OnInputChanged(mode);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only while paused and pad navigation is allowed (EnableTC sets that), and forces
        // the cursor hidden every frame.
        if (this.IsPaused && InputManager.AllowGamePad)
        {
            CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
            Cursor.visible = false;
            switch (this.state)
            {
                case PauseUIState.Main:
                    if( Platform.InputManagerScript.start || Platform.InputManagerScript.back || Platform.InputManagerScript.cancel )
                    {
                        // Remembers the focused main button so the next pause restores focus
                        // there; IndexOf returns -1 when focus is not a Button in the list, which
                        // falls back to 0.
                        this.pauseMenuPadSelection = this.button.IndexOf(GamePadManager.Instance.Current as Button);
                        if( this.pauseMenuPadSelection < 0 )
                        {
                            this.pauseMenuPadSelection = 0;
                        }
                        ContinueGame();
                    }
                    break;
                
                case PauseUIState.Options:
                    // Start and Back are ignored in options; Cancel closes options through
                    // BackEnded without the click animation, which clears wantApply, so the edits
                    // are reverted.
                    if( Platform.InputManagerScript.start || Platform.InputManagerScript.back )
                    {
                    }
                    else if( Platform.InputManagerScript.cancel )
                    {
                        this.BackEnded(string.Empty);
                    }

                    break;
            }
        }
    }
    
    public void GamePadButtonClick(ButtonType btn)
    {
        // Lets pad code press a button by enum; the enum value is the list index.
        ButtonClick(button[(int)btn]);
    }
    
    /// <summary>
    /// Volume taps step with wrap-around and return before any click animation. Control (16)
    /// toggles and then falls through, so its click clip plays but the second switch returns at
    /// default without calling DisableTC.
    /// </summary>
    void ButtonClick(ButtonBase button)
    {
        // A ButtonBase that is not a Button casts to null and gives -1, which is logged and
        // ignored.
        int index = this.button.IndexOf(button as Button);
        if( index < 0 )
        {
            Debug.LogWarning("Unknown button pressed " + button.name, button );
            return;
        }

        switch( index )
        {
            case 11:
                this.Pad_SfxRightOverflow(this.button[11], true);
                return;

            case 5:
                this.Pad_MusicRightOverflow(this.button[5], true);
                return;

            case 4:
                // handled by Button_LangChange
                return;

            case 16:
                this.Pad_ControlRight(this.button[16]);
                break;
        }

        // Ignores a click while that button's show animation is still running, so a press in
        // mid-transition cannot start a second action.
        if (player[ index ].IsPlaying) return;

        // The click clip plays first; the chosen action runs from that clip's end callback below.
        buttonClick [ index ].Play ();

        switch (index)
        {
            case 0:
                state = PauseUIState.Transition;
                pauseMenuPadSelection = 0;
                buttonClick [0].onAnimationEnded += ContinueEnded;
                break;
            // The save happens at once; leaving to the menu waits for SaveEnded after the click
            // clip.
            case 1:
                if( AdventureScene.Exists )
                {
                    AdventureScene.Instance.SaveFromGUIExit();
                }
                buttonClick [1].onAnimationEnded += SaveEnded;
                state = PauseUIState.Transition;
                break;
            case 2:
                buttonClick [2].onAnimationEnded += OptionsEnded;
                state = PauseUIState.Transition;
                break;
            case 7:
                buttonClick [7].onAnimationEnded += BackEnded;
                state = PauseUIState.Transition;
                break;
            case 6:
                buttonClick [6].onAnimationEnded += ApplyEnded;
                state = PauseUIState.Transition;
                break;
            case 13:
                guiLoadSave.mode = GuiLoadSave.Mode.LoadGame;
                buttonClick [13].onAnimationEnded += LoadGameEnded;
                state = PauseUIState.Transition;
                break;
            // ChangeSlot shares LoadGameEnded with LoadGame; only the mode set on guiLoadSave
            // differs. Neither this case nor GamePad sets Transition here; GamePadEnded sets it
            // later.
            case 12:
                guiLoadSave.mode = GuiLoadSave.Mode.ChangeSlot;
                buttonClick [12].onAnimationEnded += LoadGameEnded;
                break;
            case 14:
                buttonClick [14].onAnimationEnded += LoadSaveBackEnded;
                state = PauseUIState.Transition;
                break;
            case 17:
                buttonClick [17].onAnimationEnded += GamePadEnded;
                break;
            default:
                return;
                
        }
        // Input stays off until the next panel's shown callback calls EnableTC.
        DisableTC();
    }

    void ContinueEnded(string clipName)
    {
        buttonClick [0].onAnimationEnded -= ContinueEnded;
        ContinueGame();
    }
    /// <summary>
    /// EnableTC first sets pad navigation back on, and UnPauseButton then disables input for the
    /// exit animation.
    /// </summary>
    void ContinueGame()
    {
        EnableTC();
        UnPauseButton();
    }

    /// <summary>
    /// wantExit is set before UnPauseButton so that UnPauseGame keeps the half fade when it runs
    /// after the exit animation.
    /// </summary>
    void SaveEnded(string clipName)
    {
        wantExit = true;
        buttonClick [1].onAnimationEnded -= SaveEnded;
        
        AdventureScene.Instance.EnableInput();
        UnPauseButton();
        
        // The menu location is requested right away, while the pause buttons are still animating
        // out.
        AdventureScene.Instance.SetLocation(Location.Menu);
        DisableTC();
    }

    /// <summary>
    /// Focus and the allowed set are cleared so the pad cannot move between buttons that are
    /// leaving.
    /// </summary>
    void OptionsEnded(string clipName)
    {
        state = PauseUIState.Transition;
        GamePadManager.Instance.Current = null;
        GamePadManager.Instance.AllowedButtons = null;
        buttonClick[2].onAnimationEnded -= OptionsEnded;
        
        player[2].Play("button_show", button[2].GetComponent<Animation>()["button_show"].length);
        player[1].Play("button_show", button[1].GetComponent<Animation>()["button_show"].length + 0.03f);
        player[12].Play("button_show", button[12].GetComponent<Animation>()["button_show"].length + 0.06f);
        player[13].Play("button_show", button[13].GetComponent<Animation>()["button_show"].length + 0.09f);
        player[0].Play("button_show", button[0].GetComponent<Animation>()["button_show"].length + 0.12f);
        player[17].Play("button_show", button[17].GetComponent<Animation>()["button_show"].length);
        
        // The options panel appears only after player[0] finishes, through StartShowOptions.
        player[0].onAnimationEnded += StartShowOptions;
        DisableTC();
    }

    /// <summary>
    /// Also called directly from Update with an empty name; removing a handler that was never added
    /// is a no-op in C#, so that path is harmless.
    /// </summary>
    void BackEnded(string clipName)
    {
        buttonClick[7].onAnimationEnded -= BackEnded;
        wantApply = false;
        CloseOptions();
    }

    void ApplyEnded(string clipName)
    {
        buttonClick [6].onAnimationEnded -= ApplyEnded;
        wantApply = true;
        CloseOptions();
    }

    /// <summary>
    /// Both possible subscriptions are removed because either LoadGame or ChangeSlot may have added
    /// this handler.
    /// </summary>
    void LoadGameEnded(string clipName)  
    {
        if (DebuggerLog.SaveGameSystem) Debug.Log("LOADGAME");
        buttonClick[13].onAnimationEnded -= LoadGameEnded;
        buttonClick[12].onAnimationEnded -= LoadGameEnded;
        
        player[2].Play("button_show", button[2].GetComponent<Animation>()["button_show"].length);
        player[1].Play("button_show", button[1].GetComponent<Animation>()["button_show"].length + 0.03f);
        player[12].Play("button_show", button[12].GetComponent<Animation>()["button_show"].length + 0.06f);
        player[13].Play("button_show", button[13].GetComponent<Animation>()["button_show"].length + 0.09f);
        player[0].Play("button_show", button[0].GetComponent<Animation>()["button_show"].length + 0.12f);
        player[17].Play("button_show", button[17].GetComponent<Animation>()["button_show"].length);

        player[0].onAnimationEnded += StartShowLoadGameSlot;
        DisableTC();
    }

    /// <summary>
    /// The panel is activated before RescanSaveGamesInfo so the rescan works on a live object;
    /// state becomes LoadSave only after the Back button's show clip ends.
    /// </summary>
    void StartShowLoadGameSlot(string clipName)
    {
        GamePadManager.Instance.Current = null;
        GamePadManager.Instance.AllowedButtons = null;

        player[0].onAnimationEnded -= StartShowLoadGameSlot;

        guiLoadSave.gameObject.SetActive(true);
        guiLoadSave.RescanSaveGamesInfo();
        button[14].SetActive(true);
        player[14].Play("button_show", 0);
        guiLoadSave.MoveIn();
        player[14].onAnimationEnded += OnLoadSaveBackVisible;
    }

    void OnLoadSaveBackVisible(string clipName)
    {
        if (DebuggerLog.SaveGameSystem) Debug.Log("LOADSAVE VISIBLE");
        player[14].onAnimationEnded -= OnLoadSaveBackVisible;
        EnableTC();
        state = PauseUIState.LoadSave;
    }

    /// <summary>
    /// Takes the same route as the load/save Back button and ends on the main pause buttons.
    /// </summary>
    public void BackToOptionsFromLoadSave()
    {
        this.LoadSaveBackEnded(string.Empty);
    }
    /// <summary>
    /// If guiLoadSave.ShouldClose returns false, the panel stays open and input is simply
    /// re-enabled; otherwise the Back button animates out, the panel moves out and the main menu
    /// follows.
    /// </summary>
    void LoadSaveBackEnded(string clipName)
    {
        buttonClick[14].onAnimationEnded -= LoadSaveBackEnded;

        if (!guiLoadSave.ShouldClose())
        {
            EnableTC();
            return;
        }

        player[14].Play("button_show", button[14].GetComponent<Animation>()["button_show"].length);
        guiLoadSave.MoveOut();
        player[14].onAnimationEnded += ShowPauseMenuAfterLoadSave;
        
    }

    /// <summary>
    /// The panel and its Back button are deactivated only after the move-out clip ends; pad focus
    /// goes to the Load Game button, and state returns to Main once player[2] finishes.
    /// </summary>
    void ShowPauseMenuAfterLoadSave(string clipName)
    {
        player[14].onAnimationEnded -= ShowPauseMenuAfterLoadSave;

        button[14].SetActive(false);
        guiLoadSave.gameObject.SetActive(false);
        
        player[0].Play("button_show");
        player[13].Play("button_show", -0.03f);
        player[12].Play("button_show", -0.06f);
        player[1].Play("button_show", -0.09f);
        player[2].Play("button_show", -0.12f);
        player[17].Play("button_show", -0.12f);
        
        player[2].onAnimationEnded += ButtonShownFromLoadSavePath;
        GamePadManager.Instance.Current = button[13];
        GamePadManager.Instance.AllowedButtons = PauseUIMainButtons;
    }

    void ButtonShownFromLoadSavePath(string clipName)
    {
        player[2].onAnimationEnded -= ButtonShownFromLoadSavePath;
        this.EnableTC();
        state = PauseUIState.Main;
    }

    /// <summary>
    /// Runs the exit animation for every options button; when player[7] finishes, StartHideOptions
    /// decides between applying and reverting.
    /// </summary>
    void CloseOptions()
    {
        player[4].Play("button_show", button[4].GetComponent<Animation>()["button_show"].length + 0.04f);
        player[5].Play("button_show", button[5].GetComponent<Animation>()["button_show"].length + 0.06f);
        player[11].Play("button_show", button[11].GetComponent<Animation>()["button_show"].length + 0.08f);
        player[21].Play("button_show", button[21].GetComponent<Animation>()["button_show"].length + 0.1f);
        player[10].Play("button_show", button[10].GetComponent<Animation>()["button_show"].length + 0.12f);
        player[16].Play("button_show", button[10].GetComponent<Animation>()["button_show"].length + 0.14f);
        player[6].Play("button_show", button[6].GetComponent<Animation>()["button_show"].length + 0.18f);
        player[7].Play("button_show", button[7].GetComponent<Animation>()["button_show"].length + 0.2f);

        player[7].onAnimationEnded += StartHideOptions;
        DisableTC();
    }

    /// <summary>
    /// wantApply is cleared so a later StartHideOptions reverts rather than applies; the help panel
    /// is shown from player[17]'s end.
    /// </summary>
    void GamePadEnded(string clipName)
    {
        buttonClick[17].onAnimationEnded -= GamePadEnded;
        goToGamePad = true;
        wantApply = false;
        state = PauseUIState.Transition;
        GamePadManager.Instance.Current = null;
        GamePadManager.Instance.AllowedButtons = null;

        player[2].Play("button_show", button[2].GetComponent<Animation>()["button_show"].length);
        player[1].Play("button_show", button[1].GetComponent<Animation>()["button_show"].length + 0.03f);
        player[12].Play("button_show", button[12].GetComponent<Animation>()["button_show"].length + 0.06f);
        player[13].Play("button_show", button[13].GetComponent<Animation>()["button_show"].length + 0.09f);
        player[0].Play("button_show", button[0].GetComponent<Animation>()["button_show"].length + 0.12f);
        player[17].Play("button_show", button[17].GetComponent<Animation>()["button_show"].length);

        player[17].onAnimationEnded += StartShowGamepadHint;
        DisableTC();
    }

    /// <summary>
    /// Hands control to pauseUIGamePad; the public On methods at the end of this class are the ways
    /// back.
    /// </summary>
    void StartShowGamepadHint(string clipName)
    {
        player[17].onAnimationEnded -= StartShowGamepadHint;
        goToGamePad = false;
        pauseUIGamePad.Show();
    }
    /// <summary>
    /// SaveValues must snapshot the stored prefs before GetValues loads the working copies, so both
    /// start equal and Apply begins disabled; resolution and fullscreen are snapshotted here
    /// because SaveValues does not cover them.
    /// </summary>
    void StartShowOptions(string clipName)
    {
        player[0].onAnimationEnded -= StartShowOptions;

        optionsButtons.SetActive(true);
        rightButtons.SetActive(false);
        SaveValues();
        GetValues();
        savefullscreen = fullscreen;
        saveresolutionId = resolutionID;
        UpdateOptionsGUI();
        EnableApply( false );
        
        player[4].Play("button_show", -0.04f);
        player[5].Play("button_show", -0.06f);
        player[11].Play("button_show", -0.08f);
        player[21].Play("button_show", -0.1f);
        player[10].Play("button_show", -0.12f);
        player[16].Play("button_show", -0.14f);
        player[6].Play("button_show", -0.18f);
        player[7].Play("button_show", -0.20f);
        
        player[7].onAnimationEnded += OptionsButtonShown;
        // Pad focus starts on the language button and is limited to the options set.
        GamePadManager.Instance.Current = button[4];
        GamePadManager.Instance.AllowedButtons = OptionsUIButtons;
    }

    /// <summary>
    /// Calls SetEnable only when the requested state differs from the current one.
    /// </summary>
    void EnableApply( bool state = true )
    {
        if( state == this.button[6].IsButtonEnabled )
        {
            return;
        }
        button[6].SetEnable( state );
    }

    void OptionsButtonShown(string clipName)
    {
        state = PauseUIState.Options;
        player[7].onAnimationEnded -= OptionsButtonShown;
        EnableTC();
    }
    /// <summary>
    /// Only mouse-and-keyboard input disables scene input here; the pad-navigation flag is left as
    /// it is.
    /// </summary>
    public void DisableTC()
    {
        tcEnabled = false;
        if (Platform.InputManagerScript.UseMouseAndKeyboard)
        {
            AdventureScene.Instance.DisableInput();
        }
    }
    /// <summary>
    /// Pointer hits go to the pause camera data, and pad navigation is always allowed, which is
    /// what lets Update act on pad presses.
    /// </summary>
    public void EnableTC()
    {
        tcEnabled = true;
        if (Platform.InputManagerScript.UseMouseAndKeyboard)
        {
            TraceCollider.Instance.cameras = AdventureScene.Instance.pauseCameraData;
        }
        InputManager.AllowGamePad = true;
    }
    /// <summary>
    /// Only the working copy and checkbox change; the value is stored by ApplyValues.
    /// </summary>
    void HintsClick(ButtonBase button)
    {
        hints = !hints;
        UpdateHints();
        EnableApply(true);
    }

    /// <summary>
    /// Toggles the working fullscreen flag and checkbox; ApplyValues compares it with
    /// savefullscreen to decide whether a resolution change follows.
    /// </summary>
    void FullScreenClick(ButtonBase button)
    {
        fullscreen = !fullscreen;
        UpdateFullScreen();
        EnableApply(true);
    }

    void Button_ResChange(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
    }

    /// <summary>
    /// Steps the working resolution index; nothing is applied until Apply and the hide of the
    /// options panel.
    /// </summary>
    void Pad_ResChangeLeft(ButtonBase btn)
    {
        ResolutionChange(false);
    }
    void Pad_ResChangeRight(ButtonBase btn)
    {
        ResolutionChange(true);
    }

    /// <summary>
    /// Accepting makes the current mode the new snapshot, so a later revert returns here;
    /// fullscreen is read from Screen rather than from the requested flag.
    /// </summary>
    void Button_KeepYes(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        savefullscreen = Screen.fullScreen;
        saveresolutionId = resolutionID;
        fullscreen = savefullscreen;
        HideResolutionChangeDialog();
    }

    /// <summary>
    /// Declining restores the snapshot before closing the dialog.
    /// </summary>
    void Button_KeepNo(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        RevertResolution();
        HideResolutionChangeDialog();
    }

    /// <summary>
    /// Wraps at both ends: with 5 resolutions, index 4 moving right becomes 0, and index 0 moving
    /// left becomes 4.
    /// </summary>
    void ResolutionChange(bool right)
    {
        if (right)
        {
            resolutionID += 1;
            if (resolutionID == resolutions.Length)
            {
                resolutionID = 0;
            }
        }
        else
        {
            resolutionID -= 1;
            if (resolutionID < 0)
            {
                resolutionID = resolutions.Length - 1;
            }
        }
        EnableApply(true);
    }

    void ResChanged_onAnimationEnded(string name)
    {
    }

    /// <summary>
    /// Tapping to the right of the language label (button[8]) selects the next language, and
    /// tapping to its left the previous one.
    /// </summary>
    void Button_LangChange(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        this.LanguageChange( (TraceCollider.Instance.Hit.point.x > button[8].transform.position.x) );
    }

    /// <summary>
    /// Wraps like ResolutionChange. The label and flag change mid-animation: lang_change ends,
    /// UpdateLang runs, then lang_change2 plays. A running label clip is stopped first so rapid
    /// presses restart it.
    /// </summary>
    void LanguageChange(bool right)
    {
        Debug.Log("LANGCHANGE " + right);
        if (right)
        {
            langId += 1;
            if (langId == Localization.Instance.languages.Length)
            {
                langId = 0;
            }
        }
        else
        {
            langId -= 1;
            if (langId < 0)
            {
                langId = Localization.Instance.languages.Length - 1;
            }
        }
        EnableApply(true);
        
        if (player[8].IsPlaying) player[8].StopAnimation();
        player[8].onAnimationEnded += LangChanged_onAnimationEnded;
        player[8].Play("lang_change");
        player[9].onAnimationEnded += LangIcon_onAnimationEnded;
        player[9].Play("flag_change");
    }

    void Pad_LanguageLeft(ButtonBase btn)
    {
        this.LanguageChange(false);
    }

    void Pad_LanguageRight(ButtonBase btn)
    {
        this.LanguageChange(true);
    }

    void Pad_ControlLeft( ButtonBase btn )
    {
        this.Button_ControlChange( InputPhase.InputBegan, btn );
    }

    void Pad_ControlRight( ButtonBase btn )
    {
        this.Button_ControlChange( InputPhase.InputBegan, btn );
    }

    /// <summary>
    /// The label swap happens on player[15] (the ControlChange text) even though the press comes
    /// from the Control button (16).
    /// </summary>
    void Button_ControlChange( InputPhase inputPhase, ButtonBase btn )
    {
        if (inputPhase != InputPhase.InputBegan) return;
        noswipe = !noswipe;
        EnableApply(true);

        if (player[15].IsPlaying) player[15].StopAnimation();
        player[15].onAnimationEnded += ControlChanged_onAnimationEnded;
        player[15].Play("lang_change");
    }
    /// <summary>
    /// Swaps the label between the two halves of the change animation, the same way LanguageChange
    /// does.
    /// </summary>
    void ControlChanged_onAnimationEnded(string name)
    {
        player[15].onAnimationEnded -= ControlChanged_onAnimationEnded;
        UpdateControl();
        player[15].Play("lang_change2");
    }

    void LangIcon_onAnimationEnded(string name)
    {
        player[9].onAnimationEnded -= LangIcon_onAnimationEnded;
        player[9].Play("flag_change2");
    }

    void LangChanged_onAnimationEnded(string name)
    {
        player[8].onAnimationEnded -= LangChanged_onAnimationEnded;
        UpdateLang();
        player[8].Play("lang_change2");
    }

    /// <summary>
    /// Maps a language index to a sprite frame by a fixed offset: langId 0 gives frame 9, langId 3
    /// gives frame 12.
    /// </summary>
    public static int GetSuperGUIFrameFromLanguagueId(int langId)
    {
        return 9 + langId;
    }

    /// <summary>
    /// RevertValues restores the stored settings and live volumes; the widgets are then redrawn
    /// from the working fields.
    /// </summary>
    void CancelOptions()
    {
        RevertValues();
        UpdateOptionsGUI();
    }

    /// <summary>
    /// ApplyValues writes the working fields, and SaveValues then re-snapshots from the prefs just
    /// written, so a later revert returns to the applied values.
    /// </summary>
    void ApplyOptions()
    {
        ApplyValues();
        SaveValues();
        UpdateOptionsGUI();
    }

    void UpdateOptionsGUI()
    {
        UpdateMusicVolume();
        UpdateSfxVolume();
        UpdateLang();
        UpdateHints();
        UpdateFullScreen();
        UpdateQuality();
        UpdateRes();
        UpdateControl();
    }

    void UpdateHints()
    {
        hintCheckbox.SetActive(hints);
    }



    /// <summary>
    /// The text key is built from the language suffix, with an empty suffix falling back to "_EN";
    /// for a suffix "_DE" the key is "M_Lang_DE".
    /// </summary>
    void UpdateLang()
    {
        string format = "M_Lang{0}";
		string suffix = Localization.Instance.languages[langId].suffix;
		if (string.IsNullOrEmpty(suffix)) suffix = "_EN";
        button[8].text.Text = Localization.current[string.Format( format, suffix )];

        button[9].background.GetComponent<Sprite>().ChangeFrame2( GetSuperGUIFrameFromLanguagueId(langId), Vector3.zero, true );
    }

    void UpdateFullScreen()
    {
        fullScreenCheckbox.SetActive(fullscreen);
    }

    /// <summary>
    /// Guards against resolutions not being loaded yet or the index being out of range; for a 1920
    /// by 1080 entry the label reads "1920x1080".
    /// </summary>
    void UpdateRes()
    {
        if (resolutions == null || resolutionID < 0 || resolutionID >= resolutions.Length) return;
        resolutionText.Text = string.Format("{0}x{1}", resolutions[resolutionID].width, resolutions[resolutionID].height);
    }

    void UpdateControl()
    {
        // noswipe true shows the "M_Touch" text, false shows "M_Swipe".
        button[15].text.Text = Localization.current[noswipe ? "M_Touch" : "M_Swipe"];
    }
    
    /// <summary>
    /// Applying or reverting happens first, because applying computes resolutionChange; then
    /// exactly one follows: the gamepad panel, the new resolution with its keep dialog, or the main
    /// pause buttons.
    /// </summary>
    void StartHideOptions( string clipName )
    {
        player[7].onAnimationEnded -= StartHideOptions;
        
        this.optionsButtons.SetActive(false);
        this.rightButtons.SetActive(true);

        if( this.wantApply )
        {
            this.wantApply = false;
            this.ApplyOptions();
        }
        else
        {
            this.CancelOptions();
        }
        if( this.goToGamePad )
        {
            this.goToGamePad = false;
            this.pauseUIGamePad.Show();
        }
        else if (this.resolutionChange)
        {
            this.ChangeResolution(this.resolutions[this.resolutionID], this.fullscreen, true);
            this.ShowResolutionChangeDialog();
        }
        else
        {
            this.ShowMainOptions();
        }
    }

    /// <summary>
    /// Screen.SetResolution is requested first; the coroutine is started by name, and the input
    /// mode captured here decides later focus.
    /// </summary>
    public void ChangeResolution(Resolution res, bool isFull, bool isKeep)
    {
        Screen.SetResolution(res.width, res.height, isFull);
        this.prevInputMode = InputManager.mode;
        this.isKeepWindow = isKeep;

        this.StartCoroutine("ChangeResolutionWait", res);
    }

    /// <summary>
    /// Waits one frame because Unity carries out a resolution switch at the end of the frame, so
    /// Screen and camera values read afterwards reflect the new mode.
    /// </summary>
    IEnumerator ChangeResolutionWait(Resolution res)
    {
        yield return null;

        // The actual fullscreen flag is read back rather than the requested one.
        bool isFullscreen = Screen.fullScreen;
        CameraCourtains.Instance.OnResolutionChanged(res, isFullscreen);

        // Every loaded SmallResizer is found and told the new size.
        SmallResizer[] resizers = FindObjectsOfType(typeof(SmallResizer)) as SmallResizer[];
        for (int i=0; i<resizers.Length; i++)
		{
            resizers[i].OnResolutionChnaged(res, isFullscreen);
		}

        AdventureScene.Instance.OnResolutionChanged(res, isFullscreen);
        this.superGui.OnResolutionChanged(res, isFullscreen);

        // Pad focus is restored only if the pad was in use before the switch; SwitchToGamePad runs
        // first so focus is set in pad mode.
        if (this.prevInputMode == InputMode.GamePad)
        {
            Platform.InputManagerScript.SwitchToGamePad();
            if (this.isKeepWindow)
            {
                GamePadManager.Instance.AllowedButtons = AllowedButtonsKeepScreen;
                GamePadManager.Instance.Current = AllowedButtonsKeepScreen[0];
            }
            else
            {
                GamePadManager.Instance.AllowedButtons = PauseUIMainButtons;
                GamePadManager.Instance.Current = this.button[this.pauseMenuPadSelection];
            }
        }
    }

    /// <summary>
    /// Recomputes the overlay layout from the new camera aspect and moves the gamepad panel to its
    /// position.
    /// </summary>
    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        this.SetStartPosition();
        this.pauseUIGamePad.SetOnPosition();
    }

    /// <summary>
    /// The flag is cleared so the change is not repeated, and the countdown is stopped before it
    /// starts so only one runs; the state saved here is restored by HideResolutionChangeDialog or
    /// RevertResolution.
    /// </summary>
    void ShowResolutionChangeDialog()
    {
        this.resolutionChange = false;
        this.keepResolution.SetActive(true);

        this.StopCoroutine("KeepResolutionTimer");
        this.StartCoroutine("KeepResolutionTimer");


        this.EnableTC();

        this.prevState = this.state;

        this.state = PauseUIState.KeepResolution;
    }

    /// <summary>
    /// Used after Yes or No; the countdown is stopped so it cannot revert after the player has
    /// chosen.
    /// </summary>
    void HideResolutionChangeDialog()
    {
        this.keepResolution.SetActive(false);
        this.StopCoroutine("KeepResolutionTimer");

        this.state = this.prevState;
        this.DisableTC();

        this.ShowMainOptions();
    }

    /// <summary>
    /// Uses unscaled time so Time.timeScale does not slow it. Starting at t = 100 the label shows
    /// 10, after t &gt; 101 it shows 9, and after t &gt; 110 it shows 0 and reverts; each target is
    /// measured from the start, so frame timing does not add up.
    /// </summary>
    IEnumerator KeepResolutionTimer()
    {
        float timeNow = Time.unscaledTime;
        int seconds = 0;
        float nextSecond = timeNow + seconds + 1;
        this.keepResTimer.Text = (10 - seconds).ToString();
        while (true)
        {
            yield return 0;
            if (Time.unscaledTime > nextSecond)
            {
                ++seconds;
                nextSecond = timeNow + seconds + 1;
                this.keepResTimer.Text = (10 - seconds).ToString();
                if (seconds >= 10)
                {
                    this.RevertResolution();
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the saved resolution from its index and passes isKeep false, so pad focus returns
    /// to the main pause buttons once the switch settles.
    /// </summary>
    void RevertResolution()
    {
        Resolution res = new Resolution();
        res.width = this.resolutions[this.saveresolutionId].width;
        res.height = this.resolutions[this.saveresolutionId].height;
        res.refreshRate = this.resolutions[this.saveresolutionId].refreshRate;

        this.keepResolution.SetActive(false);
        this.ChangeResolution(res, this.savefullscreen, false);

        this.state = this.prevState;
        this.DisableTC();
        this.ShowMainOptions();
    }

    /// <summary>
    /// Shows the main pause buttons, not the options panel; ButtonShown sets Main once player[2]
    /// finishes.
    /// </summary>
    void ShowMainOptions()
    {
        this.player[0].Play("button_show");
        this.player[13].Play("button_show", -0.03f);
        this.player[12].Play("button_show", -0.06f);
        this.player[1].Play("button_show", -0.09f);
        this.player[2].Play("button_show", -0.12f);
        this.player[17].Play("button_show", -0.09f);
        
        this.player[2].onAnimationEnded += ButtonShown;
        GamePadManager.Instance.Current = button[this.pauseMenuPadSelection];
    }

    void PauseButtonClick(ButtonBase button)
    {
        TogglePause(false);
    }
    
    /// <summary>
    /// The pause button always calls this with immediate false, so it animates.
    /// </summary>
    public void TogglePause( bool immediate = false )
    {
        if (isPaused)
        {
            UnPauseButton(immediate);
        }
        else
        {
            PauseGame(immediate);
        }
    }
    
    /// <summary>
    /// Refreshes the gamepad label and language name for the stored language, pauses the scene and
    /// shows the main buttons either at once or with a staggered animation.
    /// </summary>
    void PauseGame( bool immediate )
    {
        this.button[17].text.Text = Localization.current["M_GamePad"];

        isPaused = true;
        rayStoper.enabled = true;
        pauseSprite.ChangeFrame("PLAY_SPRITE", true);
        halfFade.SetActive(true);

        langId = ViolettPlayerPrefs.LanguageID;
        button[8].text.Text = Localization.Instance.languages[langId].name;

        this.button[14].SetActive(false);

        AdventureScene.Instance.PauseGame();
        DisableTC();
        SetButtonsActive(true);


        this.button[1].SetEnable(true);

        // The immediate path enables input and enters Main at once; the animated path stays in
        // Transition until ButtonShown.
        if (immediate)
        {
            this.player[ 0 ].Play("button_show", 1f);
            this.player[13].Play("button_show", 1f);
            this.player[12].Play("button_show", 1f);
            this.player[ 1 ].Play("button_show", 1f);
            this.player[ 2 ].Play("button_show", 1f);
            this.player[17].Play("button_show", 1f);
            this.EnableTC();
            state = PauseUIState.Main;
        }
        else
        {
            this.player[ 0 ].Play("button_show");
            this.player[13].Play("button_show", -0.03f);
            this.player[12].Play("button_show", -0.06f);
            this.player[ 1 ].Play("button_show", -0.09f);
            this.player[ 2 ].Play("button_show", -0.12f);
            this.player[17].Play("button_show", -0.12f);
            this.player[ 2 ].onAnimationEnded += ButtonShown;
            state = PauseUIState.Transition;
        }
        // The cursor stops taking pad input while the menu owns the pad; UnPauseButton gives it
        // back.
        CursorScript.Instance.CanUseGamePad = false;

        GamePadManager.Instance.Current = this.button[this.pauseMenuPadSelection];

        // Saved so UnPauseGame can put the cursor back as it was.
        this.saveCursorMode = CursorScript.Instance.mode;

        if (this.superGui.IsBusyIcon)
        {
            this.superGui.UnlockBusyCursor(true);
        }
        {
            if (Platform.InputManagerScript.UseGamePad)
            {
                this.saveCursorMode = CursorScript.Instance.mode;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
                CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
                CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
                AdventureScene.Instance.DisableInput();
            }
        }

        // Slider drag handlers are attached while paused; UnPauseButton detaches the music and sfx
        // ones.
        this.musicSlider.OnDrag += OnSlider;
        this.sfxSlider.OnDrag += OnSlider;
        this.gfxSlider.OnDrag += OnGfxSlider;

    }
    /// <summary>
    /// Maps the drag x between the first and last quality indicator to 1 to 3: with start 0 and end
    /// 2, x 1 gives 0.5 times 3, which is 1.5 and rounds to 2; x 0.2 gives 0.3, clamped to 1; x 1.8
    /// gives 2.7, which rounds to 3.
    /// </summary>
    public void OnGfxSlider(Vector3 position, ButtonBase button)
    {
        float newQuality;
        GameObject[] list = this.kulkiQuality;
        float start = list[0].transform.position.x;
        float end = list[list.Length - 1].transform.position.x;

        if (position.x < start)
        {
            newQuality = 1;
        }
        else if (position.x > end)
        {
            newQuality = 3;
        }
        else
        {
            newQuality = (position.x - start) / (end - start);
            newQuality = Mathf.Clamp((newQuality * 3), 1, 3);
        }

        int thresholdId = Mathf.RoundToInt(newQuality);
        this.SetQuality(thresholdId);
    }

    /// <summary>
    /// Maps the drag x to 0 to 10 volume steps, rounding up so any drag past the start gives at
    /// least 1: with start 0 and end 9, x 4 gives 4.44 and then 5. Left of the start gives 0 and
    /// right of the end gives 10.
    /// </summary>
    public void OnSlider(Vector3 position, ButtonBase button)
    {
        float newVolume;
        // Any slider other than the music one reads the sfx indicators.
        GameObject[] list = button == this.musicSlider ? kulki : kulkiSfx;
        float start = list[0].transform.position.x;
        float end = list[list.Length - 1].transform.position.x;

        if (position.x < start)
        {
            newVolume = 0;
        }
        else if (position.x > end)
        {
            newVolume = 10;
        }
        else
        {
            newVolume = (position.x - start) / (end - start);
            newVolume = Mathf.Clamp(Mathf.Ceil(newVolume * 10), 0, 10);
        }

        if (button == this.musicSlider)
        {
            SetMusicVolume((int)newVolume);
        }
        else if (button == this.sfxSlider)
        {
            SetSfxVolume((int)newVolume);
        }
    }

    /// <summary>
    /// Clamped, so pressing left at 0 stays at 0; a tap instead goes through the overflow path and
    /// wraps 10 to 0.
    /// </summary>
    void Pad_MusicLeft(ButtonBase btn)
    {
        float newVolume = Mathf.Clamp(musicVolume - 1, 0, 10);
        SetMusicVolume((int)newVolume);
    }

    void Pad_MusicRight(ButtonBase btn)
    {
        this.Pad_MusicRightOverflow(btn);
    }

    void Pad_MusicRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float newVolume = musicVolume + 1;
        if (overflow)
        {
            if (newVolume > 10)
            {
                newVolume = 0;
            }
        }
        else
        {
            newVolume = Mathf.Clamp(newVolume, 0, 10);
        }

        SetMusicVolume((int)newVolume);
    }

    void Pad_SfxLeft(ButtonBase btn)
    {
        float newVolume = Mathf.Clamp(sfxVolume - 1, 0, 10);
        SetSfxVolume((int)newVolume);
    }

    void Pad_SfxRight(ButtonBase btn)
    {
        this.Pad_SfxRightOverflow(btn);
    }
    void Pad_SfxRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float newVolume = sfxVolume + 1;
        if (overflow)
        {
            if (newVolume > 10)
            {
                newVolume = 0;
            }
        }
        else
        {
            newVolume = Mathf.Clamp(newVolume, 0, 10);
        }

        SetSfxVolume((int)newVolume);
    }

    /// <summary>
    /// The first musicVolume indicators are active: volume 3 shows kulki[0] to kulki[2].
    /// </summary>
    void UpdateMusicVolume()
    {
        for (int i = 0; i < kulki.Length; ++i)
        {
            kulki[i].SetActive((i < musicVolume));
        }
    }

    /// <summary>
    /// Quality 2 shows the first two indicators.
    /// </summary>
    void UpdateQuality()
    {
        for (int i = 0; i < this.kulkiQuality.Length; ++i)
        {
            this.kulkiQuality[i].SetActive((i < this.quality));
        }
    }

    void UpdateSfxVolume()
    {
        for (int i = 0; i < kulkiSfx.Length; ++i)
        {
            kulkiSfx[i].SetActive((i < sfxVolume));
        }
    }
    /// <summary>
    /// Stores the 0 to 10 step as a 0 to 1 value, the same scale ApplyValues and GetValues use.
    /// </summary>
    void SaveMusicVolume()
    {
        ViolettPlayerPrefs.MusicVolume = musicVolume / 10.0f;
    }

    void SaveSfxVolume()
    {
        ViolettPlayerPrefs.SfxVolume = sfxVolume * 0.1f;
    }

    /// <summary>
    /// Stored volumes are scaled by 10 and rounded up (0.75 gives 7.5, then 8); quality is made
    /// 1-based; the language comes from the current localization rather than from prefs.
    /// </summary>
    public void GetValues()
    {
        musicVolume = Mathf.CeilToInt(ViolettPlayerPrefs.MusicVolume * 10);
        sfxVolume = Mathf.CeilToInt(ViolettPlayerPrefs.SfxVolume * 10);
        hints = ViolettPlayerPrefs.AllowHelpHints;
        langId = Localization.current.languageId;
        noswipe = ViolettPlayerPrefs.NoSwipe;
        resolutionID = GetClosestResolution();
        fullscreen = Screen.fullScreen;
        quality = QualitySettings.GetQualityLevel() + 1;
    }

    /// <summary>
    /// Picks the listed resolution with the smallest summed width and height difference to the
    /// current screen: for 1366 by 768, 1280 by 720 scores 134 and 1600 by 900 scores 366, so 1280
    /// by 720 wins. On a tie the earlier entry is kept.
    /// </summary>
    public int GetClosestResolution()
    {
        if (resolutions == null)
        {
            resolutions = Screen.resolutions;
            if (resolutions == null || resolutions.Length == 0)
            {
                resolutions = new Resolution[1] {new Resolution(){width = 1024, height = 1024, refreshRate = 0 }};
            }
        }
        
        int id = 0;
        int minDiff = Mathf.Abs(resolutions[0].width - Screen.width) + Mathf.Abs(resolutions[0].height - Screen.height);
        for (int i = 1; i < resolutions.Length; ++i)
        {
            int diff = Mathf.Abs(resolutions[i].width - Screen.width) + Mathf.Abs(resolutions[i].height - Screen.height);
            if (diff < minDiff)
            {
                id = i;
                minDiff = diff;
            }
            
        }

        return id;
    }

    /// <summary>
    /// Captures the stored values before editing; fullscreen and resolution are captured
    /// separately.
    /// </summary>
    public void SaveValues()
    {
        saveMusicVolume = ViolettPlayerPrefs.MusicVolume;
        saveSfxVolume = ViolettPlayerPrefs.SfxVolume;
        saveHints = ViolettPlayerPrefs.AllowHelpHints;
        saveLangId = Localization.current.languageId;
        savenoswipe = ViolettPlayerPrefs.NoSwipe;
        saveQuality = QualitySettings.GetQualityLevel() + 1;
    }

    /// <summary>
    /// resolutionChange is computed before anything is written. The prefs are written in one commit
    /// group, the language changes only when it differs, and quality goes back to 0-based; scene
    /// quality is adjusted only when it differs from the snapshot.
    /// </summary>
    public void ApplyValues()
    {
        resolutionChange = (saveresolutionId != resolutionID || savefullscreen != fullscreen);
        
        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.AllowHelpHints = hints;
        ViolettPlayerPrefs.MusicVolume = musicVolume * 0.1f;
        ViolettPlayerPrefs.SfxVolume = sfxVolume * 0.1f;
        ViolettPlayerPrefs.NoSwipe = noswipe;

        if (Localization.current.languageId != langId)
        {
            ViolettPlayerPrefs.LanguageForced = true;
            Localization.Instance.ChangeLanguage(langId);
        }
        QualitySettings.SetQualityLevel(quality - 1);
        ViolettPlayerPrefs.LowestQuality = false;
        ViolettPlayerPrefs.EndCommitGroup();

        if (this.quality != this.saveQuality)
        {
            AdventureScene.Instance.AdjustQuality();
        }

        // Re-read after a possible language change so the label matches the new language.
        this.button[17].text.Text = Localization.current["M_GamePad"];
    }

    /// <summary>
    /// Also resets the live SoundSystem volumes, because the sliders changed them immediately while
    /// previewing.
    /// </summary>
    public void RevertValues()
    {
        this.button[17].text.Text = Localization.current["M_GamePad"];

        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.AllowHelpHints = saveHints;
        ViolettPlayerPrefs.MusicVolume = saveMusicVolume;
        ViolettPlayerPrefs.SfxVolume = saveSfxVolume;
        ViolettPlayerPrefs.NoSwipe = savenoswipe;
        SoundSystem.Instance.MusicVolume = saveMusicVolume;
        SoundSystem.Instance.SfxVolume = saveSfxVolume;

        if (Localization.current.languageId != saveLangId)
        {
            Localization.Instance.ChangeLanguage(saveLangId);
        }
        QualitySettings.SetQualityLevel(saveQuality - 1);
        ViolettPlayerPrefs.LowestQuality = false;
        ViolettPlayerPrefs.EndCommitGroup();
        this.button[17].text.Text = Localization.current["M_GamePad"];
    }

    /// <summary>
    /// Volume is sent to SoundSystem on every call for live preview; indicators and Apply change
    /// only when the step differs.
    /// </summary>
    void SetMusicVolume(int volume)
    {
        SoundSystem.Instance.MusicVolume = volume / 10.0f;
        if (musicVolume != volume)
        {
            musicVolume = volume;
            UpdateMusicVolume();
            EnableApply();
        }
    }

    void SetSfxVolume(int volume)
    {
        SoundSystem.Instance.SfxVolume = volume / 10.0f;
        if (sfxVolume != volume)
        {
            sfxVolume = volume;
            UpdateSfxVolume();
            EnableApply();
        }
    }

    /// <summary>
    /// Enables input and limits pad navigation to the main buttons once the show animation is done.
    /// </summary>
    void ButtonShown(string clipName)
    {
        player[2].onAnimationEnded -= ButtonShown;
        this.EnableTC();

        state = PauseUIState.Main;

        GamePadManager.Instance.AllowedButtons = PauseUIMainButtons;
        this.button[this.pauseMenuPadSelection].SetSelectedState(true);
    }
    
    /// <summary>
    /// The exit animation depends on which panel is open (load/save, options or main), and each
    /// route ends in UnPauseGame through a different player; leaving options sets wantCancelOptions
    /// so the edits are reverted.
    /// </summary>
    void UnPauseButton( bool immediate = false )
    {
        state = PauseUIState.Transition;

        CursorScript.Instance.CanUseGamePad = true;


        this.musicSlider.OnDrag -= OnSlider;
        this.sfxSlider.OnDrag -= OnSlider;

        if( guiLoadSave.gameObject.activeInHierarchy )
        {
            this.player[14].Play("button_show", this.button[14].GetComponent<Animation>()["button_show"].length);
            guiLoadSave.MoveOut();
            this.player[14].onAnimationEnded += UnPauseGame;
            this.exitFromGUILoadSave = true;
        }
        else if (this.optionsButtons.activeInHierarchy)
        {
            this.wantCancelOptions = true;
            player[4].Play("button_show", this.button[4].GetComponent<Animation>()["button_show"].length + 0.04f);
            player[5].Play("button_show", this.button[5].GetComponent<Animation>()["button_show"].length + 0.06f);
            player[11].Play("button_show", this.button[11].GetComponent<Animation>()["button_show"].length + 0.08f);
            player[21].Play("button_show", this.button[21].GetComponent<Animation>()["button_show"].length + 0.1f);
            player[10].Play("button_show", this.button[10].GetComponent<Animation>()["button_show"].length + 0.12f);
            player[16].Play("button_show", this.button[16].GetComponent<Animation>()["button_show"].length + 0.14f);
            player[6].Play("button_show", this.button[6].GetComponent<Animation>()["button_show"].length + 0.18f);
            player[7].Play("button_show", this.button[7].GetComponent<Animation>()["button_show"].length + 0.2f);
            
            player[7].onAnimationEnded += UnPauseGame;

        }
        else
        {
            player[2].Play("button_show", this.button[2].GetComponent<Animation>()["button_show"].length);
            player[1].Play("button_show", this.button[1].GetComponent<Animation>()["button_show"].length + 0.03f);
            player[12].Play("button_show", this.button[12].GetComponent<Animation>()["button_show"].length + 0.06f);
            player[13].Play("button_show", this.button[13].GetComponent<Animation>()["button_show"].length + 0.09f);
            player[0].Play("button_show", this.button[0].GetComponent<Animation>()["button_show"].length + 0.12f);
            player[17].Play("button_show", this.button[17].GetComponent<Animation>()["button_show"].length);
            
            player[0].onAnimationEnded += UnPauseGame;
        }

        DisableTC();
    }

    /// <summary>
    /// Removes itself from all three players because only one of them was hooked; the cursor mode
    /// saved at pause is restored, and the busy icon is shown again if it was active.
    /// </summary>
    void UnPauseGame(string clipName)
    {
        if (superGui.IsBusyIcon)
        {
            CursorScript.Instance.mode = this.saveCursorMode;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
            superGui.ShowMobileBusyIcon();
        }
        else
        {
            CursorScript.Instance.mode = this.saveCursorMode;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
        }

        if( this.exitFromGUILoadSave )
        {
            this.exitFromGUILoadSave = false;
            button[14].SetActive(false);
            guiLoadSave.OnUnPausePressed();
            guiLoadSave.gameObject.SetActive(false);
        }
        player[14].onAnimationEnded -= UnPauseGame;
        player[0].onAnimationEnded -= UnPauseGame;
        player[7].onAnimationEnded -= UnPauseGame;
        if( this.wantCancelOptions )
        {
            this.wantCancelOptions = false;
            this.CancelOptions();
        }
        isPaused = false;
        rayStoper.enabled = false;
        pauseSprite.ChangeFrame("PAUSE_SPRITE", true);
        // Left on after Save and quit so the fade stays while the menu loads.
        if (!wantExit)
        {
            halfFade.SetActive(false);
        }
        state = PauseUIState.Main;

        AdventureScene.Instance.ResumeGame();
        SetButtonsActive(false);

        optionsButtons.SetActive(false);

        // Pad focus and the allowed set are cleared so nothing in the hidden menu can be selected.
        GamePadManager.Instance.Current = null;
        GamePadManager.Instance.AllowedButtons = null;
    }
    
    void SetButtonsActive( bool state )
    {
        rightButtons.SetActive( state );
    }

    public void PauseSetActive( bool state )
    {
        button[3].gameObject.SetActive( state );
    }

    float screenWidth;
    /// <summary>
    /// screenWidth is the camera's visible width in world units: orthographic size 5 at a 16:9
    /// aspect gives 17.78. The right button column sits at half of that (8.89); the load/save Back
    /// button and arrows go 7 units left of that edge in their parent's space, the titles 2 units
    /// left, and options at 0.43 of the width.
    /// </summary>
    void SetStartPosition()
    {
        screenWidth = cameraUI.orthographicSize * 2 * cameraUI.aspect;
        rightButtons.transform.localPosition = new Vector3(screenWidth*0.5f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z);
        
        Vector3 guiLoadSavePosition = button[14].transform.parent.InverseTransformPoint(
            transform.TransformPoint(new Vector3(screenWidth * 0.5f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z) ) );

        button[14].transform.localPosition = new Vector3(guiLoadSavePosition.x-7, button[14].transform.localPosition.y, button[14].transform.localPosition.z);

        Transform arrowParent = guiLoadSave.arrows[0].transform.parent;
        arrowParent.transform.localPosition = new Vector3(guiLoadSavePosition.x - 7, arrowParent.localPosition.y, arrowParent.localPosition.z);

        foreach(SpriteText text in guiLoadSave.titleText)
        {
            Vector3 pos = text.transform.localPosition;

            pos.x = guiLoadSavePosition.x - 2;
            text.transform.localPosition = pos;
        }

        optionsButtons.transform.localPosition = new Vector3(screenWidth * 0.43f, optionsButtons.transform.localPosition.y, optionsButtons.transform.localPosition.z);
    }

    /// <summary>
    /// Marks the gamepad help panel as active so Update's Main and Options handling no longer
    /// applies.
    /// </summary>
    public void OnPauseUIVisible()
    {
        this.state = PauseUIState.GamePad;
    }

    /// <summary>
    /// Opens the options panel through the same path the options button uses.
    /// </summary>
    public void OnPauseUIHidden()
    {
        this.StartShowOptions(string.Empty);
    }

    /// <summary>
    /// Brings the main buttons back with focus on the GamePad button; state stays Transition until
    /// ButtonShown sets Main once player[2] finishes.
    /// </summary>
    public void OnGamePadHidden()
    {
        this.player[ 0 ].Play("button_show");
        this.player[13].Play("button_show", -0.03f);
        this.player[12].Play("button_show", -0.06f);
        this.player[ 1 ].Play("button_show", -0.09f);
        this.player[ 2 ].Play("button_show", -0.12f);
        this.player[17].Play("button_show", -0.12f);
        this.player[ 2 ].onAnimationEnded += ButtonShown;

        this.state = PauseUIState.Transition;
        GamePadManager.Instance.Current = this.button[17];
        GamePadManager.Instance.AllowedButtons = PauseUIMainButtons;
    }

    /// <summary>
    /// Blocks Update's pad handling while the gamepad panel animates out.
    /// </summary>
    public void OnPauseUIBeginHiding()
    {
        this.state = PauseUIState.Transition;
    }
}
