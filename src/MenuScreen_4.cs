/*
 * Plays the credits. It shows the caption animations one after another while a camera animation
 * runs, then fades out and returns to the main menu when the camera clip ends. Holding the slider
 * collider slows game time to 1% for as long as it is held. Tapping the password colliders in the
 * order given by touches toggles the developer flag, and OnGUI shows a label while that flag is
 * on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuScreen_4 : MenuScreen
{
    public GameObject kameraObj;
    public AnimationPlayer[] animNapisy;
    public GameObject[] fotki;

    public BroadcastCollider slider;

    enum Buttons
    {
        Back = 0
    }

    public Camera creditsCam;

    public ButtonBase[] AllowedGamePadButtons;

    public BroadcastCollider[] secredPassword;

    /// <summary>
    /// Position reached in the touches sequence.
    /// </summary>
    int idx;

    /// <summary>
    /// Index of the caption animation currently playing.
    /// </summary>
    int fotkaId;

    /// <summary>
    /// Indices into secredPassword that must be tapped in this order: 2, 1, 0, 0, 2.
    /// </summary>
    private int[] touches = new int[] { 2, 1, 0, 0, 2 };

    public override void Initialize()
    {
        CameraCourtains.Instance.SetCamera(creditsCam);

        base.Initialize();
        button[(int)Buttons.Back].OnClick += Button_Back;

        slider.Input += slider_Input;


        for (int i = 0; i < this.secredPassword.Length; i++)
        {
            this.secredPassword[i].Input += MenuScreen_4_Input;
        }
    }

    private void MenuScreen_4_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputBegan)
            return;

        int i = Array.IndexOf(this.secredPassword, broadcastCollider);
        if (i < 0)
            return;

        // A correct tap advances the sequence. Any wrong tap starts it over, and completing it
        // toggles the flag and resets the position.
        if (i == touches[this.idx])
        {
            this.idx++;
            if (this.idx >= touches.Length)
            {
                this.idx = 0;
                AdventureManager._ISDEVELOPER = !AdventureManager._ISDEVELOPER;
            }
        }
        else
        {
            this.idx = 0;
        }
    }

    private void OnGUI()
    {
        if (!AdventureManager.IsDeveloper)
            return;

        GUILayout.Label("DEVELOPER");        
    }

    void slider_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        switch (inputPhase)
        {
            case InputPhase.InputBegan:
                // Slows animations and coroutine waits while the slider is held, and restores
                // normal speed on release.
                Time.timeScale = 0.01f;
                break;
            case InputPhase.InputEnded:
                Time.timeScale = 1;
                break;
        }
    }

    void StartAnimation()
    {
        for (int i = 0; i < animNapisy.Length; i++)
        {
            if (i > 0)
                animNapisy[i].gameObject.SetActive(false);
        }
        fotkaId = 0;
        if (animNapisy[0].gameObject.activeSelf == false)
            animNapisy[0].gameObject.SetActive(true);
        animNapisy[0].Play();
        kameraObj.GetComponent<Animation>().Play();
        kameraObj.GetComponent<Animation>().Sample();
        // NextFotka chains the captions, and EndOfCredits ends the screen after the camera clip.
        StartCoroutine("NextFotka");
        StartCoroutine("EndOfCredits");
    }

    public override void OnEnter()
    {
        base.OnEnter();
        menuScene.SetCreditsScreen(true);
        StartAnimation();
        idx = 0;

        GamePadManager.Instance.AllowedButtons = AllowedGamePadButtons;
        // Requires at least one entry, which also receives initial gamepad focus.
        GamePadManager.Instance.Current = AllowedGamePadButtons[0];
    }

    public override void OnExit()
    {
        base.OnExit();
        GamePadManager.Instance.AllowedButtons = null;
        GamePadManager.Instance.Current = null;
        menuScene.SetCreditsScreen(false);
        StopCoroutine("NextFotka");
        StopCoroutine("EndOfCredits");
    }

    protected override void Update()
    {
        base.Update();
        if (Platform.InputManagerScript.cancel)
        {
            GoBack(); 
            return;
        }
    }

    public void Button_Back(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (button != null) button.OnFocusOff();
            ChangeScreenAfter(ViolettMenuScene.MenuScreens.Main);
        }
    }

    IEnumerator EndOfCredits()
    {
        // WaitForSeconds uses scaled time, so holding the slider also delays the end.
        yield return new WaitForSeconds(kameraObj.GetComponent<Animation>().clip.length);
        FadeOut();
    }

    IEnumerator NextFotka()
    {
        while (fotkaId < animNapisy.Length)
        {
            // Waits until the current caption stops, then hides it and starts the next one.
            while (animNapisy[fotkaId].IsPlaying)
                yield return 0;
            animNapisy[fotkaId].gameObject.SetActive(false);
            fotkaId++;
            if (fotkaId < animNapisy.Length)
            {
                animNapisy[fotkaId].gameObject.SetActive(true);
                animNapisy[fotkaId].Play();
            }
        }
    }

    protected void FadeOut()
    {
        menuScene.DisableInput();
        menuScene.fade.FadeOut(1);
        menuScene.fade.FadeFinished += OnFadeFinished;
    }

    private void OnFadeFinished(FadeType fadeType)
    {
        // Unsubscribes first, so that the screen switch happens only once.
        menuScene.fade.FadeFinished -= OnFadeFinished;
        menuScene.SwitchScreen(ViolettMenuScene.MenuScreens.Main);
    }

    public override void GoBack()
    {
        base.GoBack();

        if (menuScene.IsInputEnabled())
        {
            Button_Back(InputPhase.InputBegan, null);
        }
    }
}
