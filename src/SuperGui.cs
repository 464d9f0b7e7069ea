/*
 * Coordinates the in-game overlay. It holds the inventory, amulet, backpack and pause pieces and
 * switches a full-screen blocking collider to lock input. It watches for a downward swipe that
 * starts at the top of the screen and opens the inventory. It also shows a busy icon with a
 * matching locked cursor, sets up the final-round layout and passes resolution changes on to each
 * piece. Swipes are ignored while a task is queued, an item is held, the game is paused or the
 * final layout is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SuperGui : MonoBehaviour
{
    public static readonly string DragHint = "Drag";
    public static readonly string SwipeHint = "Swipe";
    public GuiTaskQueue tasks;
    public GuiAmulet amulet;
    public GuiInventory inventory;
    public GuiBackpack backPack;
    [HideInInspector]
    public GuiHints hints;
    /// <summary>
    /// Whole screen hitbox, inactive when UI is not blocked
    /// </summary>
    public Collider InputBlocker;

    public Camera cam;
    /// <summary>
    /// Pause menu
    /// </summary>
    public PauseUI pause;
    /// <summary>
    /// Used for showing the pause button temporarly at the ending
    /// </summary>
    public GuiState pauseShow;
    public TalkCloud talkCloud;

    public FlyingPage pageScript;

    public GuiHintManager hintManager;

    public MobileBusyIcon mobileBusyIcon;

    public GuiHintsMobile guiHintsMobile;

    void Awake()
    {
        cam.enabled = true;
        mobileBusyIcon.ForceHide();
    }

    public bool instant;

    public void InstantProceed()
    {
        StartCoroutine(InstantProceedTimer());
    }

    /// <summary>
    /// Waits 0.01 seconds of scaled time before the check.
    /// </summary>
    public IEnumerator InstantProceedTimer() {
        yield return new WaitForSeconds(0.01f);
        InstantInvoke();
    }

    /// <summary>
    /// Sets instant only when a task is queued; otherwise the call has no effect.
    /// </summary>
    public void InstantInvoke()
    {
        if (tasks.IsThereAnyTask)
        {
            instant = true;
        }
    }
    void Start()
    {
        instant = false;
        SetInput(true);
        hints = FindObjectOfType(typeof(GuiHints)) as GuiHints;
    }
    /// <summary>
    /// Input counts as enabled exactly when the blocker collider is off.
    /// </summary>
    public bool isInputEnabled
    {
        get
        {
            return !InputBlocker.enabled;
        }
    }
    public void SetInput(bool enabled)
    {
        InputBlocker.enabled = !enabled;
        // The backpack button's collider follows the same flag, so it is switched off while input
        // is blocked.
        backPack.button.GetComponent<Collider>().enabled = enabled;
    }
    public void FinalRoundGui()
    {
        FinalRoundGuiInvoke();
    }
    private IEnumerator FinalRoundGuiTimer()
    {
        yield return new WaitForSeconds(0.1f);
        FinalRoundGuiInvoke();
    }
    private void FinalRoundGuiInvoke()
    {
        pauseShow.Show = amulet_Final;
        instant = true;
        amulet.SetTimerEnabled(false);
        inventory.SetTimerEnabled(false);
        inventory.visible = false;
        amulet.visible = true;
        backPack.gameObject.SetActive(false);
        pauseShow.visible = true;
        // Nothing here clears finalBlocker, so once the final layout is set the swipe gesture
        // stays off.
        finalBlocker = true;
    }
    public Transform amulet_Final;

    bool finalBlocker = false;
    float distance;
    float lasty;
    public bool first = true;
    void Update()
    {
        if (!tasks.IsThereAnyTask && inventory.itemHeld == null && !pause.IsPaused && !finalBlocker)
        {
            if (Input.GetMouseButton(0) || Input.touchCount == 1)
            {
                // The mouse is read when no touch is present, and the single touch otherwise.
                // Screen y grows upward, so a downward swipe lowers y.
                float y = Input.touchCount == 0 ? Input.mousePosition.y : Input.touches[0].position.y;
                if (first)
                {
                    //only at the top 10% of the screen should we start a swipe
                    if (y > Screen.height * 0.9f)
                        lasty = y;
                    else return;

                    first = false;
                }

                distance += (y - lasty);
                // For example, with a height of 1000, starting at y 950 and dragging to 840
                // accumulates -110, which is past -100, so the inventory opens.
                if (distance < -Screen.height * 0.1f)
                {
                    backPack.OpenInventory();
                    distance = 0f;
                }
                lasty = y;

            }
            else
            {
                // Releasing resets the gesture, so the next press must again start at the top.
                first = true;
                distance = 0f;
            }
        }
    }
    public bool IsBusyIcon { get { return mobileBusyIcon.IsVisible; } }
    public void ShowMobileBusyIcon()
    {        
        LockBusyCursor();
        mobileBusyIcon.Show();
    }

    public void HideMobileBusyIcon(bool updateArrow=false)
    {
        UnlockBusyCursor(updateArrow);
        mobileBusyIcon.Hide();
    }

    public void UnlockBusyCursor(bool updateArrow = false)
    {
        CutsceneManager.Instance.lockCursorFromCutsceneManager = false;
        CursorScript.Instance.UnlockCursor();
        if (updateArrow)
        {
            // With updateArrow the cursor is relocked to the arrow icon instead of being left
            // unlocked.
            CursorScript.Instance.LockCursor(AdventureItemHintIcon.Arrow);
        }
    }
    private void LockBusyCursor()
    {
        CutsceneManager.Instance.lockCursorFromCutsceneManager = true;
        // Any existing cursor lock is cleared before the cursor is locked to the busy icon.
        CursorScript.Instance.UnlockCursor();
        CursorScript.Instance.LockCursor(AdventureItemHintIcon.Busy);
    }
    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        hintManager.OnResolutionChanged(res, fullscreen);
        pause.OnResolutionChanged(res, fullscreen);
        inventory.OnResolutionChanged(res, fullscreen);
        this.guiHintsMobile.OnResolutionChanged(res, fullscreen);
        this.pauseShow.Resposition();
        this.backPack.Resposition();
        this.amulet.Resposition();
    }
}
