/*
 * Drives the save-slot screen, where the player picks a save to load or a slot to start a new game
 * in. Slots are stacked under slotPosition, and the screen scrolls by moving that transform's
 * local y between sliderMin and sliderMax. Update runs one of two modes. In Playing it follows a
 * drag or coasts on inertia. In NonInteractive or GamePadScroll it eases toward targetPos, while
 * the ScrollTo coroutine glides to foundSlot. Touch callbacks, gamepad stepping and the scroll
 * coroutine all funnel a chosen slot into SlotCliked, which opens the loadGame popup. OnEnter must
 * run before Update so that the slot data, mode and scroll state are reset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Platform;

public class MenuScreen_3 : MenuScreen, ISlotMenu
{

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public const float WHEEL_SPEED = 100.0f;

    public enum Mode
    {
        Load,
        NewGame
    }

    public Mode mode;

    public enum LoadSaveState
    {
        Invisible,
        NonInteractive,
        Playing,
        GamePadScroll
    }

    /// <summary>
    /// Chooses which branch of Update moves the slot list. Invisible matches none of them, so
    /// nothing scrolls until OnEnter sets another state.
    /// </summary>
    public LoadSaveState state;

    /// <summary>
    /// Lower scroll bound. It is never assigned here, so it stays at 0.
    /// </summary>
    private float sliderMin;
    /// <summary>
    /// Upper scroll bound. Initialize replaces it with sliderTick times (save count minus 2).
    /// </summary>
    private float sliderMax = 87.4f;
    /// <summary>
    /// Vertical distance between neighbouring slots, in slotPosition local units. Most scroll
    /// positions are multiples of it.
    /// </summary>
    private float sliderTick = 4.6f;

    enum Buttons
    {
        Back = 0,
        ArrowUp,
        ArrowDown
    }

    [NonSerialized]
    public ButtonBase[] slotSlider;

    public GuiLoadGame loadGame;

    public GameObject[] arrows;

    public ButtonBase slotSliderParent;

    public SlotData[] slotData;

    public Transform slotPosition;

    public Transform leftScissor;
    public Transform rightScissor;

    public SpriteText[] titleText;

    public GameObject separator1;
    public GameObject separator2;

    [NonSerialized]
    public bool overridenToSave = false;

    public Camera slotCamera;
    public Transform selection;

    public LoadSeparatorColor separatorColor1;
    public LoadSeparatorColor separatorColor2;

    /// <summary>
    /// Value of Time.realtimeSinceStartup at the previous Update, used to compute deltaTime.
    /// </summary>
    private float lastTime;

    /// <summary>
    /// Unscaled time before which a held gamepad direction may not step again.
    /// </summary>
    private float delay = 0f;
    /// <summary>
    /// Slot that currently holds gamepad selection. UnfocusItem sets it to -1 when the mouse takes
    /// over.
    /// </summary>
    protected int selectedPadSlot = 0;

    /// <summary>
    /// Number of consecutive steps while a direction is held. The first step waits 0.4 s before
    /// repeating, later steps wait 0.1 s.
    /// </summary>
    protected int padRepeadCount = 0;

    /// <summary>
    /// Target of the eased scroll used in the GamePadScroll and NonInteractive states. Only its y
    /// is ever set.
    /// </summary>
    protected Vector3 targetPos = new Vector3();

    /// <summary>
    /// Unscaled frame time, clamped to 0.3 s so that a long stall cannot make the eased scroll
    /// overshoot in one frame.
    /// </summary>
    private float deltaTime = 0;

    public ButtonBase draggedSlot;

    public int slot;

    /// <summary>
    /// Touch movement since the drag began. Dragging moves the list toward startPosition plus
    /// delta.
    /// </summary>
    private float delta = 0;
    private float lastDelta = 0;
    /// <summary>
    /// Smoothed per-frame change of delta. On release it becomes the coasting speed.
    /// </summary>
    private float inertia;
    private float speed;
    /// <summary>
    /// Set once the list has moved more than 0.2 units during a drag, so releasing the touch counts
    /// as a fling and not a click.
    /// </summary>
    private bool moved;
    private bool dragging;

    private float startPosition;
    private float startTouch;

    private bool isScrolling = false;

    /// <summary>
    /// Slot queued by a gamepad submit. The next Update in the Playing state consumes it and resets
    /// it to -1.
    /// </summary>
    protected int pressedButtonIdx = -1;

    /// <summary>
    /// Slot whose popup is open, or -1 when none is.
    /// </summary>
    public int focusedId = -1;

    int ISlotMenu.focusedId { get { return focusedId; } }
    ButtonBase ISlotMenu.draggedSlot { get { return draggedSlot; } }
    ButtonBase[] ISlotMenu.slotSlider { get { return slotSlider; } }

    /// <summary>
    /// Slot that last had the selection marker attached. It starts at -1000 so that the first
    /// UpdateSlots always places the marker.
    /// </summary>
    private int selectedSlot = -1000;

    #region Checkpoint load fix

    [NonSerialized]
    public int foundSlot = -1;

    /// <summary>
    /// Non-negative while the screen was opened through SelectAutosaveForCheckpoint. BackFromLoad
    /// then only undoes that mode instead of leaving.
    /// </summary>
    public int checkpointSlot = -1;

    #endregion Checkpoint load fix

    public override void Initialize()
    {
        state = LoadSaveState.Invisible;
        CameraCourtains.Instance.SetCamera(slotCamera);
        selection.gameObject.SetActive(true);
        base.Initialize();

        // Makes the slot objects match the number of save games. Extra slots are destroyed, and
        // missing ones are cloned from the last existing slot, which therefore must exist.
        if (slotData.Length > menuScene.SaveGames.Length)
        {
            for (int i = menuScene.SaveGames.Length; i < slotData.Length; i++)
            {
                slotData[i].gameObject.SetActive(false);
                UnityEngine.Object.Destroy(slotData[i].gameObject);
            }

            Array.Resize(ref slotData, menuScene.SaveGames.Length);

        }
        else if (slotData.Length < menuScene.SaveGames.Length)
        {
            int last = slotData.Length - 1;
            Array.Resize(ref slotData, menuScene.SaveGames.Length);
            for (int i = last + 1; i < slotData.Length; i++)
                slotData[i] = CloneSlot(slotData[last], i);

        }

        // Lets the list scroll until the last slots reach the view. For example, 12 saves give 4.6
        // × 10 = 46.
        this.sliderMax = this.sliderTick * (menuScene.SaveGames.Length - 2);

        slotSlider = new ButtonBase[slotData.Length];

        // slotSlider has to be complete before the next loop runs, because click handlers look
        // slots up in it.
        for (int i = 0; i < slotData.Length; i++)
        {
            slotSlider[i] = slotData[i].gameObject.GetComponent<ButtonBase>();
            if (slotData[i].slotSprite != null)
                slotData[i].slotSprite.CloneMesh(false);
        }

        for (int i = 0; i < slotData.Length; i++)
        {
            slotData[i].Init(this);
            slotSlider[i].OnClick += OnSlotClick;
            slotSlider[i].OnDrag += OnSlotSlider;
        }

        // The second separator is only needed once there are at least 31 slots, which is where
        // CloneSlot adds its second 2.0 gap.
        if (slotData.Length < 31)
            separator2.SetActive(false);

        separatorColor1.Init(null);
        separatorColor2.Init(null);

        // The parent collider also receives drag and click, so a drag that starts between slots
        // still scrolls. Its clicks give index -1 and never open a slot.
        slotSliderParent.OnDrag += OnSlotSlider;
        slotSliderParent.OnClick += OnSlotClick;

        button[(int)Buttons.Back].OnClick += Button_Back;
        button[(int)Buttons.ArrowUp].OnClick += Arrow_Up;
        button[(int)Buttons.ArrowDown].OnClick += Arrow_Down;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // disable GamePad input for a while
        GamePadManager.Instance.AllowedButtons = null;
        GamePadManager.Instance.Current = null;

        // make sure we are setting right mode
        SetMode(this.mode);

        for (int i = 0; i < slotData.Length; i++)
            slotData[i].Deselect(true);

        for (int i = 0; i < menuScene.SaveGames.Length; i++)
        {
            slotData[i].LoadData(menuScene.SaveGames[i]);
        }

        // Every visit starts scrolled to the top, with the up arrow hidden and the down arrow
        // shown.
        slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, 0, slotPosition.localPosition.z);

        startPosition = slotPosition.localPosition.y;

        arrows[0].SetActive(false);
        arrows[1].SetActive(true);

        slot = 2;

        focusedId = -1;
        delta = 0;
        this.speed = 0;
        inertia = 0;

        draggedSlot = null;
        dragging = false;

        this.loadGame.LocalizateYesNo();
        this.loadGame.Hide();

        SlidersEnabled(true);

        UpdateSlots();

        selectedPadSlot = 0;
        targetPos.y = 0;

        // Ustalenie na który slot przewinąć w zależności od trybu i danych
        if (this.mode == Mode.NewGame)
        {
            // In NewGame mode the target is the first slot whose save does not exist, or slot 0 if
            // all exist. Input stays disabled until ScrollTo finishes and opens the popup for that
            // slot.
            int foundSlotLocal = 0;
            for (int i = 0; i < slotData.Length; i++)
            {
                if (slotData[i].saveInfo != null && slotData[i].saveInfo.exists == false)
                {
                    foundSlotLocal = i;
                    break;
                }
            }

            if (Platform.InputManagerScript.UseGamePad)
            {
                selectedPadSlot = Mathf.Clamp(foundSlotLocal, 0, slotData.Length);
                slotData[selectedPadSlot].Select();
            }

            foundSlot = foundSlotLocal;
            menuScene.DisableInput(); //disable input for a while 
            state = LoadSaveState.NonInteractive;
            StopCoroutine("ScrollTo");
            StartCoroutine("ScrollTo");
        }
        else
        {
            // Load mode starts interactive at once. A gamepad user gets slot 0 selected.
            state = LoadSaveState.Playing;
            if (Platform.InputManagerScript.UseGamePad)
            {
                selectedPadSlot = 0;
                slotData[selectedPadSlot].Select();
                ScrollToIndex(selectedPadSlot);
            }
        }

        lastTime = Time.realtimeSinceStartup; // make sure delta time is calculated properly

        pressedButtonIdx = -1;

        // Paired with the removal in OnExit, so that each visit adds exactly one handler.
        InputManagerScript.InputChanged += InputManagerScript_InputChanged;
    }

    /// <summary>
    /// Keeps gamepad selection in step with the active input device.
    /// </summary>
    private void InputManagerScript_InputChanged(InputMode mode)
    {
        // While the popup is open, pad selection moves to the slot the popup belongs to, and the
        // popup handles the switch itself.
        if (loadGame.isActiveAndEnabled)
        {
            this.selectedPadSlot = this.focusedId;
            this.loadGame.OnInputChanged(mode);
        }
        else
        {
            switch (mode)
            {
                case InputMode.GamePad:
                    FocusVisibleItem();
                    break;
                case InputMode.MouseAndKeyboard:
                    UnfocusItem();
                    break;
            }

        }
    }

    /// <summary>
    /// Selects the first slot whose centre position lies below the current scroll offset, or the
    /// last slot if none does. For example, at y = 10 the centres 0, 4.6 and 9.2 are passed, and
    /// slot 3 at 13.8 is chosen.
    /// </summary>
    private void FocusVisibleItem()
    {
        int focusedIndex = -1;
        float tY = slotPosition.localPosition.y;
        for (int i = 0; i < this.slotData.Length; i++)
        {
            slotData[i].Deselect(false);
            if (focusedIndex < 0 && GetCenterSlotPos(i) > tY)
            {
                Debug.Log(i + " " + GetCenterSlotPos(i) + " " + tY);
                focusedIndex = i;
            }
        }
        if (focusedIndex < 0)
            focusedIndex = slotData.Length - 1;

        this.selectedPadSlot = focusedIndex;
        this.slotData[selectedPadSlot].Select();
        ScrollToIndex(selectedPadSlot);
    }

    private void UnfocusItem()
    {
        if (selectedPadSlot >= 0 && selectedPadSlot < this.slotData.Length)
        {
            this.slotData[selectedPadSlot].Deselect(false);
            this.selectedPadSlot = -1;
        }
    }

    /// <summary>
    /// Scroll offset that brings a slot into view, clamped to the scroll range. Slots 1 and 2 both
    /// give 4.6, because indices from 2 onward are shifted down by one, so slot 3 gives 9.2.
    /// </summary>
    public float GetSlotPos(int slotId)
    {
        var result = sliderTick * Mathf.Clamp(slotId < 2 ? slotId : slotId - 1, 0, 100);
        result = Mathf.Clamp(result, sliderMin, sliderMax);
        return result;
    }

    /// <summary>
    /// Scroll offset that centres a slot. It mirrors the local y that CloneSlot gives the slot. For
    /// example, slot 12 gives 4.6 × 11 + 4.6 + 2.0 = 57.2, and its clone sits at -57.2. The result
    /// is then clamped to the scroll range.
    /// </summary>
    public float GetCenterSlotPos(int slotId)
    {
        var result = sliderTick * Mathf.Clamp(slotId < 2 ? slotId : slotId - 1, 0, 100);
        if (slotId > 1)
            result += sliderTick;
        if (slotId >= 10)
            result += 2.0f;
        if (slotId >= 31)
            result += 2.0f;
        if (slotId >= 29)
            result -= 4.6f;

        result = Mathf.Clamp(result, sliderMin, sliderMax);
        return result;
    }

    /// <summary>
    /// Jumps at once, with no easing, to the slot's GetSlotPos offset.
    /// </summary>
    public void MakeSureSlotVisible(int slotId)
    {
        slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, GetSlotPos(slotId), slotPosition.localPosition.z);
    }

    /// <summary>
    /// Places a copy of a slot one tick below the previous one. It adds an extra 2.0 gap from index
    /// 10 and another from index 31, and moves up one tick from index 29. The clone at index 29 is
    /// deactivated.
    /// </summary>
    private SlotData CloneSlot(SlotData source, int index)
    {
        GameObject clone = GameObject.Instantiate(source.gameObject) as GameObject;
        clone.transform.parent = source.gameObject.transform.parent;
        float lq = index * -sliderTick;
        if (index >= 10) lq -= 2.0f;
        if (index >= 31) lq -= 2.0f;
        if (index >= 29) lq += sliderTick;
        if (index == 29) clone.SetActive(false);
        clone.transform.localPosition = new Vector3(0, lq, 0);
        clone.transform.localRotation = Quaternion.identity;
        clone.name = "SLOT_" + index.ToString();

        SlotData data = clone.GetComponent<SlotData>();
        data.slotId = index;
        if (data.slotSprite != null)
            data.slotSprite.CloneMesh(false);
        

        return data;
    }

    public override void OnExit()
    {
        Platform.InputManagerScript.InputChanged -= InputManagerScript_InputChanged;
        base.OnExit();
    }

    /// <summary>
    /// Reads stick movement, falling back to the items axis. It steps selection up or down with
    /// key-repeat timing, and handles cancel and submit.
    /// </summary>
    private void UpdateGamePad()
    {
        if (!InputManager.AllowGamePad)
            return;

        Vector2 movement = Platform.InputManagerScript.movement;
        if (movement.x == 0 && movement.y == 0)
        {
            movement = Platform.InputManagerScript.items;
        }

        var inPopup = loadGame.isActiveAndEnabled;

        // Outside the popup any vertical input steps the list. While the popup is open the stick
        // must pass 0.8, so a small tilt does not close it.
        if ((movement.y != 0 && !inPopup) || (Mathf.Abs(movement.y) > 0.8f && inPopup))
        {
            if (Time.unscaledTime > delay)
            {
                delay = Time.unscaledTime + (padRepeadCount > 0 ? 0.1f : 0.4f);
                this.padRepeadCount = this.padRepeadCount + 1;

                int newPadSlot = selectedPadSlot;
                // Negative y moves to the next slot. Index 29 is stepped over in both directions.
                if (movement.y < 0)
                {
                    newPadSlot = Mathf.Clamp(selectedPadSlot + 1, 0, slotData.Length - 1);
                    if (newPadSlot == 29)
                        newPadSlot++;
                }
                else
                {
                    newPadSlot = Mathf.Clamp(selectedPadSlot - 1, 0, slotData.Length - 1);
                    if (newPadSlot == 29)
                        newPadSlot--;
                }

                this.pressedButtonIdx = -1;

                if (newPadSlot != selectedPadSlot)
                {
                    this.slotData[selectedPadSlot].Deselect(false);
                    this.selectedPadSlot = newPadSlot;
                    this.slotData[selectedPadSlot].Select();
                    ScrollToIndex(selectedPadSlot);
                    // Moving selection away from a slot closes that slot's popup.
                    if (loadGame.isActiveAndEnabled)
                        loadGame.Hide();
                }
            }
        }
        else
        {
            // Releasing the stick resets the timing, so the next press steps at once.
            padRepeadCount = 0;
            delay = 0;
        }

        if (Platform.InputManagerScript.cancel)
        {
            this.pressedButtonIdx = -1;
            // Cancel first closes an open popup and returns, so the same press cannot also submit.
            if (loadGame.isActiveAndEnabled)
            {
                loadGame.Hide();
                return;
            }
            else if (menuScene.TCEnabled)
            {
                GoBack();
            }
        }

        if (Platform.InputManagerScript.submit)
        {
            // Submit only queues the slot. Update acts on it later in the Playing state, so a
            // press made during an eased scroll waits until the scroll ends.
            if (!loadGame.isActiveAndEnabled)
            {
                focusedId = -1;
                pressedButtonIdx = selectedPadSlot;
            }
        }
    }

    /// <summary>
    /// Starts an eased scroll that centres the slot. Update switches back to Playing when the
    /// scroll arrives.
    /// </summary>
    protected void ScrollToIndex(int idx)
    {
        targetPos.y = GetCenterSlotPos(idx);
        state = LoadSaveState.GamePadScroll;
    }

    protected override void Update()
    {
        base.Update();
        float time = Time.realtimeSinceStartup;
        // Uses real time so that easing still works when Time.timeScale changes.
        deltaTime = Mathf.Clamp(time - lastTime, 0, 0.3f);
        lastTime = time;
        if (state == LoadSaveState.Playing)
        {
            if (pressedButtonIdx >= 0)
            {
                SlotCliked(pressedButtonIdx);
                pressedButtonIdx = -1;
            }

            UpdateGamePad();

            float newPosition = 0;
            if (dragging == false)
            {
                // Coasting: the speed set by a fling decays toward zero at a rate of 3 per second
                // of game time, and the position is clamped to the scroll range.
                speed = Mathf.Lerp(speed, 0, Time.deltaTime * 3);
                newPosition = slotPosition.localPosition.y + (Time.deltaTime * speed);
                newPosition = Mathf.Clamp(newPosition, sliderMin, sliderMax);

                slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, newPosition, slotPosition.localPosition.z);
            }
            else
            {
                // Dragging: the list follows the finger smoothly instead of jumping to it.
                newPosition = Mathf.Lerp(slotPosition.localPosition.y, startPosition + delta, Time.deltaTime * 10);
                newPosition = Mathf.Clamp(newPosition, sliderMin, sliderMax);

                slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, newPosition, slotPosition.localPosition.z);
            }

            UpdateSlots();
        }
        else if (state == LoadSaveState.NonInteractive || state == LoadSaveState.GamePadScroll)
        {
            if (state == LoadSaveState.GamePadScroll)
                UpdateGamePad();

            // Eases toward targetPos. It snaps and returns to Playing once the squared distance is
            // below 0.01, which is a distance of 0.1.
            slotPosition.localPosition = Vector3.Lerp(slotPosition.localPosition, targetPos, deltaTime * 8.0f);
            var delta = slotPosition.localPosition - targetPos;
            if (delta.sqrMagnitude < 0.01f)
            {
                slotPosition.localPosition = targetPos;
                state = LoadSaveState.Playing;
            }

            UpdateSlots();

        }
    }

    /// <summary>
    /// Handles release, hover and focus for both slot buttons and the parent collider.
    /// </summary>
    public void OnSlotClick(InputPhase inputPhase, ButtonBase button)
    {
        switch (inputPhase)
        {
            case InputPhase.InputBegan:
                break;
            case InputPhase.InputEnded:
                int idx = -1;
                idx = System.Array.IndexOf(this.slotSlider, button);
                this.draggedSlot = null;
                this.dragging = false;
                if (moved)
                {
                    // Turns the per-frame inertia into units per second. For example, 0.5 per
                    // frame at a smoothDeltaTime of about 0.0167 gives roughly 24 units per
                    // second.
                    speed = inertia * (0.8f / Time.smoothDeltaTime);
                }
                else if (idx > -1)
                {
                    SlotCliked(idx);
                }

                break;
            case InputPhase.InputFocusOn:
            case InputPhase.FocusOn:
                int i1 = System.Array.IndexOf(this.slotSlider, button);
                if (i1 >= 0) slotData[i1].Select();
                break;
            case InputPhase.InputFocusOff:
            case InputPhase.FocusOff:
                int i2 = System.Array.IndexOf(this.slotSlider, button);
                if (i2 >= 0) slotData[i2].Deselect(false);
                break;
        }
    }

    /// <summary>
    /// Focuses a slot and opens the popup for it. Clicking the slot that is already focused does
    /// nothing.
    /// </summary>
    void SlotCliked(int id)
    {
        // In NewGame mode, virtual and checkpoint slots cannot be chosen. In Load mode only
        // existing saves can be chosen.
        if (menuScene.SaveGames[id].isVirtual || menuScene.SaveGames[id].isCheckpoint)
            if (mode == Mode.NewGame)
                return;
        if (menuScene.SaveGames[id].exists || mode == Mode.NewGame)
        {
            if (focusedId != id)
            {
                FocusOff();
                slotData[id].FocusOn();
                if (mode == Mode.NewGame)
                {
                    // The popup text asks whether to overwrite an existing save or to use an empty
                    // slot.
                    if (menuScene.SaveGames[id].exists)
                    {
                        loadGame.dataText.localizedId = "M_Overwrite";
                        loadGame.dataText.UpdateLocalizedString();
                    }
                    else
                    {
                        loadGame.dataText.localizedId = "M_UseSlot";
                        loadGame.dataText.UpdateLocalizedString();
                    }

                }

                // The popup's placement depends on the slot's world y. It gets true with one tick
                // added, or false with one tick taken away. The extra 2.0 for ids 10 and 9 matches
                // the gap CloneSlot adds at index 10.
                if (slotData[id].gameObject.transform.position.y <= 0)
                {
                    loadGame.Show(true, slotData[id].gameObject.transform.localPosition.y + sliderTick + (id == 10 ? 2.0f : 0));
                }
                else
                {
                    loadGame.Show(false, slotData[id].gameObject.transform.localPosition.y - sliderTick - (id == 9 ? 2.0f : 0));
                }

                focusedId = id;
            }
        }
    }

    /// <summary>
    /// Only clears focusedId and does not touch slot visuals. SlotCliked calls slotData.FocusOn
    /// separately.
    /// </summary>
    public void FocusOff()
    {
        if (focusedId > -1)
        {
            focusedId = -1;
        }
    }

    public void SlidersEnabled(bool state)
    {
        for (int i = 0; i < slotSlider.Length; i++)
            slotSlider[i].SetEnable(state);

        slotSliderParent.SetEnable(state);
    }

    /// <summary>
    /// The parent slider's state stands for all slot buttons, because SlidersEnabled always sets
    /// them together.
    /// </summary>
    public bool AreSlidersEnabled()
    {
        return slotSliderParent.IsButtonEnabled;
    }

    public void Button_Back(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (button != null) button.OnFocusOff();
            // After a checkpoint selection, Back only returns the screen to Load mode and restores
            // input, and stays on this screen.
            if (!BackFromLoad())
            {
                menuScene.EnableInput();
                return;
            }
            ChangeScreenAfter(ViolettMenuScene.MenuScreens.Main);
        }
    }

    /// <summary>
    /// Both arrows reuse ScrollTo with foundSlot set to the first or last slot. Input is disabled
    /// until the scroll ends.
    /// </summary>
    public void Arrow_Up(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (button != null) button.OnFocusOff();
            foundSlot = 0;
            menuScene.DisableInput();
            StopCoroutine("ScrollTo");
            StartCoroutine("ScrollTo");
        }
    }

    public void Arrow_Down(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegan)
        {
            if (button != null) button.OnFocusOff();
            foundSlot = menuScene.SaveGames.Length - 1;
            menuScene.DisableInput();
            StopCoroutine("ScrollTo");
            StartCoroutine("ScrollTo");
        }
    }

    /// <summary>
    /// The first drag callback records the start point. Later callbacks update delta and inertia.
    /// </summary>
    public void OnSlotSlider(Vector3 position, ButtonBase button)
    {
        if (!dragging)
        {
            draggedSlot = button;
            startPosition = slotPosition.localPosition.y;
            startTouch = position.y;
            delta = 0;
            lastDelta = 0;
            inertia = 0;
            this.speed = 0;
            moved = false;
            dragging = true;
        }
        else
        {
            float newTouch = position.y;
            delta = newTouch - startTouch;
            inertia = Mathf.Lerp(inertia, delta - lastDelta, Time.deltaTime * 5);
            lastDelta = delta;
            // Nearest slot index at the current offset. For example, y = 9.2 rounds to 2.
            slot = (int)Mathf.Round(slotPosition.localPosition.y / sliderTick);

            // Once the list has moved more than 0.2 from where the drag began, the open focus is
            // dropped, and the release becomes a fling.
            if (Mathf.Abs(startPosition - slotPosition.localPosition.y) > 0.2f)
            {
                if (focusedId > -1)
                {
                    slotData[focusedId].FocusOff();
                    focusedId = -1;
                }
                moved = true;
            }
        }
    }

    /// <summary>
    /// Refreshes every slot and the separators. It toggles the arrows at the scroll ends and keeps
    /// the last-used-save marker on its slot.
    /// </summary>
    private void UpdateSlots()
    {
        for (int i = 0; i < slotData.Length; i++)
            slotData[i].UpdateSlot();

        // The up arrow hides within 2.375 ticks (10.925) of the top. The down arrow hides within
        // 0.375 ticks (1.725) of sliderMax.
        if (slotPosition.localPosition.y <= sliderTick * 2 + sliderTick * 0.375f)
        {
            SetArrow(0, false);
        }
        else
        {
            SetArrow(0, true);
        }

        if (slotPosition.localPosition.y >= sliderTick * (menuScene.SaveGames.Length - 2) - sliderTick * 0.375f)
        {
            SetArrow(1, false);
        }
        else
        {
            SetArrow(1, true);
        }

        // The marker is reparented only when the last-used slot changes. Its alpha is copied from
        // the slot every call, so it fades with the slot.
        if (selectedSlot != ViolettPlayerPrefs.LastSaveGameSlot)
        {
            selectedSlot = ViolettPlayerPrefs.LastSaveGameSlot;

            if (selectedSlot >= 0 && selectedSlot < this.slotData.Length)
            {
                selection.parent = slotData[selectedSlot].transform.GetChild(0);
                selection.localPosition = new Vector3(-12.97f, 0, -1.0f);
                if (!selection.gameObject.activeSelf)
                    selection.gameObject.SetActive(true);
            }
            else
            {
                if (selection.gameObject.activeSelf)
                    selection.gameObject.SetActive(false);
            }

        }

        if (selectedSlot >= 0 && selectedSlot < this.slotData.Length)
        {
            Color col = selection.GetComponent<Renderer>().material.color;
            col.a = slotData[selectedSlot].Alfa;
            selection.GetComponent<Renderer>().material.color = col;
        }

        separatorColor1.UpdateSlot();
        separatorColor2.UpdateSlot();
    }

    void SetArrow(int id, bool state)
    {
        if (arrows[id].activeSelf != state)
            arrows[id].SetActive(state);
    }

    /// <summary>
    /// When the input manager allows it, Back answers No to an open popup. This is the case when
    /// the sliders are disabled and the popup is active. Otherwise it leaves the screen.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        if (menuScene.IsInputEnabled())
        {
            if (!AreSlidersEnabled() && loadGame.isActiveAndEnabled)
                loadGame.Button_No(InputPhase.InputBegan, null);
            else
                Button_Back(InputPhase.InputBegan, null);
        }
    }

    /// <summary>
    /// Opens the list in NewGame mode for a checkpoint. It scrolls to the first slot that has no
    /// save and is not a checkpoint, or to slot 0, and then opens that slot's popup.
    /// </summary>
    public void SelectAutosaveForCheckpoint(int slot)
    {
        int foundSlot = 0;
        for (int i = 0; i < slotData.Length; i++)
        {
            if (this.slotData[i].saveInfo != null && slotData[i].saveInfo.exists == false && slotData[i].saveInfo.isCheckpoint == false)
            {
                foundSlot = i;
                break;
            }
        }

        this.checkpointSlot = slot;
        this.foundSlot = foundSlot;
        SetMode(Mode.NewGame);
        menuScene.DisableInput(); //disable input for a while 
        StopCoroutine("ScrollTo");
        StartCoroutine("ScrollTo");
        state = LoadSaveState.NonInteractive;
    }

    /// <summary>
    /// Glides to foundSlot with SmoothStep over a normalised time. It finishes one frame after
    /// reaching the target, then restores input and, in NewGame mode, opens the slot's popup.
    /// </summary>
    private IEnumerator ScrollTo()
    {
        state = LoadSaveState.NonInteractive;

        int saveSlot = foundSlot;
        // GetSlotPos clamps to the same range as the loop below, so the clamp there never keeps y
        // from reaching the target.
        float targetY = GetSlotPos(saveSlot);
        float startY = slotPosition.localPosition.y;
        speed = 0;
        isScrolling = true;
        float scrollTime = 0;
        // Longer distances run slightly slower in normalised time. A 46-unit scroll advances 1.8
        // per second, about 0.56 s in total, and a 0-unit scroll advances 2.
        float scrollStep = 2.0f - (Mathf.Abs(targetY - startY) / 230.0f);

        while (true)
        {
            float y = Mathf.SmoothStep(startY, targetY, scrollTime);

            y = Mathf.Clamp(y, sliderMin, sliderMax);
            scrollTime += Time.deltaTime * scrollStep;
            bool finished = Mathf.Abs(y - targetY) < 0.01f;
            if (finished)
                y = targetY;

            slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, y, slotPosition.localPosition.z);
            UpdateSlots();

            yield return null;
            if (finished)
            {
                state = LoadSaveState.Playing;
                menuScene.EnableInput();
                MakeSureSlotVisible(saveSlot);
                if (mode == Mode.NewGame)
                {
                    if (Platform.InputManagerScript.UseGamePad)
                    {
                        if (selectedPadSlot >= 0 && selectedPadSlot < this.slotData.Length)
                            this.slotData[selectedPadSlot].Deselect(false);
                        selectedPadSlot = saveSlot;
                        selectedPadSlot = Mathf.Clamp(saveSlot, 0, slotData.Length);
                        slotData[selectedPadSlot].Select();
                    }
                    SlotCliked(saveSlot);
                }

                isScrolling = false;

                break;
            }
        }
    }

    /// <summary>
    /// Returns false when only the checkpoint mode was undone, so the caller stays on this screen.
    /// </summary>
    private bool BackFromLoad()
    {
        if (checkpointSlot >= 0)
        {
            checkpointSlot = -1;
            foundSlot = -1;
            SetMode(Mode.Load);
            if (focusedId >= 0)
            {
                loadGame.Hide();
                FocusOff();
                SlidersEnabled(true);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets the title text and enables or disables virtual and checkpoint slots. Load mode also
    /// resets the popup question. Assumes slotData and SaveGames have the same length, as
    /// Initialize arranges.
    /// </summary>
    private void SetMode(Mode mode)
    {
        this.mode = mode;
        switch (mode)
        {
            case Mode.NewGame:
                foreach (var text in this.titleText)
                {
                    text.localizedId = "M_NewGame";
                    text.UpdateLocalizedString();
                }
                for (int i = 0; i < this.slotData.Length; i++)
                {
                    if (menuScene.SaveGames[i].isVirtual || menuScene.SaveGames[i].isCheckpoint)
                    {
                        this.slotData[i].DisableSlot();
                        this.slotData[i].UpdateSlot();
                    }
                }
                break;
            case Mode.Load:
                foreach (var text in titleText)
                {
                    text.localizedId = "M_LoadGame";
                    text.UpdateLocalizedString();
                }
                loadGame.dataText.localizedId = "M_LoadQuestion";
                loadGame.dataText.UpdateLocalizedString();
                for (int i = 0; i < this.slotData.Length; i++)
                {
                    if (menuScene.SaveGames[i].isVirtual || menuScene.SaveGames[i].isCheckpoint)
                    {
                        this.slotData[i].EnableSlot();
                        this.slotData[i].UpdateSlot();
                    }
                }
                break;
        }


    }
}
