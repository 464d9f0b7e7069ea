/*
 * Drives a scrollable list of save-slot rows that all hang under one parent transform, whose local
 * y is the scroll offset. RescanSaveGamesInfo builds SaveGames and the matching row and button
 * arrays, and MoveIn and MoveOut depend on those arrays. Update runs a small state machine. In
 * NonInteractive and GamePadScroll it eases the parent toward targetPos. In Playing it follows a
 * drag, applies the speed left after a fling, and handles gamepad stepping. Picking a row opens
 * the confirmation panel next to it. SelectAutosaveForCheckpoint temporarily switches the list
 * into ChangeSlot mode, and ShouldClose or OnUnPausePressed undo that.
 */
using UnityEngine;
using System.Collections;

public class GuiLoadSave : MonoBehaviour, ISlotMenu
{
	public const float WHEEL_SPEED = 100;

	public PauseUI pauseUI;

	public LoadSaveState state;

	/// <summary>
	/// Parent of all slot rows. Its local y is the scroll offset and is kept within sliderMin and
	/// sliderMax.
	/// </summary>
	public GameObject Sloty;
	public GuiLoadGame loadGame;
	public Transform selection;

	/// <summary>
	/// Destination that Update eases Sloty toward while state is NonInteractive or GamePadScroll.
	/// Once within 0.1 units (sqrMagnitude 0.01), state becomes Playing.
	/// </summary>
	private Vector3 targetPos;
	private bool dragging;
	/// <summary>
	/// Scroll velocity in local units per second. A drag release sets it and Update decays it
	/// toward zero.
	/// </summary>
	private float speed;
	/// <summary>
	/// Sloty's y when the current drag began. The drag target is startPosition plus delta.
	/// </summary>
	private float startPosition;
	/// <summary>
	/// Converts pointer movement into list units. MoveIn sets it to 1 / localScale.y, so a scale of
	/// 0.5 gives 2.
	/// </summary>
	public float srcollMult = 1;
	public GameObject separator1;
	public GameObject separator2;
	[System.NonSerialized]
	public bool overridenToSave;
	
	/// <summary>
	/// Invisible makes Update do nothing. NonInteractive eases to targetPos and ignores input.
	/// Playing handles drag, inertia and gamepad. GamePadScroll eases to targetPos while still
	/// reading the gamepad.
	/// </summary>
	public enum LoadSaveState
	{
		Invisible,
		NonInteractive,
		Playing,
		GamePadScroll
	}

	public Button[] buttons;
	public LoadSeparatorColor separatorColor1;
	public LoadSeparatorColor separatorColor2;
	
	/// <summary>
	/// Frame time is taken from realtimeSinceStartup, so it keeps advancing while timeScale is
	/// zero. It is clamped to 0.3 s so one long frame cannot jump the list.
	/// </summary>
	private float lastTime;
	private float deltaTime = 0.3f;

	/// <summary>
	/// Row index queued by gamepad submit and consumed at the start of the next Playing Update. -1
	/// means nothing is queued.
	/// </summary>
	protected int pressedButtonIdx = -1;

	private float delay = 0;
	/// <summary>
	/// Row highlighted for gamepad navigation, or -1 for none.
	/// </summary>
	protected int selectedPadSlot;

	/// <summary>
	/// Steps taken while the stick is held. The first step waits 0.4 s and later repeats wait 0.1
	/// s.
	/// </summary>
	private int padRepeadCount = 0;

	public float border = 9;
	public float borderSize = 0.3f;

	/// <summary>
	/// Keeps Sloty's scene position as the initial target and wires buttons[0] to scroll up and
	/// buttons[1] to scroll down.
	/// </summary>
	private void Awake()
	{
		state = LoadSaveState.Invisible;
		targetPos = Sloty.transform.localPosition;
		
		selection.gameObject.SetActive(true);
		buttons[0].OnClick += Arrow_Up;
		buttons[1].OnClick += Arrow_Down;
	}

	public GameObject[] arrows;
	public SpriteText[] titleText;
	
	public enum Mode { LoadGame, ChangeSlot }

	public Mode mode;

	/// <summary>
	/// While the confirmation panel is open, the focused row becomes the pad selection and the
	/// change is passed on. Otherwise gamepad highlights a row in view and mouse clears the
	/// highlight.
	/// </summary>
	public void OnInputChanged(InputMode mode)
	{
		if (loadGame.isActiveAndEnabled)
		{
			selectedPadSlot = focusedId;
			loadGame.OnInputChanged(mode);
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
			};
		}
	}

	/// <summary>
	/// Deselects every row and picks the first one whose centred position lies above the current
	/// scroll y. At y 0, row 0 gives 0, which is not greater, and row 1 gives 4.6, so row 1 is
	/// picked. If no row qualifies, the last row is used.
	/// </summary>
	private void FocusVisibleItem()
	{
        int visibleSlot = -1;
        float center = Sloty.transform.localPosition.y;
        for (int i = 0; i < slotData.Length; i++)
		{
            slotData[i].Deselect();
            if (visibleSlot < 0)
            {
                if (GetCenterSlotPos(i) > center)
                {
                    visibleSlot = i;
                }
            }
		}

        if (visibleSlot < 0)
        {
            visibleSlot = slotData.Length - 1;
        }

        selectedPadSlot = visibleSlot;
        slotData[selectedPadSlot].Select();
        ScrollTo(selectedPadSlot);
	}

	/// <summary>
	/// Does nothing when no valid row is highlighted, so calling it twice is harmless.
	/// </summary>
	private void UnfocusItem()
	{
		if (selectedPadSlot >= 0 && selectedPadSlot < slotData.Length)
		{
			slotData[selectedPadSlot].Deselect();
            selectedPadSlot = -1;
		}
	}

	private void UpdateGamePad()
	{
		if (Platform.InputManagerScript.UseMouseAndKeyboard)
			return;

		if (!InputManager.AllowGamePad)
			return;

		Vector2 v = Platform.InputManagerScript.movement;

		// Falls back to the second axis when the movement stick is at rest.
		if (v.x == 0 && v.y == 0)
		{
			v = Platform.InputManagerScript.items;
		}

        bool loadActive = loadGame.isActiveAndEnabled;
		// With the panel closed, any vertical input steps. With it open, only a push past 0.8
		// steps, so a slight tilt leaves the panel open.
		if ((v.y != 0 && !loadActive) || (Mathf.Abs(v.y) > 0.8f && loadActive))
		{
			if (Time.unscaledTime > delay)
			{
				delay = Time.unscaledTime + ((padRepeadCount > 0) ? 0.1f : 0.4f);
				padRepeadCount++;

				int newPos = selectedPadSlot;
				// Negative y moves down the list toward higher indices.
				if (v.y < 0)
				{
					newPos = Mathf.Clamp(selectedPadSlot + 1, 0, slotData.Length - 1);
					// Row 29 is skipped because CloneSlot deactivates it. Stepping down from 28
					// lands on 30 and stepping up from 30 lands on 28.
					if (newPos == 29) // separator
					{
						newPos++;
					}
				}
				else
				{
					newPos = Mathf.Clamp(selectedPadSlot - 1, 0, slotData.Length - 1);
					if (newPos == 29) // separator
					{
						newPos--;
					}
				}

                // Any stick step cancels a submit that has not been handled yet.
                pressedButtonIdx = -1;

				if (newPos != selectedPadSlot)
				{
                    slotData[selectedPadSlot].Deselect();
                    selectedPadSlot = newPos;
					slotData[selectedPadSlot].Select();

					ScrollTo(selectedPadSlot);

                    if (loadGame.isActiveAndEnabled)
                    {
                        loadGame.Hide();
                    }
				}
			}
		}
		else
		{
			// Releasing the stick resets the repeat timing, so the next push steps at once.
			padRepeadCount = 0;

			delay = 0;
		}

		// Cancel closes an open panel first. Only with no panel open does it go back in the pause
		// menu.
		if (Platform.InputManagerScript.cancel)
		{
            pressedButtonIdx = -1;

            if (loadGame.isActiveAndEnabled)
            {
                loadGame.Hide();
                return;
            }
            else
			{
				pauseUI.GamePadButtonClick(PauseUI.ButtonType.LoadSaveBack);
			}
		}

		if (Platform.InputManagerScript.submit && !loadGame.isActiveAndEnabled)
		{
            // Clearing focusedId makes SlotCliked treat the row as newly focused, so the panel
            // opens even if that row was focused before.
            focusedId = -1;
            pressedButtonIdx = selectedPadSlot;
		}
	}

	private void Update()
	{
        float currentTime = Time.realtimeSinceStartup;
        deltaTime = Mathf.Clamp(currentTime - lastTime, 0, 0.3f);
        lastTime = currentTime;

		if (state == LoadSaveState.Playing)
		{
			if (pressedButtonIdx >= 0)
			{
                SlotCliked(pressedButtonIdx);
                pressedButtonIdx = -1;
			}

			UpdateGamePad();

			float y = 0;
			if (!dragging)
			{
				// After a release, speed decays by a deltaTime * 3 fraction each frame. At 60 fps
				// that is about 5% per frame, and it is added to y as a glide.
				speed = Mathf.Lerp(speed, 0, deltaTime * 3);
				y = Sloty.transform.localPosition.y + deltaTime * speed;
				
				y = Mathf.Clamp(y, sliderMin, sliderMax);
				
				Sloty.transform.localPosition = new Vector3(Sloty.transform.localPosition.x, y, Sloty.transform.localPosition.z);
			}
			else
			{
				// While dragging, y is eased toward the pointer target rather than set to it,
				// which smooths jittery input.
				y = Mathf.Lerp(Sloty.transform.localPosition.y, startPosition + delta, (deltaTime) * 5);
				y = Mathf.Clamp(y, sliderMin, sliderMax);
				Sloty.transform.localPosition = new Vector3(Sloty.transform.localPosition.x, y, Sloty.transform.localPosition.z);
			}
			
			// Returning here keeps the Playing branch from also running the easing branch below.
			UpdateSlots();
			return;
		}
		if (state == LoadSaveState.NonInteractive || state == LoadSaveState.GamePadScroll)
		{
			if (state == LoadSaveState.GamePadScroll)
			{
				UpdateGamePad();
			}

			// Exponential ease that covers a deltaTime * 8 fraction of the remaining distance each
			// frame.
			Sloty.transform.localPosition = Vector3.Lerp(Sloty.transform.localPosition, targetPos, deltaTime * 8);
			if ((Sloty.transform.localPosition - targetPos).sqrMagnitude < 0.01f)
			{
				Sloty.transform.localPosition = targetPos;
				state = LoadSaveState.Playing;

				// Set by SelectAutosaveForCheckpoint. Once the list has settled on the found row,
				// that row is highlighted and the save question opens. Both fields are then reset
				// so this runs only once.
				if (checkpointSlot >= 0)
				{
					if (selectedPadSlot >= 0 && selectedPadSlot < slotData.Length)
					{
						slotData[selectedPadSlot].Deselect();
					}
					selectedPadSlot = foundSlot;

					selectedPadSlot = Mathf.Clamp(foundSlot, 0, slotData.Length);
					slotData[selectedPadSlot].Select();

					OnCheckPointActivateQuestion(checkpointSlot, foundSlot);
					checkpointSlot = -1;
					foundSlot = -1;
				}
			}

			UpdateSlots();
		}
	}

	/// <summary>
	/// Calls SetActive only when the state actually changes.
	/// </summary>
	private void SetArrow(int id, bool state)
	{
		if (arrows[id].activeSelf != state)
		{
			arrows[id].SetActive(state);	
		}
	}
	
	private void UpdateSlots()
	{
		for (int i = 0; i < slotData.Length; i++)
		{
			slotData[i].UpdateSlot();
		}

		// The up arrow hides within 2.375 ticks of the top, which is 10.925 units with a 4.6 tick.
		if (Sloty.transform.localPosition.y <= sliderTick * 2 + sliderTick * 0.375f)
		{
			SetArrow(0, false);
		}
		else
		{
			SetArrow(0, true);
		}

		// The down arrow hides near the bottom limit. With 31 entries that is 4.6 * 29 - 1.725 =
		// 131.675.
		if (Sloty.transform.localPosition.y >= sliderTick * (slotData.Length - 2) - sliderTick * 0.375f)
		{
			SetArrow(1, false);
		}
		else
		{
			SetArrow(1, true);
		}

        // The last-save marker moves only when LastSaveGameSlot changes. selectedSlot starts at
        // -1000, so the first pass always places it.
        if (selectedSlot != ViolettPlayerPrefs.LastSaveGameSlot)
        {
			selectedSlot = ViolettPlayerPrefs.LastSaveGameSlot;

			if ((selectedSlot >= 0) && (selectedSlot < slotData.Length))
			{
				selection.parent = slotData[selectedSlot].transform.GetChild(0);
				selection.localPosition = new Vector3(-10.6f, 0, -1);

				if (!selection.gameObject.activeSelf)
				{
					selection.gameObject.SetActive(true);
				}
			}
			else
			{
				if (selection.gameObject.activeSelf)
				{
					selection.gameObject.SetActive(false);
				}
			}
		}

		separatorColor1.UpdateSlot();
		separatorColor2.UpdateSlot();

		// The marker's alpha follows its row's Alfa every frame.
		if ((selectedSlot >= 0) && (selectedSlot < slotData.Length))
		{
			Color clr = selection.GetComponent<Renderer>().material.color;
			clr.a = slotData[selectedSlot].Alfa;
			selection.GetComponent<Renderer>().material.color = clr;
		}
	}

	private int selectedSlot = -1000;

	protected bool isEnabled = false;
	public bool IsEnabled {
		get {
			return isEnabled;
		}
	}
	
	/// <summary>
	/// Stops any arrow scroll, sets the title texts for the mode, and fills the rows from
	/// SaveGames. It then places the list at y -20, resets drag state and subscribes the row
	/// handlers. Finally it enters NonInteractive with target y 0, so Update eases the list up into
	/// place.
	/// </summary>
	public void MoveIn() {
		isEnabled = true;

		StopScrolling();

		switch (mode)
		{
			case Mode.ChangeSlot:
                for (int i = 0; i < titleText.Length; i++)
				{
					titleText[i].localizedId = "M_ChangeSlot";
					titleText[i].UpdateLocalizedString();
				}
				break;
			case Mode.LoadGame:
                for (int i = 0; i < titleText.Length; i++)
				{ 
					titleText[i].localizedId = "M_LoadGame";
					titleText[i].UpdateLocalizedString();
				}
                loadGame.dataText.localizedId = "M_LoadQuestion";
                loadGame.dataText.UpdateLocalizedString();
                break;
		}

		for (int i = 0; i < SaveGames.Length; i++)
		{
			slotData[i].LoadData(SaveGames[i]);
		}

		targetPos.y = -20;
		
		Camera c = AdventureScene.Instance.gameUI.cam;
		// orthographicSize * aspect is half the camera's view width. That point is converted from
		// camera space into Sloty's parent space to get the x position.
		targetPos.x = c.orthographicSize * c.aspect;
		
		targetPos.x = Sloty.transform.parent.InverseTransformPoint(c.transform.TransformPoint(targetPos)).x;
		Sloty.transform.localPosition = new Vector3(targetPos.x, targetPos.y, Sloty.transform.localPosition.z);
		startPosition = Sloty.transform.localPosition.y;

		arrows[0].SetActive(false);
		arrows[1].SetActive(true);

		srcollMult = 1 / transform.localScale.y;

		slot = 2;
		focusedId = -1;
		delta = 0;
		speed = 0;
		inertia = 0;
		draggedSlot = null;
		dragging = false;

		loadGame.LocalizateYesNo();

		loadGame.Hide();

		SlidersEnabled(true);
		UpdateSlots();
		
		// Handlers added here are removed in MoveOut. Keep the two calls paired so each handler is
		// attached only once.
		for (int i = 0; i < slotData.Length; i++)
		{
			slotSlider[i].OnClick += this.OnSlotClick;
			slotSlider[i].OnDrag += this.OnSlotSlider;
            slotData[i].Deselect(true);
		}

		slotSliderParent.OnDrag += this.OnSlotSlider;
		slotSliderParent.OnClick += OnSlotClick;
		
		state = LoadSaveState.NonInteractive;
		// Resetting lastTime keeps the first deltaTime from covering the whole time the list was
		// hidden.
		lastTime = Time.realtimeSinceStartup;
		targetPos.y = 0;

		selectedPadSlot = 0;

        pressedButtonIdx = -1;
		if (Platform.InputManagerScript.UseGamePad) // on consoles
		{
			slotData[selectedPadSlot].Select();
		}
	}

    public void MakeSureSlotVisible(int slotId)
    {
        Sloty.transform.localPosition = new Vector3(Sloty.transform.localPosition.x, 
            GetSlotPos(slotId), 
            Sloty.transform.localPosition.z);
    }

    /// <summary>
    /// Rows 0 and 1 map to their own index and later rows map to index minus one, then the result
    /// is clamped. Row 5 gives 4 * 4.6 = 18.4, and rows 1 and 2 both give 4.6.
    /// </summary>
    public float GetSlotPos(int slotId)
    {
        float targetY = sliderTick * Mathf.Clamp((slotId < 2) ? slotId : slotId - 1, 0, 100);
        targetY = Mathf.Clamp(targetY, sliderMin, sliderMax);

        return targetY;
    }

    /// <summary>
    /// Starts from the same base as GetSlotPos and adds one tick from row 2 on. It adds 2 at row 10
    /// and again at row 31 for the separator gaps, and subtracts a tick from row 29 for the hidden
    /// row. Row 30 gives 133.4 + 4.6 + 2 - 4.6 = 135.4, which clamps to 133.4 with 31 entries.
    /// </summary>
    public float GetCenterSlotPos(int slotId)
    {
        float targetY = sliderTick * Mathf.Clamp((slotId < 2) ? slotId : slotId - 1, 0, 100);

        if (slotId > 1)
        {
            targetY += sliderTick;
        }

        if (slotId >= 10)
        {
            targetY += 2;
        }

        if (slotId >= 31)
        {
            targetY += 2;
        }

        if (slotId >= 29)
        {
            targetY -= sliderTick;
        }

        targetY = Mathf.Clamp(targetY, sliderMin, sliderMax);

        return targetY;
    }

    /// <summary>
    /// Eases the list back to y -20 and unsubscribes the handlers that MoveIn attached.
    /// </summary>
    public void MoveOut()
	{
		isEnabled = false;

		StopScrolling();

		state = LoadSaveState.NonInteractive;
		lastTime = Time.realtimeSinceStartup;
		targetPos.y = -20;
		
		for (int i = 0; i < slotData.Length; i++)
		{
			slotSlider[i].OnClick -= this.OnSlotClick;
			slotSlider[i].OnDrag -= this.OnSlotSlider;
		}
		
		slotSliderParent.OnDrag -= this.OnSlotSlider;
		slotSliderParent.OnClick -= OnSlotClick;
	}

	/// <summary>
	/// StopCoroutine with a string stops only coroutines started by name, which is how Arrow_Up and
	/// Arrow_Down start ScrollTo.
	/// </summary>
	private void StopScrolling()
	{
		isScrolling = false;
		StopCoroutine("ScrollTo");
	}

	/// <summary>
	/// A press halts an arrow scroll. A release ends the drag: if the list moved, inertia becomes
	/// fling speed; otherwise it counts as a click on the row. Focus phases only highlight or
	/// unhighlight rows.
	/// </summary>
	public void OnSlotClick(InputPhase inputPhase, ButtonBase button)
	{
		switch (inputPhase)
		{
		case InputPhase.InputBegan:
			StopScrolling();
			break;

		case InputPhase.InputEnded:
			{
				int slot = -1;
				
				// slotSliderParent is not in slotSlider, so releasing on it yields -1 and never
				// clicks a row.
				slot = System.Array.IndexOf(slotSlider, button);
				draggedSlot = null;
				dragging = false;
				
				if (moved)
				{
					// inertia is a smoothed per-event change, so multiplying by 32 turns it into
					// units per second.
					speed = inertia * 32;
				}
				else
				{
                    if (slot > -1)
                    {
                        SlotCliked(slot);
                    }
                }
			}
			break;
		case InputPhase.InputFocusOn:
		case InputPhase.FocusOn:
		{
			int slot = System.Array.IndexOf(slotSlider, button);
			if (slot >= 0)
			{
				slotData[slot].Select();
			}
		}
			break;
		case InputPhase.InputFocusOff:
		case InputPhase.FocusOff:
		{
			int slot = System.Array.IndexOf(slotSlider, button);
			if (slot >= 0)
			{
                slotData[slot].Deselect();
            }
		}
			break;
		}
	}

	/// <summary>
	/// Does not move the list itself. It sets the target and GamePadScroll so that Update eases
	/// there while still reading the pad.
	/// </summary>
	protected void ScrollTo(int idx)
	{
		targetPos.y = GetCenterSlotPos(idx);
        state = LoadSaveState.GamePadScroll;
    }

	/// <summary>
	/// In ChangeSlot mode, virtual and checkpoint rows cannot be chosen. In LoadGame mode, only
	/// existing saves respond. Clicking the row that is already focused does nothing.
	/// </summary>
	private void SlotCliked(int id)
	{
		if (SaveGames[id].isVirtual || SaveGames[id].isCheckpoint)
		{
			if (mode == Mode.ChangeSlot)
			{
				return;
			}
		}

		if (SaveGames[id].exists || mode == Mode.ChangeSlot)
		{
			if (focusedId != id)
			{
				FocusOff();
				slotData[id].FocusOn();

				if (mode == Mode.ChangeSlot)
				{
					if (SaveGames[id].exists)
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
				
				// Rows below y 15 in gameUI space get the panel one tick above them with true;
				// other rows get it one tick below with false.
				if (AdventureScene.Instance.gameUI.transform.InverseTransformPoint(slotData[id].gameObject.transform.position).y < 15)
				{
					loadGame.Show(true, slotData[id].gameObject.transform.localPosition.y + sliderTick);
				}
				else
				{
					loadGame.Show(false, slotData[id].gameObject.transform.localPosition.y - sliderTick);
				}
				focusedId = id;
			}
		}
	}

	public void FocusOff()
	{
		if (focusedId > -1)
		{
			slotData[focusedId].FocusOff();
			focusedId = -1;
		}
	}

	public void SlidersEnabled(bool state)
	{
		for (int i = 0; i < slotSlider.Length; i++)
		{
			slotSlider[i].SetEnable(state);
		}
		slotSliderParent.SetEnable(state);
	}

	public bool AreSlidersEnabled()
	{
		return slotSliderParent.IsButtonEnabled;
	}

	private float delta;
	private float lastDelta;
	private float inertia;
	/// <summary>
	/// Becomes true once Sloty has moved more than 0.2 from the drag start, which turns the release
	/// into a fling instead of a click.
	/// </summary>
	private bool moved;
	private float startTouch;
	public ButtonBase draggedSlot;
	
	/// <summary>
	/// The first event of a drag only records the start values. Later events update delta, which
	/// Update uses as the target offset, and update the smoothed inertia.
	/// </summary>
	public void OnSlotSlider(Vector3 position, ButtonBase button)
	{
		if (!dragging)
		{
			StopScrolling();
			draggedSlot = button;
			startPosition = Sloty.transform.localPosition.y;
			startTouch = position.y;
			delta = 0;
			lastDelta = 0;
			inertia = 0;
			speed = 0;
			moved = false;
			dragging = true;
			return;
		}
		float touchPosition = position.y;
		delta = (touchPosition - startTouch) * srcollMult;
		inertia = Mathf.Lerp(inertia, delta - lastDelta, (deltaTime * 5));
		
		lastDelta = delta;

		// Nearest tick index to the current scroll y.
		slot = (int)Mathf.Round(Sloty.transform.localPosition.y / sliderTick);
		
		if (Mathf.Abs(startPosition - Sloty.transform.localPosition.y) > 0.2f)
		{
			if (focusedId > -1)
			{
				slotData[focusedId].FocusOff();
				focusedId = -1;
			}

			moved = true;
		}
	}
	
	private float sliderMax = 87.4f;
	private float sliderMin = 0;
	public int slot;
	public ButtonBase[] slotSlider;
	public ButtonBase slotSliderParent;
	public SlotData[] slotData;
	
	/// <summary>
	/// Builds 31 save-slot entries, plus 21 level entries when IsDeveloper is true. Each slot entry
	/// gets its index and whether it is 10 or more. Each level entry gets Location i - 31, so entry
	/// 31 maps to Location 0.
	/// </summary>
	public void RescanSaveGamesInfo()
	{
		int extra = AdventureManager.IsDeveloper ? 21 : 0;
		SaveGames = new ViolettMenuScene.SaveGameInfo[31 + extra];

		for (int i = 0; i < 31; i++) // Slots
		{
			SaveGames[i] = new ViolettMenuScene.SaveGameInfo(i, i >= 10);
		}

		for (int i = 31; i < SaveGames.Length; i++) // Levels
		{
			SaveGames[i] = new ViolettMenuScene.SaveGameInfo(i, (Location)(i - 10 - 21));
		}

		if (extra == 0)
		{
			separator2.SetActive(false);
		}

		for (int i = 0; i < SaveGames.Length; i++)
		{
			SaveGames[i].Rescan();
		}
		
		// Extra rows are destroyed. Missing rows are cloned from the last existing row, so
		// slotData must hold at least one row.
		if (slotData.Length > SaveGames.Length)
		{
			for (int i = SaveGames.Length; i < slotData.Length; i++)
			{
				slotData[i].gameObject.SetActive(false);
				Destroy(slotData[i].gameObject);
			}
			
			System.Array.Resize(ref slotData, SaveGames.Length);
		}
		else if (slotData.Length < SaveGames.Length)
		{
			int lastIdx = slotData.Length - 1;
			System.Array.Resize(ref slotData, SaveGames.Length);
			
			for (int i = lastIdx + 1; i < slotData.Length; i++)
			{
				slotData[i] = CloneSlot(slotData[lastIdx], i);
			}
		}

		// The scroll limit is two ticks short of the entry count: 52 entries give 4.6 * 50 = 230.
		sliderMax = sliderTick * (SaveGames.Length - 2);
		
		slotSlider = new ButtonBase[slotData.Length];
		for (int i = 0; i < slotData.Length; i++)
		{
			slotSlider[i] = slotData[i].gameObject.GetComponent<ButtonBase>();
			
			if (slotData[i].slotSprite != null)
				slotData[i].slotSprite.CloneMesh();
		}

		// Every row is initialised before LoadData fills it.
		for (int i = 0; i < slotData.Length; i++)
		{
			slotData[i].Init(this);
		}
		
		separatorColor1.Init(this);
		separatorColor2.Init(this);

		for (int i = 0; i < SaveGames.Length; i++)
		{
			slotData[i].LoadData(SaveGames[i]);
		}
	}
	
	/// <summary>
	/// Lays out the clone at -index * tick. It shifts 2 further for each separator, at 10 and at
	/// 31, and pulls back one tick from 29 because row 29 is hidden. Index 31 gives -142.6 - 4 +
	/// 4.6 = -142.0.
	/// </summary>
	private SlotData CloneSlot(SlotData source, int index)
	{
		GameObject go = (GameObject)Instantiate(source.gameObject);
		go.transform.parent = source.gameObject.transform.parent;

		float y = index * (-sliderTick);
		if (index >= 10) // separator
		{
			y -= 2;
		}
		if (index >= 31) // separator
		{
			y -= 2;
		}
		if (index >= 29)
		{
			y += sliderTick;
		}

		if (index == 29)
		{
			go.SetActive(false);
		}

		go.transform.localPosition = new Vector3(0, y, 0);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.name = "SLOT_" + index;

		SlotData slot = go.GetComponent<SlotData>();
		slot.slotId = index;
		if (slot.slotSprite != null)
		{
			slot.slotSprite.CloneMesh();
		}
		
		return slot;
	}

	private float sliderTick = 4.6f;
	public int focusedId = -1;

	int ISlotMenu.focusedId { get { return focusedId; } }
	ButtonBase ISlotMenu.draggedSlot { get { return draggedSlot; } }
	ButtonBase[] ISlotMenu.slotSlider { get { return slotSlider; } }

	public ViolettMenuScene.SaveGameInfo[] SaveGames;
	
	/// <summary>
	/// Picks the first row whose info is set, does not exist and is not a checkpoint, or row 0 if
	/// none qualifies. It then eases the list there in NonInteractive, and Update opens the
	/// question once the list settles.
	/// </summary>
	public void SelectAutosaveForCheckpoint(int slot)
	{
		int autosave = 0;

		for (int i = 0; i < slotData.Length; i++)
		{
			if ((slotData[i].saveInfo != null) &&
				!slotData[i].saveInfo.exists &&
			    !slotData[i].saveInfo.isCheckpoint)
			{
				autosave = i;
				break;
			}
		}

		checkpointSlot = slot;
		foundSlot = autosave;

		targetPos.y = GetSlotPos(autosave);
		state = LoadSaveState.NonInteractive;
	}
	
	private int checkpointSlot = -1;
	[System.NonSerialized]
	public int sourceSlot = -1;
	
	private int foundSlot = -1;
	/// <summary>
	/// Switches to ChangeSlot, disables virtual and checkpoint rows, and opens the prompt on the
	/// found row. slot is kept in sourceSlot for other code to read.
	/// </summary>
	private void OnCheckPointActivateQuestion(int slot, int found)
	{
		sourceSlot = slot;
		overridenToSave = true;
		mode = GuiLoadSave.Mode.ChangeSlot;

        for (int i = 0; i < titleText.Length; i++)
		{
			titleText[i].localizedId = "M_ChangeSlot";
			titleText[i].UpdateLocalizedString();
		}
		
		for (int i = 0; i < slotData.Length; i++)
		{
			if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
			{
				slotData[i].DisableSlot();
			}
		}

		SlotCliked(found);
	}

	/// <summary>
	/// Returning false means the back press was used up by leaving checkpoint-save mode and
	/// restoring load mode and texts.
	/// </summary>
	public bool ShouldClose()
	{
		if (!overridenToSave)
		{
			return true;
		}

		overridenToSave = false;
		sourceSlot = -1;
		mode = GuiLoadSave.Mode.LoadGame;

        for (int i = 0; i < titleText.Length; i++)
		{
            titleText[i].localizedId = "M_LoadGame";
			titleText[i].UpdateLocalizedString();
		}

		loadGame.dataText.localizedId = "M_LoadQuestion";
		loadGame.dataText.UpdateLocalizedString();

		for (int i = 0; i < slotData.Length; i++)
		{
			if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
			{
				slotData[i].EnableSlot();
			}
		}

        return false;
	}
	
	/// <summary>
	/// Re-enables the rows disabled for checkpoint saving and leaves mode and texts as they are.
	/// </summary>
	public void OnUnPausePressed()
	{
		if (!overridenToSave)
		{
			return;
		}
		
		overridenToSave = false;
		sourceSlot = -1;

		for (int i = 0; i < slotData.Length; i++)
		{
			if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
			{
				slotData[i].EnableSlot();
				slotData[i].UpdateSlot();
			}
		}
	}

	public void Arrow_Up(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputEnded)
		{
			if (button != null)
			{
				button.OnFocusOff();
			}
            // The target row is passed to the coroutine through foundSlot. Restarting the
            // coroutine replaces any scroll already running.
            foundSlot = 0;
            StopCoroutine("ScrollTo");
            StartCoroutine("ScrollTo");		
        }
	}

	public void Arrow_Down(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputEnded)
		{
			if (button != null)
			{
				button.OnFocusOff();
			}
            foundSlot = slotData.Length - 1;
            StopCoroutine("ScrollTo");
            StartCoroutine("ScrollTo");		
        }
	}

	private bool isScrolling = false;
    /// <summary>
    /// Moves the list along SmoothStep while scrollTime runs from 0 to 1. scrollStep is 2 -
    /// distance / 230, so a 230-unit scroll takes about 1 s and a very short one about 0.5 s.
    /// Zeroing speed stops the inertia in Update from adding any motion while this runs.
    /// </summary>
    private IEnumerator ScrollTo()
    {
		float targetY = GetSlotPos(foundSlot);
		
        float startY = Sloty.transform.localPosition.y;
        speed = 0;

        isScrolling = true;
		
		float scrollTime = 0;
		float scrollStep = 2 - Mathf.Abs(targetY - startY) / 230f;

		while (true)
        {
			float y = Mathf.SmoothStep(startY, targetY, scrollTime);
            
            y = Mathf.Clamp(y, sliderMin, sliderMax);
			
			scrollTime += deltaTime * scrollStep;

			bool finished = Mathf.Abs(y - targetY) < 0.01f;
			if (finished)
			{
				y = targetY;
			}
			
			Sloty.transform.localPosition = new Vector3(Sloty.transform.localPosition.x, y, Sloty.transform.localPosition.z);
            UpdateSlots();

            yield return null;

            // The target position is drawn for one frame before isScrolling clears and the
            // coroutine ends.
            if (finished)
			{
			    isScrolling = false;
                yield break;
			}
        }
    }
}
