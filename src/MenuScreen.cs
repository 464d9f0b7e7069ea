/*
 * One screen of the main menu. ViolettMenuScene holds one per MenuScreens value: the six
 * MenuScreen_N subclasses, and plain MenuScreens for Bestie, Loading and Exiting, whose fade-out
 * ends the scene. Initialize runs once and leaves the screen disabled. OnEnter enables it, so only
 * the current screen runs Update, and fades the menu back in if a fade-out left it covered; OnExit
 * disables it again, while its coroutines run on. ChangeScreenAfter leaves the screen: after
 * waitTime it fades out and then switches to nextScreen.
 */
using System.Collections;
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
    /// <summary>
    /// The screen's buttons. Each subclass indexes them with its own Buttons enum.
    /// </summary>
    public Button[] button;
    public ViolettMenuScene menuScene;

    /// <summary>
    /// Screen that ChangeScreenAfter switches to. It is set before OnExit runs.
    /// </summary>
    protected ViolettMenuScene.MenuScreens nextScreen;
    /// <summary>
    /// Seconds between a button press and its action, so the button's click shows first.
    /// </summary>
    protected float waitTime = 0.5f;

    const float FADE_SPEED = 1.0f;

    /// <summary>
    /// Local position the screen was laid out at, for an aspect of 1.66.
    /// </summary>
    Vector3 initPosition;

    public virtual void Initialize()
    {
        enabled = false;
        initPosition = transform.localPosition;
        SetPosition();
    }

    public virtual void OnEnter()
    {
        enabled = true;
        // A fade-out leaves the fade's renderer on. The fade-in turns input back on when it ends.
        if (menuScene.fade.GetComponent<Renderer>().enabled)
        {
            menuScene.Fade(FadeType.FadeIn, FADE_SPEED);
        }
    }

    public virtual void OnExit()
    {
        enabled = false;
    }

    /// <summary>
    /// Escape, which is also Android's back key, goes back from the current screen. Pad cancel is
    /// left to the subclasses.
    /// </summary>
    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }

    /// <summary>
    /// What back does is each subclass's own. A plain screen is only passed through on the way out
    /// of the scene, so it has nothing to go back to.
    /// </summary>
    public virtual void GoBack()
    {
    }

    /// <summary>
    /// Like SmallResizer: x follows the screen aspect, clamped to CameraCourtains.MAX_ASPECT, over
    /// the 1.66 it was laid out for. At 1920x1080 an x of 30 becomes about 32.1.
    /// </summary>
    public void SetPosition()
    {
        Vector3 pos = initPosition;
        pos.x = initPosition.x * (Mathf.Clamp((float)Screen.width / Screen.height, 0f, CameraCourtains.MAX_ASPECT) / 1.66f);
        transform.localPosition = pos;
    }

    /// <summary>
    /// Public for the slot screen's popup, GuiLoadGame, which starts the game from it. Input stays
    /// off from here until the next screen's fade-in ends.
    /// </summary>
    public void ChangeScreenAfter(ViolettMenuScene.MenuScreens screen)
    {
        nextScreen = screen;
        menuScene.DisableInput();
        StartCoroutine(FadeOutAfterWait());
    }

    IEnumerator FadeOutAfterWait()
    {
        yield return new WaitForSeconds(waitTime);
        // Subscribed before ViolettMenuScene.Fade adds its own handler, so the screen has switched
        // when that handler checks for Bestie, Loading or Exiting to leave the scene.
        menuScene.fade.FadeFinished += OnFadeOutFinished;
        menuScene.Fade(FadeType.FadeOut, FADE_SPEED);
    }

    void OnFadeOutFinished(FadeType fadeType)
    {
        menuScene.fade.FadeFinished -= OnFadeOutFinished;
        menuScene.SwitchScreen(nextScreen);
    }
}
