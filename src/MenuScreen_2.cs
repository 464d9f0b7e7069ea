/*
 * Runs an options screen where the working fields hold edits in progress and the save* fields hold
 * the last stored values, so edits can be undone. OnEnter snapshots the stored settings with
 * SaveValues and loads the same settings into the working fields with GetValues. Each touch, drag
 * or pad handler then changes one working field, refreshes its indicator objects and enables
 * Apply. Apply writes the working values to prefs, QualitySettings and Localization after a delay,
 * then re-snapshots them. Back, the pad cancel button and the gamepad screen call RevertValues
 * instead. Resolution switches go through ChangeResolution, and a ten-second keep dialog falls
 * back to the saved resolution when it runs out.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_2 : MenuScreen
{
    /// <summary>
    /// UpdateMusicVolume activates the first musicVolume entries of kulki. OnSlider uses the x
    /// positions of the first and last entries as the drag range for the music slider.
    /// </summary>
    public GameObject[] kulki;
    public GameObject[] kulkiSfx;
    /// <summary>
    /// UpdateQuality shows the first quality entries (1 to 3). OnGfxSlider uses the x span of the
    /// first and last entries as its drag range.
    /// </summary>
    public GameObject[] kulkiQuality;

    public ButtonBase musicSlider;
    public ButtonBase sfxSlider;
    public ButtonBase gfxSlider;
    public GameObject hintCheckbox;

    public BroadcastCollider musicBtn;
    public BroadcastCollider sfxBtn;

    /// <summary>
    /// AllowedButtons limits gamepad focus on this screen. AllowedButtonsKeepScreen replaces it
    /// while the keep-resolution dialog is open after a switch made in pad mode.
    /// </summary>
    public ButtonBase[] AllowedButtons;
    public ButtonBase[] AllowedButtonsKeepScreen;

    /// <summary>
    /// Each value is cast to int to index the inherited button array, so the order of these values
    /// must match that array.
    /// </summary>
    enum Buttons
    {
        Back,
        Apply,
        Lang,
        LangIcon,
        Hints,
        Control,
        Language,
        Music,
        Sfx,
        ControlMainButton,
        GamePad,
        Gfx,
        FullScreen,
        Resolution,
        KeepYes,
        KeepNo,
    }

    bool noswipe;

    /// <summary>
    /// OnEnter gives initial pad focus to AllowedButtons at this index. OnExit sets the index to 7
    /// when leaving for the GamePad screen and to 0 otherwise.
    /// </summary>
    protected int currentPadButton = 0;

    /// <summary>
    /// Volumes are whole steps from 0 to 10, each worth a tenth. Quality runs from 1 to 3, one
    /// above the Unity quality level.
    /// </summary>
    int sfxVolume;
    int musicVolume;
    bool hints;
    int langId;
    int quality;
    bool fullscreen;
    int resolutionID;

    /// <summary>
    /// The saved volumes are the raw 0 to 1 floats read from prefs, not steps. SaveValues does not
    /// touch savefullscreen or saveresolutionId; only OnEnter and Button_KeepYes set them.
    /// </summary>
    float saveMusicVolume;
    float saveSfxVolume;
    bool saveHints;
    int saveLangId;
    int saveQuality;
    bool saveNoSwipe;
    bool savefullscreen;
    int saveresolutionId;

    /// <summary>
    /// GetClosestResolution fills this on its first call, and the array is never empty after that.
    /// </summary>
    Resolution[] resolutions;

    public SpriteText controlText;

    public GameObject keepResolution;
    public SpriteText keepResTimer;
    /// <summary>
    /// ApplyValues sets this when the resolution or fullscreen state differs from the snapshot.
    /// ShowResolutionChangeDialog clears it.
    /// </summary>
    bool resolutionChange = false;
    public GameObject fullScreenCheckbox;
    public SpriteText resolutionText;
    /// <summary>
    /// ChangeResolution records these so that ChangeResolutionWait can use them after the frame
    /// ends.
    /// </summary>
    InputMode prevInputMode;
    bool isKeepWindow;

    /// <summary>
    /// Wires the handlers. The LinkedButton casts throw InvalidCastException if those buttons are
    /// of another type. Music, Sfx and Gfx react on touch begin, so a tap steps the value up. The
    /// pad left and right actions step it down or up.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        button[(int)Buttons.Back].OnClick += Button_Back;
        button[(int)Buttons.Apply].OnClick += Button_Apply;
        button[(int)Buttons.Language].OnClick += Button_LangChange;
        button[(int)Buttons.Hints].OnClick += Button_HintsChange;
        button[(int)Buttons.ControlMainButton].OnClick += Button_ControlChange;
        ((LinkedButton)button[(int)Buttons.Language]).leftButtonAction = Pad_LanguageLeft;
        ((LinkedButton)button[(int)Buttons.Language]).rightButtonAction = Pad_LanguageRight;

        button[(int)Buttons.Music].OnTouchBegin += Button_MusicClick;
        button[(int)Buttons.Sfx].OnTouchBegin += Button_SfxClick;

        button[(int)Buttons.GamePad].OnClick += Button_GamePadClick;

        ((LinkedButton)button[(int)Buttons.Music]).leftButtonAction = Pad_MusicLeft;
        ((LinkedButton)button[(int)Buttons.Music]).rightButtonAction = Pad_MusicRight;
        ((LinkedButton)button[(int)Buttons.Sfx]).leftButtonAction = Pad_SfxLeft;
        ((LinkedButton)button[(int)Buttons.Sfx]).rightButtonAction = Pad_SfxRight;

        ((LinkedButton)button[(int)Buttons.ControlMainButton]).leftButtonAction = Pad_ControlLeft;
        ((LinkedButton)button[(int)Buttons.ControlMainButton]).rightButtonAction = Pad_ControlRight;

        button[(int)Buttons.Gfx].OnTouchBegin += Button_GfxClick;
        ((LinkedButton)button[(int)Buttons.Gfx]).leftButtonAction = Pad_GfxLeft;
        ((LinkedButton)button[(int)Buttons.Gfx]).rightButtonAction = Pad_GfxRight;

        musicSlider.OnDrag += OnSlider;
        sfxSlider.OnDrag += OnSlider;
        gfxSlider.OnDrag += OnGfxSlider;

        button[(int)Buttons.FullScreen].OnClick += FullScreenClick;
        button[(int)Buttons.Resolution].OnClick += Button_ResChange;
        ((LinkedButton)button[(int)Buttons.Resolution]).leftButtonAction = Pad_ResChangeLeft;
        ((LinkedButton)button[(int)Buttons.Resolution]).rightButtonAction = Pad_ResChangeRight;
        button[(int)Buttons.KeepYes].OnClick += Button_KeepYes;
        button[(int)Buttons.KeepNo].OnClick += Button_KeepNo;
    }

    /// <summary>
    /// A tap uses overflow mode, so the step wraps instead of clamping. For example, sfxVolume 10
    /// becomes 11 and wraps to 0.
    /// </summary>
    void Button_SfxClick(ButtonBase button)
    {
        Pad_SfxRightOverflow(this.button[(int)Buttons.Sfx], true);
    }

    void Button_MusicClick(ButtonBase button)
    {
        Pad_MusicRightOverflow(this.button[(int)Buttons.Music], true);
    }

    void Button_GfxClick(ButtonBase button)
    {
        Pad_GfxRightOverflow(this.button[(int)Buttons.Gfx], true);
    }

    /// <summary>
    /// noswipe flips at once, but the label changes only after the coroutine's wait. The wait lasts
    /// as long as the Lang button's lang_change clip.
    /// </summary>
    void Button_ControlChange(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        noswipe = !noswipe;

        EnableApply(true);

        // A running clip is stopped first so that a quick second press restarts the transition
        // from the start.
        if (button[(int)Buttons.Control].gameObject.GetComponent<Animation>().isPlaying)
            button[(int)Buttons.Control].gameObject.GetComponent<Animation>().Stop();
        StartCoroutine("Control_onAnimationEnded", button[(int)Buttons.Lang].GetComponent<Animation>()["lang_change"].length);
        button[(int)Buttons.Control].GetComponent<Animation>().Play("lang_change");
    }

    /// <summary>
    /// Swaps the control label to match noswipe once the wait is over, then plays the second clip.
    /// </summary>
    IEnumerator Control_onAnimationEnded(float time)
    {
        yield return new WaitForSeconds(time);
        ViolettPlayerPrefs.BeginCommitGroup();
        UpdateControl();
        ViolettPlayerPrefs.EndCommitGroup();
        button[(int)Buttons.Control].GetComponent<Animation>().Play("lang_change2");
    }

    /// <summary>
    /// Snaps the sfx volume to an end: 0 when the point lies left of the slider's origin, otherwise
    /// 10.
    /// </summary>
    void sfxBtn_DragInput(Vector3 position, BroadcastCollider broadcastCollider)
    {
        if (position.x < sfxSlider.transform.position.x)
            SetSfxVolume(0);
        else
            SetSfxVolume(10);
    }

    void musicBtn_DragInput(Vector3 position, BroadcastCollider broadcastCollider)
    {
        if (position.x < musicSlider.transform.position.x)
            SetMusicVolume(0);
        else
            SetMusicVolume(10);
    }

    /// <summary>
    /// Only changes the working flag and the checkbox. Prefs receive the value in ApplyValues.
    /// </summary>
    void Button_HintsChange(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase != InputPhase.InputBegan) 
            return;

        hints = !hints;
        UpdateHints();
        EnableApply(true);
    }

    /// <summary>
    /// The snapshot and the working values come from the same sources, so they start out equal and
    /// Apply starts disabled. The resolution snapshot is copied only after GetValues, because
    /// GetValues computes resolutionID and fullscreen.
    /// </summary>
    public override void OnEnter()
    {
        keepResolution.SetActive(false);
        EnableApply(false);
        SaveValues();
        GetValues();
        savefullscreen = fullscreen;
        saveresolutionId = resolutionID;
        UpdateOptionsGUI();

        GamePadManager.Instance.AllowedButtons = AllowedButtons;
        GamePadManager.Instance.Current = AllowedButtons[currentPadButton];
        base.OnEnter();
    }

    protected override void Update()
    {
        base.Update();
        // Pad cancel only counts while gamepad input is allowed. It takes the same route as Back
        // and discards the edits.
        if (InputManager.AllowGamePad && Platform.InputManagerScript.cancel)
        {
            GoBack();
        }
    }

    void Pad_ControlLeft(ButtonBase btn)
    {
        Button_ControlChange(InputPhase.InputBegan, btn);
    }

    void Pad_ControlRight(ButtonBase btn)
    {
        Button_ControlChange(InputPhase.InputBegan, btn);
    }

    public override void OnExit()
    {
        base.OnExit();
        // Sets the pad focus index that OnEnter will use the next time this screen opens.
        currentPadButton = nextScreen == ViolettMenuScene.MenuScreens.GamePad ? 7 : 0;
    }

    void Button_LangChange(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) 
            return;

        // The tap side sets the direction: a hit point right of the Lang button's x steps forward.
        LanguageChange(TraceCollider.Instance.Hit.point.x > button[(int)Buttons.Lang].transform.position.x);
    }

    /// <summary>
    /// Cycles the working langId with wraparound. With three languages, 2 stepping right becomes 0,
    /// and 0 stepping left becomes 2. The active language changes only in ApplyValues. The label
    /// and flag refresh after their clips finish.
    /// </summary>
    void LanguageChange(bool right)
    {
        if (right)
        {
            if (++langId == Localization.Instance.languages.Length)
                langId = 0;
        }
        else
        {
            if (--langId < 0)
                langId = Localization.Instance.languages.Length - 1;
        }

        EnableApply(true);

        if (button[(int)Buttons.Lang].gameObject.GetComponent<Animation>().isPlaying)
            button[(int)Buttons.Lang].gameObject.GetComponent<Animation>().Stop();
        StartCoroutine("LangChanged_onAnimationEnded", button[(int)Buttons.Lang].GetComponent<Animation>()["lang_change"].length);
        button[(int)Buttons.Lang].GetComponent<Animation>().Play("lang_change");

        StartCoroutine("FlagChanged_onAnimationEnded", button[(int)Buttons.LangIcon].GetComponent<Animation>()["flag_change"].length);
        button[(int)Buttons.LangIcon].GetComponent<Animation>().Play("flag_change");
    }

    void Pad_LanguageLeft(ButtonBase btn)
    {
        LanguageChange(false);
    }

    void Pad_LanguageRight(ButtonBase btn)
    {
        LanguageChange(true);
    }

    /// <summary>
    /// Refreshes the label from the new langId once lang_change has finished, then plays
    /// lang_change2.
    /// </summary>
    IEnumerator LangChanged_onAnimationEnded(float time)
    {
        yield return new WaitForSeconds(time);
        ViolettPlayerPrefs.BeginCommitGroup();
        UpdateLang();
        ViolettPlayerPrefs.EndCommitGroup();
        button[(int)Buttons.Lang].GetComponent<Animation>().Play("lang_change2");
    }

    IEnumerator FlagChanged_onAnimationEnded(float time)
    {
        yield return new WaitForSeconds(time);
        button[(int)Buttons.LangIcon].GetComponent<Animation>().Play("flag_change2");
    }

    /// <summary>
    /// GoBack passes a null button, which is why focus is only cleared when there is one. Stored
    /// settings are restored before the screen switches to Main.
    /// </summary>
    public void Button_Back(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase != InputPhase.InputBegan) 
            return;

        if (button != null)
        {
            button.OnFocusOff();
        }

        CancelOptions();

        ChangeScreenAfter(ViolettMenuScene.MenuScreens.Main);
    }

    public void Button_Apply(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase != InputPhase.InputBegan) 
            return;

        button.OnFocusOff();
        // The coroutine applies the settings after the inherited waitTime instead of at once.
        StartCoroutine("OnLangChangeFinished");
    }

    /// <summary>
    /// Discards unsaved edits and turns off pad navigation before switching to the GamePad screen.
    /// </summary>
    private void Button_GamePadClick(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase != InputPhase.InputBegan)
            return;

        if (null != button)
        {
            button.OnFocusOff();
        }
        CancelOptions();

        GamePadManager.Instance.Enabled = false;
        ChangeScreenAfter(ViolettMenuScene.MenuScreens.GamePad);
    }

    /// <summary>
    /// ApplyOptions and the Apply button's disable run inside one commit group, so all pref writes
    /// are grouped.
    /// </summary>
    IEnumerator OnLangChangeFinished()
    {
        yield return new WaitForSeconds(waitTime);
        ViolettPlayerPrefs.BeginCommitGroup();
        ApplyOptions();
        EnableApply(false);
        ViolettPlayerPrefs.EndCommitGroup();
        if (resolutionChange)
        {
            ChangeResolution(resolutions[resolutionID], fullscreen, true);
            ShowResolutionChangeDialog();
        }
    }

    public override void GoBack()
    {        
        base.GoBack();

        // Returns without reverting while the menu scene ignores input. Otherwise Button_Back with
        // a null button reverts again and switches screens.
        if (!menuScene.IsInputEnabled())
            return;

        CancelOptions();
        Button_Back(InputPhase.InputBegan, null);
    }

    /// <summary>
    /// Maps the drag x across the kulkiQuality span to a level from 1 to 3. For example, a point
    /// 60% along gives 0.6 × 3 = 1.8, which rounds to 2. A point 20% along gives 0.6, which is
    /// clamped to 1.
    /// </summary>
    public void OnGfxSlider(Vector3 position, ButtonBase button)
    {
        float quality;
        GameObject[] array = kulkiQuality;
        float minBorder = array[0].transform.position.x;
        float maxBorder = array[array.Length - 1].transform.position.x;

        if (position.x < minBorder)
            quality = 1;
        else if (position.x > maxBorder)
            quality = 3;
        else
        {
            quality = (position.x - minBorder) / (maxBorder - minBorder);
            quality = Mathf.Clamp(quality * 3, 1, 3);
        }

        int q = Mathf.RoundToInt(quality);
        SetQuality(q);
    }

    /// <summary>
    /// Maps the drag x across the chosen indicator span to a step from 0 to 10 and rounds up. For
    /// example, a point 31% along gives Ceil(3.1) = 4. Only the exact left edge gives 0.
    /// </summary>
    public void OnSlider(Vector3 position, ButtonBase button)
    {
        float val;
        GameObject[] array = (button == musicSlider) ? kulki : kulkiSfx;
        float minBorder = array[0].transform.position.x;
        float maxBorder = array[array.Length - 1].transform.position.x;

        if (position.x < minBorder)
            val = 0;
        else if (position.x > maxBorder)
            val = 10;
        else
        {
            val = (position.x - minBorder) / (maxBorder - minBorder);
            val = Mathf.Clamp(Mathf.Ceil(val * 10), 0, 10);
        }

        if (button == musicSlider)
            SetMusicVolume((int)val);
        else if (button == sfxSlider)
            SetSfxVolume((int)val);
    }

    /// <summary>
    /// Stops at 0 and never wraps.
    /// </summary>
    void Pad_MusicLeft(ButtonBase btn)
    {
        float val = Mathf.Clamp(musicVolume - 1, 0, 10);
        SetMusicVolume((int)val);
    }

    void Pad_MusicRight(ButtonBase btn)
    {
        Pad_MusicRightOverflow(btn);
    }

    /// <summary>
    /// With overflow set (tap), 10 steps to 0. Without it (pad right), the value stays at 10.
    /// </summary>
    void Pad_MusicRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float val = musicVolume + 1;
        if (overflow)
        {
            if (val > 10)
                val = 0;
        }
        else
        {
            val = Mathf.Clamp(val, 0, 10);
        }
        SetMusicVolume((int)val);
    }

    void Pad_SfxLeft(ButtonBase btn)
    {
        float val = Mathf.Clamp(sfxVolume - 1, 0, 10);
        SetSfxVolume((int)val);
    }

    void Pad_SfxRight(ButtonBase btn)
    {
        Pad_SfxRightOverflow(btn);
    }

    void Pad_SfxRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float val = sfxVolume + 1;
        if (overflow)
        {
            if (val > 10)
                val = 0;
        }
        else
        {
            val = Mathf.Clamp(val, 0, 10);
        }
        SetSfxVolume((int)val);
    }

    void Pad_GfxLeft(ButtonBase btn)
    {
        // Stops at level 1.
        float val = Mathf.Clamp(quality - 1, 1, 3);
        SetQuality((int)val);
    }

    void Pad_GfxRight(ButtonBase btn)
    {
        // Unlike the volume pad handlers, this passes overflow, so pad right wraps 3 back to 1.
        Pad_GfxRightOverflow(btn, true);
    }

    void Pad_GfxRightOverflow(ButtonBase btn, bool overflow = false)
    {
        float val = quality + 1;
        if (overflow)
        {
            if (val > 3)
                val = 1;
        }
        else
        {
            val = Mathf.Clamp(val, 1, 3);
        }
        SetQuality((int)val);
    }

    /// <summary>
    /// With musicVolume 4, entries 0 to 3 are active and the rest are hidden.
    /// </summary>
    void UpdateMusicVolume()
    {
        for (int i = 0; i < kulki.Length; ++i)
        {
            kulki[i].SetActive(i < musicVolume);
        }
    }

    void UpdateSfxVolume()
    {
        for (int i = 0; i < kulkiSfx.Length; ++i)
        {
            kulkiSfx[i].SetActive(i < sfxVolume);
        }
    }

    void UpdateQuality()
    {
        for (int i = 0; i < kulkiQuality.Length; ++i)
        {
            kulkiQuality[i].SetActive(i < quality);
        }
    }

    /// <summary>
    /// Converts the 0 to 10 step to the 0 to 1 range the prefs use. For example, 7 becomes 0.7.
    /// </summary>
    void SaveMusicVolume()
    {
        ViolettPlayerPrefs.MusicVolume = ((float)musicVolume) / 10f;
    }

    void SaveSfxVolume()
    {
        ViolettPlayerPrefs.SfxVolume = ((float)sfxVolume) * 0.1f;
    }

    /// <summary>
    /// Stored fractions are multiplied by 10 and rounded up to whole steps, so 0.35 becomes 4.
    /// Unity quality levels 0 to 2 become 1 to 3.
    /// </summary>
    public void GetValues()
    {
        // music volume
        musicVolume = Mathf.CeilToInt(ViolettPlayerPrefs.MusicVolume * 10f);
        // sfx volume
        sfxVolume = Mathf.CeilToInt(ViolettPlayerPrefs.SfxVolume * 10f);
        // is help hints allowed
        hints = ViolettPlayerPrefs.AllowHelpHints;
        // language
        langId = Localization.current.languageId;
        // graphics quality
        quality = QualitySettings.GetQualityLevel() + 1;
        //No swipe
        noswipe = ViolettPlayerPrefs.NoSwipe;

        resolutionID = GetClosestResolution();
        fullscreen = Screen.fullScreen;
    }

    /// <summary>
    /// Caches Screen.resolutions on the first call. If it is empty, a single 1024x1024 entry keeps
    /// index 0 valid. Picks the entry with the smallest sum of width and height differences from
    /// the current screen, and ties keep the earlier index. For example, on a 1280x720 screen,
    /// 1280x800 scores 80 and 1366x768 scores 134, so 1280x800 wins.
    /// </summary>
    public int GetClosestResolution()
    {


        if(resolutions == null)
        {
            resolutions = Screen.resolutions;
            if(resolutions == null || resolutions.Length == 0)
            {
                resolutions = new Resolution[]
                {
                    new Resolution()
                    {
                        width = 1024,
                        height = 1024,
                        refreshRate = 0
                    }
                };
            }
        }
        
        int retResId = 0;
        int minDistance = Mathf.Abs(resolutions[0].width - Screen.width) + Mathf.Abs(resolutions[0].height - Screen.height);
        for (int i = 1; i < resolutions.Length; i++)
        {
            int currDistance = Mathf.Abs(resolutions[i].width - Screen.width) + Mathf.Abs(resolutions[i].height - Screen.height);
            if(currDistance < minDistance)
            {
                retResId = i;
                minDistance = currDistance;
            }
        }
        return retResId;
    }

    /// <summary>
    /// Records the stored settings for RevertValues. The volumes keep their raw fractions, so a
    /// revert restores them exactly.
    /// </summary>
    public void SaveValues()
    {
        // music volume
        saveMusicVolume = ViolettPlayerPrefs.MusicVolume;
        // sfx volume
        saveSfxVolume = ViolettPlayerPrefs.SfxVolume;
        // is help hints allowed
        saveHints = ViolettPlayerPrefs.AllowHelpHints;
        // language
        saveLangId = Localization.current.languageId;
        // graphics quality
        saveQuality = QualitySettings.GetQualityLevel() + 1;
        //Noswipe
        saveNoSwipe = ViolettPlayerPrefs.NoSwipe;
    }

    public void ApplyValues()
    {
        // This must be computed before the writes below. When it is false, pad focus moves to
        // Back.
        resolutionChange = (saveresolutionId != resolutionID) || (savefullscreen != fullscreen);

        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.AllowHelpHints = hints;
        ViolettPlayerPrefs.MusicVolume = ((float)musicVolume) * 0.1f;
        ViolettPlayerPrefs.SfxVolume = ((float)sfxVolume) * 0.1f;
        ViolettPlayerPrefs.NoSwipe = noswipe;
        // Switches the language only on a real change and marks it as chosen by the player.
        if (Localization.current.languageId != langId)
        {
            ViolettPlayerPrefs.LanguageForced = true;
            Localization.Instance.ChangeLanguage(langId);
        }
        // Converts the 1 to 3 level back to a Unity quality index.
        QualitySettings.SetQualityLevel(quality - 1);
        ViolettPlayerPrefs.LowestQuality = false;
        ViolettPlayerPrefs.EndCommitGroup();

        if(!resolutionChange)
            GamePadManager.Instance.Current = button[(int)Buttons.Back];
    }

    /// <summary>
    /// Also pushes the saved volumes to SoundSystem, because SetMusicVolume and SetSfxVolume change
    /// playback live before Apply. The language is switched only if it differs from the saved one.
    /// </summary>
    public void RevertValues()
    {
        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.AllowHelpHints = saveHints;
        ViolettPlayerPrefs.MusicVolume = saveMusicVolume;
        ViolettPlayerPrefs.SfxVolume = saveSfxVolume;
        ViolettPlayerPrefs.NoSwipe = saveNoSwipe;
        SoundSystem.Instance.MusicVolume = saveMusicVolume;
        SoundSystem.Instance.SfxVolume = saveSfxVolume;
        if (Localization.current.languageId != saveLangId)
        {
            Localization.Instance.ChangeLanguage(saveLangId);
        }
        QualitySettings.SetQualityLevel(saveQuality - 1);
        ViolettPlayerPrefs.LowestQuality = false;
        ViolettPlayerPrefs.EndCommitGroup();
    }

    /// <summary>
    /// Returns early when the button is already in the requested state.
    /// </summary>
    void EnableApply(bool state = true)
    {
        if (state == button[(int)Buttons.Apply].IsButtonEnabled)
            return;

        button[(int)Buttons.Apply].SetEnable(state);
    }

    /// <summary>
    /// Playback volume is set on every call. The field, the indicators and Apply change only when
    /// the step actually changes.
    /// </summary>
    void SetMusicVolume(int volume)
    {
        SoundSystem.Instance.MusicVolume = ((float)volume) / 10f;
        if (musicVolume != volume)
        {
            musicVolume = volume;
            UpdateMusicVolume();
            EnableApply(true);
        }
    }

    void SetSfxVolume(int volume)
    {
        SoundSystem.Instance.SfxVolume = ((float)volume) / 10f;
        if (sfxVolume != volume)
        {
            sfxVolume = volume;
            UpdateSfxVolume();
            EnableApply(true);
        }
    }

    /// <summary>
    /// Only changes the working level and its indicators. QualitySettings is updated in
    /// ApplyValues.
    /// </summary>
    void SetQuality(int qty)
    {
        if (quality != qty)
        {
            quality = qty;
            UpdateQuality();
            EnableApply(true);
        }
    }

    /// <summary>
    /// Offsets the language id by 9 to get the frame that UpdateLang passes to ChangeFrame2 for the
    /// LangIcon background.
    /// </summary>
    public static int GetSuperGUIFrameFromLanguagueId(int langId)
    {
        return 9 + langId;
    }

    /// <summary>
    /// Restores the stored settings. The working fields are reloaded from those settings by
    /// GetValues on the next OnEnter.
    /// </summary>
    void CancelOptions()
    {
        RevertValues();
        UpdateOptionsGUI();
    }

    /// <summary>
    /// Re-snapshots after applying, so a later cancel falls back to the values just applied.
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
        UpdateControl();
        UpdateHints();
        UpdateQuality();
        UpdateFullScreen();
        UpdateRes();
    }

    void UpdateHints()
    {
        hintCheckbox.SetActive(hints);
    }

    /// <summary>
    /// Builds the key as M_Lang plus the language suffix, using _EN when the suffix is empty. A
    /// suffix _FR gives the key M_Lang_FR, which is looked up in the current localization.
    /// </summary>
    void UpdateLang()
    {
        string format = @"M_Lang{0}";
        string suffix = Localization.Instance.languages[langId].suffix;
        if (string.IsNullOrEmpty(suffix))
            suffix = @"_EN";
        button[(int)Buttons.Lang].text.Text = Localization.current[string.Format(format, suffix)];
        button[(int)Buttons.LangIcon].background.GetComponent<Sprite>().ChangeFrame2(GetSuperGUIFrameFromLanguagueId(langId), Vector3.zero, true);
    }

    void UpdateControl()
    {
        controlText.Text = Localization.current[(noswipe) ? @"M_Touch" : @"M_Swipe"];
    }


    /// <summary>
    /// Cycles resolutionID with wraparound over the cached resolutions, which GetClosestResolution
    /// must have filled. The label refreshes after the Lang button's lang_change clip length.
    /// </summary>
    void ResolutionChange(bool right)
    {
        if (right)
        {
            if (++resolutionID == resolutions.Length)
                resolutionID = 0;
        }
        else
        {
            if (--resolutionID < 0)
                resolutionID = resolutions.Length - 1;
        }

        EnableApply(true);


        StartCoroutine("ResChanged_onAnimationEnded", button[(int)Buttons.Lang].GetComponent<Animation>()["lang_change"].length);
    }

    IEnumerator ResChanged_onAnimationEnded(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        UpdateRes();
    }

    void UpdateRes()
    {
        // Skips the refresh when the cache is missing or the index is out of range.
        if (resolutions == null || resolutionID < 0 || resolutionID >= resolutions.Length)
            return;
        resolutionText.Text = string.Format(@"{0}x{1}", resolutions[resolutionID].width, resolutions[resolutionID].height);
    }

    void UpdateFullScreen()
    {
        fullScreenCheckbox.SetActive(fullscreen);
    }

    public void ChangeResolution(Resolution res, bool fullscreen, bool isKeep)
    {
        // Screen.SetResolution takes effect only after the current frame. The coroutine therefore
        // notifies listeners a frame later, and the input mode is recorded now so it can be
        // restored.
        Screen.SetResolution(res.width, res.height, fullscreen);
        prevInputMode = InputManager.mode;
        isKeepWindow = isKeep;
        StartCoroutine("ChangeResolutionWait", res);
    }

    /// <summary>
    /// Reads the actual fullscreen state after the switch, then notifies CameraCourtains, every
    /// SmallResizer and this screen. In pad mode it switches back to gamepad input and moves focus:
    /// to the keep dialog when isKeepWindow is set, otherwise to the main list at Back.
    /// </summary>
    IEnumerator ChangeResolutionWait(Resolution res)
    {
        yield return null;
        bool isFullscreen = Screen.fullScreen;
        CameraCourtains.Instance.OnResolutionChanged(res, isFullscreen);
        SmallResizer[] resizers = FindObjectsOfType<SmallResizer>();
        for(int i = 0; i < resizers.Length; ++i)
        {
            resizers[i].OnResolutionChnaged(res, isFullscreen);
        }
        OnResolutionChanged(res, isFullscreen);

        if(prevInputMode == InputMode.GamePad)
        {
            Platform.InputManagerScript.SwitchToGamePad();
            if (isKeepWindow)
            {
                GamePadManager.Instance.AllowedButtons = AllowedButtonsKeepScreen;
                GamePadManager.Instance.Current = AllowedButtonsKeepScreen[0];
            }
            else
            {
                GamePadManager.Instance.AllowedButtons = AllowedButtons;
                GamePadManager.Instance.Current = button[(int)Buttons.Back];
            }

        }
    }

    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        menuScene.OnResolutionChanged(res, fullscreen);
        button[(int)Buttons.Apply].SetOnNormalPosition();
    }

    /// <summary>
    /// Stops any running timer before starting a new one, so the countdown always restarts from 10.
    /// </summary>
    void ShowResolutionChangeDialog()
    {
        resolutionChange = false;
        keepResolution.SetActive(true);
        StopCoroutine("KeepResolutionTimer");
        StartCoroutine("KeepResolutionTimer");
    }

    void HideResolutionChangeDialog()
    {
        keepResolution.SetActive(false);
        StopCoroutine("KeepResolutionTimer");
    }

    /// <summary>
    /// Uses unscaled time, so the countdown also runs when time scale is zero. It shows 10, then
    /// drops by one each time unscaled time passes StartTime + seconds + 1. At 10 seconds it shows
    /// 0 and reverts. NextSecond is measured from StartTime, so after a long stall the count
    /// catches up one step per frame.
    /// </summary>
    IEnumerator KeepResolutionTimer()
    {

        float StartTime = Time.unscaledTime;
        int seconds = 0;
        float NextSecond = StartTime + seconds + 1;
        keepResTimer.Text = (10 - seconds).ToString();

        while (true)
        {
            yield return 0;
            if (Time.unscaledTime > NextSecond)
            {
                seconds++;
                NextSecond = StartTime + seconds + 1;

                keepResTimer.Text = (10 - seconds).ToString();
                if (seconds >= 10)
                {
                    RevertResolution();
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the saved resolution from its cached index and hides the dialog. It passes isKeep
    /// false, so pad focus goes back to the main list.
    /// </summary>
    void RevertResolution()
    {
        Resolution tmpOld = new Resolution();
        tmpOld.width = resolutions[saveresolutionId].width;
        tmpOld.height = resolutions[saveresolutionId].height;
        tmpOld.refreshRate = resolutions[saveresolutionId].refreshRate;
        keepResolution.SetActive(false);
        ChangeResolution(tmpOld, savefullscreen, false);
    }


    /// <summary>
    /// Only toggles the working fullscreen flag. Nothing happens on screen until a resolution
    /// change is made.
    /// </summary>
    void FullScreenClick(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        fullscreen = !fullscreen;
        UpdateFullScreen();
        EnableApply(true);
    }

    void Button_ResChange(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;

    }

    void Pad_ResChangeLeft(ButtonBase btn)
    {
        ResolutionChange(false);
    }

    void Pad_ResChangeRight(ButtonBase btn)
    {
        ResolutionChange(true);
    }

    /// <summary>
    /// Accepts the new mode: the current index and the real Screen.fullScreen become the snapshot,
    /// so a later revert falls back to them.
    /// </summary>
    void Button_KeepYes(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;

        saveresolutionId = resolutionID;
        savefullscreen = Screen.fullScreen;
        fullscreen = savefullscreen;
        HideResolutionChangeDialog();
        EnableApply(false);

        GamePadManager.Instance.AllowedButtons = AllowedButtons;
        GamePadManager.Instance.Current = button[(int)Buttons.Back];

    }

    /// <summary>
    /// Restores the saved mode and leaves Apply enabled.
    /// </summary>
    void Button_KeepNo(InputPhase inputPhase, ButtonBase btn)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        RevertResolution();
        HideResolutionChangeDialog();
        EnableApply(true);

    }
}
