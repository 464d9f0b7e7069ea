/*
 * Runs the yes/no confirmation shown over a save slot in the load/save menu. Show opens it beside
 * the slot and locks the menu sliders. A click or gamepad accept plays a click animation, and only
 * when that animation ends does animPlayer_onAnimationEnded either close the dialog or call
 * LoadGame for the focused slot. LoadGame picks a path by menu mode and slot kind; the loading
 * paths fade the screen out and finish in a fade callback that switches to the loading scene.
 * Gamepad input stays off from the click until the animation ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuiLoadGame : MonoBehaviour
{
    public GameObject upSprite;

    public GameObject downSprite;

    public SpriteText dataText;

    public Button buttonNo;

    public Button buttonYes;

    public GuiLoadSave menu;

    public PauseUI pauseUI;

    /// <summary>
    /// The main menu's slot screen, set when the popup sits in the menu scene. It then stands for
    /// menu and pauseUI, which the menu scene does not have, and LoadMenuGame answers Yes.
    /// </summary>
    public MenuScreen_3 menuScreen;

    ISlotMenu Owner
    {
        get { return menuScreen != null ? (ISlotMenu)menuScreen : menu; }
    }

    /// <summary>
    /// Set when a checkpoint slot is confirmed, with -1 meaning none. animPlayer_onAnimationEnded
    /// hands it to the menu and then clears it.
    /// </summary>
    private int checkpointSlot = -1;

    /// <summary>
    /// Set by whichever button was pressed and read when the click animation ends.
    /// </summary>
    private bool loadGame;

    public AnimationPlayer animNoPlayer;

    public AnimationPlayer animYesPlayer;

    protected int gamePadSelectedButton;

    private int slotToLoad;

    /// <summary>
    /// Unscaled time before which another horizontal stick step is ignored.
    /// </summary>
    private float delay;

    public void Start()
    {
        buttonNo.OnClick += Button_No;
        buttonYes.OnClick += Button_Yes;
        animNoPlayer = buttonNo.GetComponent<AnimationPlayer>();
        animYesPlayer = buttonYes.GetComponent<AnimationPlayer>();
    }

    public void LocalizateYesNo()
    {
        if (!Localization.current.invertYesNo)
        {
            // Yes sits at x -2.5 and No at 2.5 unless the language inverts them; y and z are kept.
            buttonYes.gameObject.transform.localPosition = new Vector3(-2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
            buttonNo.gameObject.transform.localPosition = new Vector3(2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
        }
        else
        {
            buttonYes.gameObject.transform.localPosition = new Vector3(2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
            buttonNo.gameObject.transform.localPosition = new Vector3(-2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
        }
    }

    public void Button_No(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (menuScreen != null) menuScreen.menuScene.DisableInput(); else pauseUI.DisableTC();
            animNoPlayer.onAnimationEnded += animPlayer_onAnimationEnded;
            // preventing multiple load starts
            InputManager.AllowGamePad = false;
            animNoPlayer.Play("yesno_click");
            checkpointSlot = -1;
            loadGame = false;
        }
    }

    private void animPlayer_onAnimationEnded(string name)
    {
        // Both players are unsubscribed because either one may have been subscribed. Removing a
        // handler that isn't attached changes nothing.
        animNoPlayer.onAnimationEnded -= animPlayer_onAnimationEnded;
        animYesPlayer.onAnimationEnded -= animPlayer_onAnimationEnded;
        InputManager.AllowGamePad = true;
        if (loadGame)
        {
            LoadGame(Owner.focusedId);
        }
        else
        {
            if (menuScreen != null) menuScreen.menuScene.EnableInput(); else pauseUI.EnableTC();
            Hide();
            Owner.FocusOff();
            Owner.SlidersEnabled(true);
            // Only the checkpoint branch of LoadGame sets this, so a plain No just closes the
            // dialog.
            if (checkpointSlot >= 0)
            {
                Owner.SelectAutosaveForCheckpoint(checkpointSlot);
            }
            checkpointSlot = -1;
        }
    }

    public void Button_Yes(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (menuScreen != null) menuScreen.menuScene.DisableInput(); else pauseUI.DisableTC();
            animYesPlayer.onAnimationEnded += animPlayer_onAnimationEnded;
            // preventing multiple load starts
            InputManager.AllowGamePad = false;
            animYesPlayer.Play("yesno_click");
            loadGame = true;
        }
    }

    public void Show(bool up, float offset)
    {
        loadGame = false;
        gameObject.SetActive(true);
        // Only local y changes, to the given offset, and up chooses which arrow sprite is shown.
        transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);
        if (up)
        {
            downSprite.SetActive(false);
            upSprite.SetActive(true);
        }
        else
        {
            upSprite.SetActive(false);
            downSprite.SetActive(true);
        }
        Owner.SlidersEnabled(false);
        if (Platform.InputManagerScript.UseGamePad)
        {
            // With a gamepad, Yes starts with focus.
            SetButtonFocus(0);
        }
    }

    private void SetButtonFocus(int focus)
    {
        gamePadSelectedButton = focus;
        if (gamePadSelectedButton == 0)
        {
            buttonYes.OnFocusOn();
            buttonNo.OnFocusOff();
        }
        else
        {
            buttonYes.OnFocusOff();
            buttonNo.OnFocusOn();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void LoadGame(int slot)
    {
        if (menuScreen != null)
        {
            LoadMenuGame(slot);
            return;
        }
        if (menu.mode == GuiLoadSave.Mode.LoadGame)
        {
            // A virtual save is entered by setting the location and fading out. OnFadeFinished
            // then only switches to the loading scene.
            if (menu.SaveGames[slot].isVirtual)
            {
                if (DebuggerLog.SaveGameSystem) Debug.Log("VIRTUAL LOAD GAME " + slot);
                AdventureManager.Instance.SetLocation(Location.Menu, menu.SaveGames[slot].location, Location.Menu);
                ViolettPlayerPrefs.LastSaveGameSlot = 0;
                AdventureScene.Instance.ResumeGame();
                pauseUI.DisableTC();
                InputManager.AllowGamePad = false;
                AdventureScene.Instance.fade.FadeFinished += OnFadeFinished;
                Vector3 fadeLocalPos = AdventureScene.Instance.fade.transform.localPosition;
                fadeLocalPos.z = 1f;
                AdventureScene.Instance.fade.transform.localPosition = fadeLocalPos;
                AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
            }
            else if (menu.SaveGames[slot].isCheckpoint)
            {
                if (DebuggerLog.SaveGameSystem) Debug.Log("CHECKPOINT LOAD GAME " + slot);
                pauseUI.DisableTC();
                // A checkpoint slot is not loaded here. The dialog closes through the
                // animation-ended handler, which passes the slot to SelectAutosaveForCheckpoint.
                checkpointSlot = slot;
                loadGame = false;
                animPlayer_onAnimationEnded("yesno_click");
            }
            else
            {
                if (DebuggerLog.SaveGameSystem) Debug.Log("NORMAL LOAD GAME " + slot);
                // The running game is saved before the chosen slot replaces it. Saving then stays
                // off until the fade callback decides.
                AdventureScene.Instance.SaveGameNow(false);

                AdventureScene.Instance.AllowSaveGame = false;

                slotToLoad = slot;
                AdventureScene.Instance.ResumeGame();
                pauseUI.DisableTC();
                InputManager.AllowGamePad = false;
                AdventureScene.Instance.fade.FadeFinished += OnFadeFinishedLoadGame;
                Vector3 fadeLocalPos3 = AdventureScene.Instance.fade.transform.localPosition;
                fadeLocalPos3.z = 1f;
                AdventureScene.Instance.fade.transform.localPosition = fadeLocalPos3;
                AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
            }
        }
        else if (menu.overridenToSave)
        {
            if (DebuggerLog.SaveGameSystem) Debug.Log("NORMAL CHECKPOINT GAME " + slot);

            // Saving first is skipped when the target is the source slot. The source file is then
            // copied over the target, and that copy is loaded after the fade.
            if (slot != menu.sourceSlot)
            {
                AdventureScene.Instance.SaveGameNow(false);
            }

            AdventureScene.Instance.AllowSaveGame = false;

            CopySaveGame(menu.sourceSlot, slot);
            slotToLoad = slot;
            menu.overridenToSave = false;
            menu.sourceSlot = -1;
            if (DebuggerLog.SaveGameSystem) Debug.Log("LOAD CHECKPOINT SAVE AFTER COPY");
            AdventureScene.Instance.ResumeGame();
            pauseUI.DisableTC();
            InputManager.AllowGamePad = false;
            AdventureScene.Instance.fade.FadeFinished += OnFadeFinishedLoadGame;
            Vector3 fadeLocalPos4 = AdventureScene.Instance.fade.transform.localPosition;
            fadeLocalPos4.z = 1f;
            AdventureScene.Instance.fade.transform.localPosition = fadeLocalPos4;
            AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
        }
        else
        {
            // In save mode the slot becomes the last used one before saving. prevSlot is kept so
            // its file can be copied in when SaveGameNow returns false.
            int prevSlot = ViolettPlayerPrefs.LastSaveGameSlot;
            ViolettPlayerPrefs.LastSaveGameSlot = slot;
            if (!AdventureScene.Instance.SaveGameNow(false))
            {
                //move saveSlot if not saved
                MoveSaveGame(prevSlot, slot);
            }
            pauseUI.DisableTC();
            AdventureScene.Instance.gameUI.pause.BackToOptionsFromLoadSave();
        }
    }

    /// <summary>
    /// Yes in the main menu. Load mode loads the save, or enters a virtual slot's location, or hands
    /// a checkpoint to SelectAutosaveForCheckpoint as the pause screen does. NewGame mode copies the
    /// checkpoint being placed into the slot and loads it, or else starts a new game at the first
    /// location, saving into the slot. Each start then leaves through the Loading screen, whose
    /// fade-out loads the loading scene.
    /// </summary>
    private void LoadMenuGame(int slot)
    {
        ViolettMenuScene.SaveGameInfo info = menuScreen.menuScene.SaveGames[slot];
        if (menuScreen.mode == MenuScreen_3.Mode.Load)
        {
            if (info.isVirtual)
            {
                AdventureManager.Instance.SetLocation(Location.Menu, info.location, Location.Menu);
                ViolettPlayerPrefs.LastSaveGameSlot = 0;
            }
            else if (info.isCheckpoint)
            {
                checkpointSlot = slot;
                loadGame = false;
                animPlayer_onAnimationEnded("yesno_click");
                return;
            }
            else
            {
                AdventureManager.Instance.LoadGame(slot);
            }
        }
        else if (menuScreen.checkpointSlot >= 0)
        {
            CopySaveGame(menuScreen.checkpointSlot, slot);
            AdventureManager.Instance.LoadGame(slot);
        }
        else
        {
            AdventureManager.Instance.SetLocation(Location.Menu, Location.Poczatek, Location.Menu);
            ViolettPlayerPrefs.LastSaveGameSlot = slot;
        }
        menuScreen.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Loading);
    }

    private void CopySaveGame(int src, int dst)
    {
        string srcPath = Platform.Current.GetSaveGameFilePath(src, false);
        string dstPath = Platform.Current.GetSaveGameFilePath(dst, false);
        Platform.Current.CopyFile(srcPath, dstPath);
    }

    /// <summary>
    /// Unsubscribes first so the handler runs once per fade. Only a fade-out loads; any other fade
    /// type turns saving back on.
    /// </summary>
    private void OnFadeFinishedLoadGame(FadeType fadeType)
    {
        AdventureScene.Instance.fade.FadeFinished -= OnFadeFinishedLoadGame;
        if (fadeType == FadeType.FadeOut)
        {
            AdventureScene.Instance.AllowSaveGame = false;
            // Checkpoint slots pass 0 as the second argument, and other slots pass their own
            // number.
            AdventureManager.Instance.LoadGame(slotToLoad, menu.SaveGames[slotToLoad].isCheckpoint ? 0 : slotToLoad);
            SceneManager.LoadScene("loading");
        }
        else
        {
            AdventureScene.Instance.AllowSaveGame = true;
        }
    }

    private void MoveSaveGame(int srcSlot, int dstSlot)
    {
        // Nothing is copied when both slots are the same or either one is negative.
        if (srcSlot == dstSlot || srcSlot < 0 || dstSlot < 0)
            return;

        string srcPath = Platform.Current.GetSaveGameFilePath(srcSlot, false);
        string dstPath = Platform.Current.GetSaveGameFilePath(dstSlot, false);

        // the source slot is copied rather than moved so it stays loadable
        Platform.Current.CopyFile(srcPath, dstPath);
    }

    private void OnFadeFinished(FadeType fadeType)
    {
        AdventureScene.Instance.fade.FadeFinished -= OnFadeFinished;
        if (fadeType == FadeType.FadeOut)
        {
            SceneManager.LoadScene("loading");
        }
        else
        {
            AdventureScene.Instance.AllowSaveGame = true;
        }
    }

    private void UpdateGamePad()
    {
        // Nothing happens while mouse and keyboard are in use, or while gamepad input is switched
        // off during a click animation.
        if (Platform.InputManagerScript.UseMouseAndKeyboard || !InputManager.AllowGamePad)
        {
            return;
        }
        Vector2 pad = Platform.InputManagerScript.movement;
        if (pad.x == 0f && pad.y == 0f)
        {
            // The items stick is used when the movement stick is centred.
            pad = Platform.InputManagerScript.items;
        }
        if (pad.x != 0f)
        {
            int focus = -1;
            // Held input steps focus once per 0.4 seconds of unscaled time, and releasing resets
            // the delay so the next press acts at once. Example: with focus 0, right moves it to
            // 1; right again clamps to 1 and leaves focus as it is.
            if (Time.unscaledTime > delay)
            {
                delay = Time.unscaledTime + 0.4f;
                if (pad.x > 0f)
                {
                    focus = Mathf.Clamp(gamePadSelectedButton + 1, 0, 1);
                }
                else
                {
                    focus = Mathf.Clamp(gamePadSelectedButton - 1, 0, 1);
                }
                if (focus != gamePadSelectedButton)
                {
                    SetButtonFocus(focus);
                }
            }
        }
        else
        {
            delay = 0f;
        }
        // Submit accepts whichever button has focus, where 0 is Yes and 1 is No.
        if (Platform.InputManagerScript.submit)
        {
            if (gamePadSelectedButton == 0)
            {
                buttonYes.OnGamePadAccept();
            }
            else
            {
                buttonNo.OnGamePadAccept();
            }
        }
    }

    private void Update()
    {
        UpdateGamePad();
    }

    public void OnInputChanged(InputMode mode)
    {
        switch (mode)
        {
            case InputMode.MouseAndKeyboard:
                buttonYes.OnFocusOff();
                buttonNo.OnFocusOff();
                break;
            case InputMode.GamePad:
                // On switching to a gamepad, Yes keeps focus if the mouse was over it; otherwise
                // No gets it.
                SetButtonFocus(buttonYes.mouseFocus ? 0 : 1);
                break;
        }
    }
}
