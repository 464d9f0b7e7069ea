/*
 * Drives a scene's hint panel: a button row whose unlocked state is saved per location as a
 * bitmask, a stock of hint uses shown as a row of renderers, and a progress bar that walking fills
 * to restore uses. Start loads the saved state, pairs the hint buttons with name-sorted popups,
 * and wires touch callbacks into Click. Click and Update share timer, readyForClick, allowEnd and
 * autoNormal to tell a quick tap from a press-and-drag. Gamepad input takes a separate path
 * through UpdateGamePad, SubmitHint and GamePadCancelHint. Two locations bypass all of this in
 * Exceptions.
 */
using System;
using UnityEngine;

public class GuiHintsMobile : GuiState
{
	public ButtonBase askButton;

	public Renderer askButtonRenderer;

	/// <summary>
	/// Number of use-indicator objects, taken from hintUseBar.Length in Start, and the cap on
	/// hintUses.
	/// </summary>
	private int hintUses_count;

	public GameObject[] hintUseBar;

	public ButtonMobile[] hintButtons;

	public HintPopup[] hintGraphic;

	public Transform levelBar;

	public GameObject levelBarGameobj;

	private NPCController ctrl;

	public Transform parent;

	/// <summary>
	/// Total of unlocked hints across every location, recomputed by CountTakenHints after each
	/// unlock.
	/// </summary>
	private int _uniqeHintsTaken;

	/// <summary>
	/// True once the panel is opened by a quick tap, so the next release acts on the touched
	/// button; false while a first press is still held.
	/// </summary>
	private bool readyForClick;

	private Shader glowShader;

	/// <summary>
	/// Holds each hint button's starting scale so ColliderResize can undo the enlargement to
	/// targetColSize.
	/// </summary>
	private Vector3[] defaultColSize;

	private Vector3[] defaultColPosition;

	private Vector3 targetColSize;

	private Vector3[] targetColPosition;

	public string variableName;

	private AnimationPlayer[] elementPlayer;

	private bool gamePadInHint;

	/// <summary>
	/// Seconds since the current press began; 0.5 is the threshold between a tap and a hold.
	/// </summary>
	private float timer;

	/// <summary>
	/// Counts up after a tap leaves the panel open; after 4 seconds Update closes the panel.
	/// </summary>
	private float alternativeTimer;

	private bool timeCount;

	private bool alternativeTimeCount;

	/// <summary>
	/// Set when the finger slides off a button, so a touch that ends in Update closes the panel.
	/// </summary>
	private bool allowEnd;

	/// <summary>
	/// Last button passed to Click; Update highlights it once a hold passes 0.5 seconds.
	/// </summary>
	private ButtonBase tempButton;

	/// <summary>
	/// Walking time accumulated toward the next one-second bar tick.
	/// </summary>
	private float sec;

	protected bool HintFocusedByGamePad;

	protected int selectedGamePadButton;

	private CameraData[] saveCameraData;

	/// <summary>
	/// Current stock of hint uses; Start replaces this default with persisted variable 30034.
	/// </summary>
	private int hintUses = 10;

	private int hints_count = 4;

	/// <summary>
	/// Start overwrites this with 300, so a full bar takes 300 ticks of walking.
	/// </summary>
	private int hintBar_count = 180;

	/// <summary>
	/// Target look of askButton; Update eases its scale and glow toward this every frame.
	/// </summary>
	private ButtonState askState = ButtonState.Normal;

	/// <summary>
	/// When true, Update's hold-highlight logic may restyle buttons; a focus-on over a button
	/// clears it so that manual highlight stays.
	/// </summary>
	private bool autoNormal = true;

	public int uniqeHintsTaken
	{
		get
		{
			return _uniqeHintsTaken;
		}
	}

	/// <summary>
	/// Returns true when Start must skip normal setup. In the first case it deactivates the panel.
	/// In the final location it binds askButton to the tutorial popup, enlarges it, hides the panel
	/// and hides every hint button, the level bar and the use indicators. In that location
	/// hintGraphic comes straight from FindObjectsOfType and is never sorted.
	/// </summary>
	private bool Exceptions()
	{
		if (AdventureScene.Instance.location == Location.Rury)
		{
			base.gameObject.SetActive(false);
			return true;
		}
		if (AdventureScene.Instance.location == Location.Final)
		{
			hintGraphic = UnityEngine.Object.FindObjectsOfType<HintPopup>();
			askButton.OnClick += ClickFinal;
			askButton.transform.localScale = new Vector3(25f, 25f, 0.1f);
			askButton.GetComponent<SphereCollider>().radius = 0.7f;
			askButton.GetComponent<SphereCollider>().center = new Vector3(0.25f, -0.25f, 0f);
			base.transform.position = Hide.position;
			visible = false;
			for (int i = 0; i < hints_count; i++)
			{
				hintButtons[i].background.gameObject.SetActive(false);
				hintButtons[i].SetActive(false);
			}
			levelBarGameobj.SetActive(false);
			for (int j = 0; j < hintUses_count; j++)
			{
				hintUseBar[j].SetActive(false);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only on touch press; gamepad input reaches ShowFinalHint some other way.
	/// </summary>
	private void ClickFinal(InputPhase inputPhase, ButtonBase button)
	{
		if (!Platform.InputManagerScript.UseGamePad && inputPhase == InputPhase.InputBegan)
		{
			ShowFinalHint();
			button.OnFocusOff();
		}
	}

	/// <summary>
	/// Shows popup 0, enables its under-collider and plays the tutorial animation. Ending is
	/// handled by the second AnimationPlayer's end event. Time.timeScale is set to 0 whatever the
	/// location.
	/// </summary>
	public void ShowFinalHint()
	{
		if (AdventureScene.Instance.location == Location.Final)
		{
			ShowHint(0);
			hintGraphic[0].underCollider.GetComponent<Collider>().enabled = true;
			elementPlayer = hintGraphic[0].GetComponentsInChildren<AnimationPlayer>();
			elementPlayer[0].Play("tutorial_on", 0f, 1f, -1f);
			elementPlayer[1].onAnimationEnded += FinalHintEnd;
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Unsubscribes itself so the popup is hidden only once per ShowFinalHint call.
	/// </summary>
	private void FinalHintEnd(string name)
	{
		Debug.Log("Ended");
		hintGraphic[0].PowerHide();
		elementPlayer[1].onAnimationEnded -= FinalHintEnd;
	}

	/// <summary>
	/// Order matters: counts and default scales are read before Exceptions, which needs hints_count
	/// and hintUses_count. Every handler subscription comes after it, so the two special locations
	/// never receive Click.
	/// </summary>
	protected override void Start()
	{
		defaultColSize = new Vector3[4];
		targetColSize = new Vector3(1.45f, 1.45f, 1.45f);
		for (int i = 0; i < hintButtons.Length; i++)
		{
			defaultColSize[i] = hintButtons[i].transform.localScale;
		}
		glowShader = Shader.Find("Particles/Additive");
		hintBar_count = 300;
		hints_count = hintButtons.Length;
		hintUses_count = hintUseBar.Length;
		if (Exceptions())
		{
			return;
		}
		if (AdventureScene.Instance.CurrentHero != null)
		{
			ctrl = AdventureScene.Instance.CurrentHero.NPCController;
		}
		askButton.OnClick += Click;
		for (int j = 0; j < hints_count; j++)
		{
			hintButtons[j].OnClick += Click;
			hintButtons[j].SetEnable(false);
		}
		// The per-location key, such as a location name plus "_Hints", stores the unlocked buttons
		// as an integer bitmask.
		variableName = AdventureScene.Instance.location + "_Hints";
		int variable = AdventureManager.Instance.GetVariable(variableName);
		SetHintsEnable(DecToBin(variable));
		// On first run variable 30033 is still 0, so it is set to 1 and the stock of uses in 30034
		// starts at 10.
		if (AdventureManager.Instance.GetVariable(30033) == 0)
		{
			AdventureManager.Instance.SetVariable(30033, 1);
			AdventureManager.Instance.SetVariable(30034, 10);
		}
		hintUses = AdventureManager.Instance.GetVariable(30034);
		// One indicator per remaining use: with 7 uses, indicators 7 and above are hidden.
		for (int k = hintUses; k < hintUses_count; k++)
		{
			hintUseBar[k].GetComponent<Renderer>().enabled = false;
		}
		int hintExp = AdventureManager.Instance.GetVariable(30035);
		Vector3 localScale = levelBar.localScale;
		// The bar scale is the fraction of 300 saved in 30035; for example, 150 gives an x scale
		// of 0.5.
		localScale.x = (float)hintExp / (float)hintBar_count;
		levelBar.localScale = localScale;
		SortHints();
		Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;
	}

	private void InputManagerScript_InputChanged(InputMode mode)
	{
		GamePadCancelHint();
	}

	/// <summary>
	/// Sums unlocked hints over every location by casting each index, from zero up to the count of
	/// enum names, to Location and decoding its saved bitmask.
	/// </summary>
	private void CountTakenHints()
	{
		int locationCount = Enum.GetNames(typeof(Location)).Length;
		int hintsTaken = 0;
		for (int i = 0; i < locationCount; i++)
		{
			Location location = (Location)i;
			int variable = AdventureManager.Instance.GetVariable(location + "_Hints");
			hintsTaken += CountHintsEnabled(DecToBin(variable));
		}
		_uniqeHintsTaken = hintsTaken;
	}

	/// <summary>
	/// Reads only the first hints_count characters, so the string must be at least that long, which
	/// DecToBin's padding provides.
	/// </summary>
	protected int CountHintsEnabled(string str)
	{
		char[] array = str.ToCharArray();
		int hintsEnabled = 0;
		for (int i = 0; i < hints_count; i++)
		{
			if (array[i] == '1')
			{
				hintsEnabled++;
			}
		}
		return hintsEnabled;
	}

	/// <summary>
	/// Bubble-sorts every HintPopup by name, swapping a pair when string.Compare is positive.
	/// Elsewhere hintGraphic[i] is indexed with the same i as hintButtons[i], so name order decides
	/// which popup each button opens.
	/// </summary>
	private void SortHints()
	{
		HintPopup[] array = UnityEngine.Object.FindObjectsOfType<HintPopup>();
		bool swapped;
		do
		{
			swapped = false;
			for (int i = 0; i < array.Length - 1; i++)
			{
				int compareResult = string.Compare(array[i].name, array[i + 1].name);
				if (compareResult > 0)
				{
					HintPopup hintPopup = array[i + 1];
					array[i + 1] = array[i];
					array[i] = hintPopup;
					swapped = true;
				}
			}
		}
		while (swapped);
		hintGraphic = array;
	}

	/// <summary>
	/// Left-pads the binary form to hints_count digits. With 4 hints, 5 becomes "101" and then
	/// "0101", so button 0 maps to the highest bit. A value with more digits than hints_count gets
	/// no padding.
	/// </summary>
	protected string DecToBin(int val)
	{
		string binary = Convert.ToString(val, 2);
		string padded = string.Empty;
		for (int i = 0; i < hints_count - binary.Length; i++)
		{
			padded += "0";
		}
		padded += binary;
		return padded;
	}

	/// <summary>
	/// Inverse of GetHintsEnable's string: with buttons 0 and 1 unlocked, "1100" becomes 12.
	/// </summary>
	protected int BinToDec(string str)
	{
		return Convert.ToInt32(str, 2);
	}

	/// <summary>
	/// Only turns buttons on; buttons already enabled stay enabled even where the string has '0'.
	/// </summary>
	protected void SetHintsEnable(string str)
	{
		char[] array = str.ToCharArray();
		for (int i = 0; i < hints_count; i++)
		{
			if (array[i] == '1')
			{
				hintButtons[i].SetEnable(true);
			}
		}
	}

	protected string GetHintsEnable()
	{
		string text = string.Empty;
		for (int i = 0; i < hints_count; i++)
		{
			if (hintButtons[i].IsButtonEnabled)
			{
				text += 1;
			}
			else
			{
				text += 0;
			}
		}
		return text;
	}

	/// <summary>
	/// Spends one use to unlock the lowest-index locked hint, whichever button was pressed. It does
	/// nothing with no uses left, during a cutscene, or when every hint is already unlocked.
	/// </summary>
	protected void HintRequest()
	{
		if (hintUses <= 0 || CutsceneManager.Instance.IsPlaying)
		{
			return;
		}
		int hintIndex = -1;
		for (int i = 0; i < hints_count; i++)
		{
			if (!hintButtons[i].IsButtonEnabled)
			{
				hintIndex = i;
				break;
			}
		}
		if (hintIndex != -1)
		{
			// The button is enabled before GetHintsEnable runs, so the saved bitmask includes the
			// new hint.
			hintButtons[hintIndex].SetEnable(true);
			hintGraphic[hintIndex].PowerShow(string.Empty, 0);
			AdventureManager.Instance.SetVariable(variableName, BinToDec(GetHintsEnable()));
			// Decrementing first makes hintUses the index of the indicator to hide: 10 uses
			// becomes 9 and hides indicator 9.
			hintUses--;
			hintUseBar[hintUses].GetComponent<Renderer>().enabled = false;
			AdventureManager.Instance.SetVariable(30034, hintUses);
			CountTakenHints();
		}
	}

	/// <summary>
	/// Adds a use and shows its indicator unless the stock is full. It returns whether at least two
	/// slots are still free afterwards. With 10 slots, 7 uses becomes 8 and returns true, while 8
	/// becomes 9 and returns false.
	/// </summary>
	public bool HintAdd()
	{
		if (hintUses < hintUses_count)
		{
			hintUseBar[hintUses].GetComponent<Renderer>().enabled = true;
			hintUses++;
			AdventureManager.Instance.SetVariable(30034, hintUses);
		}
		if (hintUses < hintUses_count - 1)
		{
			return true;
		}
		return false;
	}

	protected void ShowHint(int x)
	{
		if (!CutsceneManager.Instance.IsPlaying)
		{
			hintGraphic[x].PowerShow(string.Empty, 0);
		}
	}

	/// <summary>
	/// Eases askButton toward its enlarged scale; with glow it also shows its child renderers using
	/// the additive shader.
	/// </summary>
	private void LerpToEnabled(bool withGlow = false)
	{
		if (withGlow)
		{
			foreach (Transform item in askButton.transform)
			{
				item.GetComponent<Renderer>().material.shader = glowShader;
				item.gameObject.SetActive(true);
			}
		}
		askButton.transform.localScale = Vector3.Lerp(askButton.transform.localScale, new Vector3(15f, 15f, 2f), 10f * Time.deltaTime);
	}

	/// <summary>
	/// Hides askButton's child glow renderers and, unless told not to, eases the button back to its
	/// resting scale.
	/// </summary>
	private void LerpToNormal(bool withScale = true)
	{
		foreach (Transform item in askButton.transform)
		{
			item.GetComponent<Renderer>().material.shader = glowShader;
			item.gameObject.SetActive(false);
		}
		if (withScale)
		{
			askButton.transform.localScale = Vector3.Lerp(askButton.transform.localScale, new Vector3(9f, 9f, 0.1f), 10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Opens or closes the panel. Normal resets every button, shows the level bar and clears
	/// readyForClick. Any other state styles unlocked buttons as Enabled or EnabledWithGlow and
	/// locked ones as Disabled, hides the bar and sets readyForClick. withNoReady4Click leaves
	/// readyForClick unchanged, which is how a first held press opens the panel without arming tap
	/// mode.
	/// </summary>
	private void HintsLerpTo(ButtonState bs, bool withGlow = false, bool withNoReady4Click = false)
	{
		if (bs == ButtonState.Normal)
		{
			foreach (ButtonMobile buttonMobile in hintButtons)
			{
				buttonMobile.ButtonState = ButtonState.Normal;
			}
			askState = ButtonState.Normal;
			levelBarGameobj.SetActive(true);
			if (!withNoReady4Click)
			{
				readyForClick = false;
			}
		}
		else
		{
			foreach (ButtonMobile buttonMobile2 in hintButtons)
			{
				if (buttonMobile2.IsButtonEnabled && !withGlow)
				{
					buttonMobile2.ButtonState = ButtonState.Enabled;
				}
				else if (buttonMobile2.IsButtonEnabled && withGlow)
				{
					buttonMobile2.ButtonState = ButtonState.EnabledWithGlow;
				}
				else
				{
					buttonMobile2.ButtonState = ButtonState.Disabled;
				}
			}
			askState = ButtonState.Enabled;
			levelBarGameobj.SetActive(false);
			if (!withNoReady4Click)
			{
				readyForClick = true;
			}
		}
	}

	/// <summary>
	/// True only when the button directly before this one is unlocked. Button 0, or a button not in
	/// the array, gives false, which is why callers also test for the first button's name.
	/// </summary>
	private bool checkPrevious(ButtonMobile button)
	{
		for (int i = 1; i < hints_count; i++)
		{
			if (hintButtons[i] == button)
			{
				if (hintButtons[i - 1].IsButtonEnabled)
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// Swaps every hint button between targetColSize and its saved default scale; this scale
	/// includes its collider.
	/// </summary>
	private void ColliderResize(bool toBigger)
	{
		if (toBigger)
		{
			for (int i = 0; i < hintButtons.Length; i++)
			{
				hintButtons[i].transform.localScale = targetColSize;
			}
			return;
		}
		for (int j = 0; j < hintButtons.Length; j++)
		{
			hintButtons[j].transform.localScale = defaultColSize[j];
		}
	}

	/// <summary>
	/// Touch handler for askButton and the hint buttons; it ignores calls while a gamepad is in
	/// use. In the new-hints mode a first press opens the panel without arming tap mode. Releasing
	/// after a hold of more than 0.5 seconds acts on the button under the finger, while a quick
	/// release arms readyForClick and starts the 4-second auto-close. The next press then acts on
	/// release. The old mode acts immediately on press.
	/// </summary>
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (Platform.InputManagerScript.UseGamePad)
		{
			return;
		}
		tempButton = button;
		if (ViolettPlayerPrefs.NewHints)
		{
			ButtonMobile buttonMobile;
			if (askButton != button)
			{
				if (inputPhase == InputPhase.InputBegan)
				{
					buttonMobile = (ButtonMobile)button;
					autoNormal = true;
					if (readyForClick)
					{
						timeCount = true;
						button.OnFocusOff();
						if (buttonMobile.IsButtonEnabled)
						{
							buttonMobile.ButtonState = ButtonState.EnabledWithGlow;
						}
						else if (hintUses == 0)
						{
							buttonMobile.ButtonState = ButtonState.Disabled;
						}
						else if (checkPrevious(buttonMobile) || buttonMobile.name == "hint_1_button")
						{
							buttonMobile.ButtonState = ButtonState.EnabledWithGlow;
						}
						else
						{
							buttonMobile.ButtonState = ButtonState.Disabled;
						}
					}
					else
					{
						timeCount = true;
						autoNormal = true;
						HintsLerpTo(ButtonState.Enabled, false, true);
						ColliderResize(true);
					}
				}
				// During a hold longer than 0.5 seconds, sliding onto a button dims the others and
				// previews this one. Glow means it will open or unlock a hint, and Disabled means
				// no uses are left or it is out of sequence.
				if ((inputPhase == InputPhase.InputFocusOn || inputPhase == InputPhase.FocusOn) && timer >= 0.5f)
				{
					autoNormal = false;
					foreach (ButtonMobile buttonMobile2 in hintButtons)
					{
						buttonMobile2.ButtonState = ButtonState.NormalWithoutScale;
					}
					buttonMobile = (ButtonMobile)button;
					if (buttonMobile.IsButtonEnabled)
					{
						buttonMobile.ButtonState = ButtonState.EnabledWithGlow;
					}
					else if (hintUses == 0)
					{
						buttonMobile.ButtonState = ButtonState.Disabled;
					}
					else if (checkPrevious(buttonMobile) || buttonMobile.name == "hint_1_button")
					{
						buttonMobile.ButtonState = ButtonState.EnabledWithGlow;
					}
					else
					{
						buttonMobile.ButtonState = ButtonState.Disabled;
					}
					allowEnd = false;
				}
				if ((inputPhase == InputPhase.InputFocusOff || inputPhase == InputPhase.FocusOff) && timer >= 0.5f)
				{
					foreach (ButtonMobile buttonMobile3 in hintButtons)
					{
						buttonMobile3.ButtonState = ButtonState.NormalWithoutScale;
					}
					allowEnd = true;
				}
				// A quick slide-off still sets allowEnd, so the touch ending away from any button
				// closes the panel in Update.
				if ((inputPhase == InputPhase.InputFocusOff || inputPhase == InputPhase.FocusOff) && timer < 0.5f)
				{
					allowEnd = true;
				}
				if (inputPhase == InputPhase.InputEnded)
				{
					allowEnd = false;
					autoNormal = true;
					buttonMobile = (ButtonMobile)button;
					if (readyForClick)
					{
						// In tap mode any positive timer counts, since timeCount was set on this
						// press.
						if (timer > 0f)
						{
							if (buttonMobile.IsButtonEnabled)
							{
								// The inner match against hintButtons finds the index of the
								// pressed button so the paired popup is shown.
								for (int k = 0; k < hints_count; k++)
								{
									if (hintButtons[k] == button)
									{
										if (hintButtons[k].IsButtonEnabled)
										{
											ShowHint(k);
										}
										buttonMobile.Choose();
									}
								}
							}
							else if (!buttonMobile.IsButtonEnabled)
							{
								if (buttonMobile.name == "hint_1_button")
								{
									Debug.Log("hint_1_button");
									HintRequest();
								}
								else if (checkPrevious(buttonMobile))
								{
									Debug.Log("currentButtonREQ");
									HintRequest();
								}
								else
								{
									HintRequest();
								}
								// For a locked button HintRequest always spends a use and unlocks
								// the first locked hint, whatever the branch.
								buttonMobile.Choose();
							}
							ColliderResize(false);
							HintsLerpTo(ButtonState.Normal, false, false);
							alternativeTimeCount = false;
							alternativeTimer = 0f;
							timeCount = false;
							timer = 0f;
						}
					}
					else if (!readyForClick && timer > 0.5f)
					{
						if (buttonMobile.IsButtonEnabled)
						{
							for (int l = 0; l < hints_count; l++)
							{
								if (hintButtons[l] == button)
								{
									if (hintButtons[l].IsButtonEnabled)
									{
										ShowHint(l);
									}
									buttonMobile.Choose();
								}
							}
						}
						else if (!buttonMobile.IsButtonEnabled)
						{
							if (buttonMobile.name == "hint_1_button")
							{
								HintRequest();
							}
							else if (checkPrevious(buttonMobile))
							{
								HintRequest();
							}
							buttonMobile.Choose();
						}
						ColliderResize(false);
						HintsLerpTo(ButtonState.Normal, false, false);
						alternativeTimeCount = false;
						alternativeTimer = 0f;
					}
					else if (!readyForClick && timeCount)
					{
						alternativeTimeCount = true;
						timeCount = true;
						HintsLerpTo(ButtonState.Enabled, false, false);
					}
					// Every release stops and clears the press timer, whichever branch ran.
					timeCount = false;
					timer = 0f;
				}
				return;
			}
			if (askButton != button)
			{
				return;
			}
			// askButton follows the same tap-versus-hold scheme, but always requests a hint rather
			// than opening a specific one.
			if (inputPhase == InputPhase.InputBegan)
			{
				autoNormal = true;
				if (readyForClick)
				{
					timeCount = true;
					autoNormal = true;
					HintsLerpTo(ButtonState.Enabled);
				}
				else
				{
					timeCount = true;
					autoNormal = true;
					HintsLerpTo(ButtonState.Enabled, false, true);
					ColliderResize(true);
				}
			}
			if ((inputPhase == InputPhase.InputFocusOff || inputPhase == InputPhase.FocusOff) && timer >= 0.5f)
			{
				askState = ButtonState.NormalWithoutScale;
				allowEnd = true;
			}
			if ((inputPhase == InputPhase.InputFocusOff || inputPhase == InputPhase.FocusOff) && timer < 0.5f)
			{
				allowEnd = true;
			}
			if ((inputPhase == InputPhase.InputFocusOn || inputPhase == InputPhase.FocusOn) && timer >= 0.5f)
			{
				askState = ButtonState.EnabledWithGlow;
				allowEnd = false;
			}
			if (inputPhase == InputPhase.InputEnded)
			{
				if (readyForClick)
				{
					if (timer > 0f)
					{
						// The scale is set directly, and Update then eases it from there toward
						// the target of askState.
						askButton.transform.localScale = new Vector3(11f, 11f, 2f);
						HintRequest();
						HintsLerpTo(ButtonState.Normal);
						ColliderResize(false);
						alternativeTimeCount = false;
						alternativeTimer = 0f;
					}
				}
				else if (!readyForClick)
				{
					if (timer > 0.5f)
					{
						askButton.transform.localScale = new Vector3(11f, 11f, 2f);
						HintRequest();
						HintsLerpTo(ButtonState.Normal);
						ColliderResize(false);
						alternativeTimeCount = false;
						alternativeTimer = 0f;
					}
					else if (timeCount)
					{
						alternativeTimeCount = true;
						timeCount = true;
						HintsLerpTo(ButtonState.Enabled);
					}
				}
				timeCount = false;
				timer = 0f;
			}
		}
		else
		{
			// Old mode: a press on a hint button shows its popup, a press on askButton requests a
			// hint, and focus is then dropped.
			if (inputPhase != InputPhase.InputBegan)
			{
				return;
			}
			for (int m = 0; m < hints_count; m++)
			{
				if (hintButtons[m] == button)
				{
					ShowHint(m);
				}
			}
			if (askButton == button)
			{
				HintRequest();
			}
			button.OnFocusOff();
		}
	}

	protected override void OnVisibilityChange()
	{
		base.OnVisibilityChange();
	}

	/// <summary>
	/// Adds walking progress and converts overflow into a use; it does nothing while the stock is
	/// full. With 300 per use, 300 plus 1 triggers HintAdd and keeps 1 as carry. When HintAdd
	/// reports fewer than two free slots, the carry is dropped and the bar restarts at 0.
	/// </summary>
	public void HintExpPlus(int val)
	{
		if (hintUses >= hintUses_count)
		{
			return;
		}
		int hintExp = AdventureManager.Instance.GetVariable(30035);
		if (hintExp + val > hintBar_count)
		{
			if (HintAdd())
			{
				hintExp = hintExp + val - hintBar_count;
			}
			else
			{
				hintExp = 0;
			}
			AdventureManager.Instance.SetVariable(30035, hintExp);
		}
		else
		{
			hintExp += val;
			AdventureManager.Instance.SetVariable(30035, hintExp);
		}
		Vector3 localScale = levelBar.localScale;
		localScale.x = (float)hintExp / (float)hintBar_count;
		levelBar.localScale = localScale;
	}

	/// <summary>
	/// Runs only while a gamepad is in use. Pause, inventory or a blocked cutscene closes any open
	/// gamepad selection. Otherwise cancel opens the panel, and while it is open the stick moves
	/// the selection around a 2×2 grid: 3 top-left, 0 top-right, 2 bottom-left and 1 bottom-right.
	/// </summary>
	private void UpdateGamePad()
	{
		if (!InputManager.AllowGamePad)
		{
			return;
		}
		if (AdventureScene.Instance.gameUI.pause.IsPaused || AdventureScene.Instance.gameUI.inventory.visible || !AdventureScene.Instance.CanPlayCutscene)
		{
			if (HintFocusedByGamePad)
			{
				GamePadCancelHint();
			}
			return;
		}
		if (!HintFocusedByGamePad)
		{
			if (AdventureScene.Instance.CanPlayCutscene && Platform.InputManagerScript.cancel && !AdventureScene.Instance.gameUI.inventory.visible)
			{
				GamePadShowHint();
			}
			return;
		}
		Vector2 vector = Platform.InputManagerScript.movement;
		if (vector.x == 0f && vector.y == 0f)
		{
			// Falls back to the items stick when the movement stick is centred.
			vector = Platform.InputManagerScript.items;
		}
		if (vector.x != 0f || vector.y != 0f)
		{
			if (vector.y > 0f && Mathf.Abs(vector.y) > Mathf.Abs(vector.x))
			{
				if (selectedGamePadButton == 1)
				{
					SelectGamePadButton(0);
				}
				else if (selectedGamePadButton == 2)
				{
					SelectGamePadButton(3);
				}
			}
			else if (vector.y < 0f && Mathf.Abs(vector.y) > Mathf.Abs(vector.x))
			{
				if (selectedGamePadButton == 0)
				{
					SelectGamePadButton(1);
				}
				else if (selectedGamePadButton == 3)
				{
					SelectGamePadButton(2);
				}
			}
			else if (vector.x < 0f && Mathf.Abs(vector.x) > Mathf.Abs(vector.y))
			{
				if (selectedGamePadButton == 0)
				{
					SelectGamePadButton(3);
				}
				else if (selectedGamePadButton == 1)
				{
					SelectGamePadButton(2);
				}
			}
			else if (vector.x > 0f && Mathf.Abs(vector.x) > Mathf.Abs(vector.y))
			{
				if (selectedGamePadButton == 3)
				{
					SelectGamePadButton(0);
				}
				else if (selectedGamePadButton == 2)
				{
					SelectGamePadButton(1);
				}
			}
		}
		// Submit acts on the selection and then closes the panel in the same frame.
		if (Platform.InputManagerScript.submit)
		{
			SubmitHint();
			GamePadCancelHint();
		}
		if (Platform.InputManagerScript.cancel)
		{
			GamePadCancelHint();
		}
	}

	/// <summary>
	/// Gamepad version of a release on a hint button: an unlocked button opens its popup, a locked
	/// one spends a use through HintRequest.
	/// </summary>
	private void SubmitHint()
	{
		Debug.Log("Submit");
		ButtonMobile buttonMobile = hintButtons[selectedGamePadButton];
		if (buttonMobile.IsButtonEnabled)
		{
			Debug.Log("IsButtonEnabled");
			ShowHint(selectedGamePadButton);
			buttonMobile.Choose();
		}
		else if (!buttonMobile.IsButtonEnabled)
		{
			if (buttonMobile.name == "hint_1_button")
			{
				Debug.Log("hint_1_button");
				HintRequest();
			}
			else if (checkPrevious(buttonMobile))
			{
				Debug.Log("currentButtonREQ");
				HintRequest();
			}
			else
			{
				HintRequest();
			}
			buttonMobile.Choose();
		}
	}

	/// <summary>
	/// Marks button 0, every unlocked button and the first locked button after an unlocked one as
	/// able to show a hint. Nothing here clears the flag.
	/// </summary>
	private void UpdateButtons()
	{
		hintButtons[0].CanShowHint = true;
		for (int i = hintButtons.Length - 1; i > 0; i--)
		{
			if (hintButtons[i].IsButtonEnabled)
			{
				hintButtons[i].CanShowHint = true;
			}
			else if (hintButtons[i - 1].IsButtonEnabled)
			{
				hintButtons[i].CanShowHint = true;
			}
		}
	}

	private void SelectGamePadButton(int btn)
	{
		hintButtons[selectedGamePadButton].SetGamePadSelected(false);
		selectedGamePadButton = btn;
		hintButtons[btn].SetGamePadSelected(true);
	}

	/// <summary>
	/// The camera data and cursor are swapped out only when the gamepad is active, and
	/// gamePadInHint records this so GamePadCancelHint restores them only then. Any open popup is
	/// hidden, and the panel opens with button 0 selected.
	/// </summary>
	protected void GamePadShowHint()
	{
		if (Platform.InputManagerScript.UseGamePad)
		{
			gamePadInHint = true;
			saveCameraData = TraceCollider.Instance.cameras;
			TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
			CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
			CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
			CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
		}
		if (ctrl != null)
		{
			ctrl.AllowGamePadFromHint = false;
		}
		HintFocusedByGamePad = true;
		SelectGamePadButton(0);
		autoNormal = true;
		timeCount = true;
		autoNormal = true;
		HintsLerpTo(ButtonState.Enabled, false, true);
		ColliderResize(true);
		for (int i = 0; i < hintGraphic.Length; i++)
		{
			if (hintGraphic[i].IsVisible)
			{
				hintGraphic[i].PowerHide();
			}
		}
	}

	/// <summary>
	/// Restores what GamePadShowHint saved and re-enables the controller's gamepad input. It then
	/// closes or arms the panel with the same rules Click uses on release, and clears every gamepad
	/// highlight. Input-mode changes call it too.
	/// </summary>
	protected void GamePadCancelHint()
	{
		if (gamePadInHint)
		{
			gamePadInHint = false;
			CursorScript.Instance.mode = CursorScript.CursorMode.Sprite;
			CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
			TraceCollider.Instance.cameras = saveCameraData;
		}
		HintFocusedByGamePad = false;
		if (ctrl != null)
		{
			ctrl.AllowGamePadFromHint = true;
		}
		allowEnd = false;
		autoNormal = true;
		if (readyForClick)
		{
			ColliderResize(false);
			HintsLerpTo(ButtonState.Normal, false, false);
			alternativeTimeCount = false;
			alternativeTimer = 0f;
			timeCount = false;
			timer = 0f;
		}
		else if (!readyForClick)
		{
			if (timer > 0.5f)
			{
				ColliderResize(false);
				HintsLerpTo(ButtonState.Normal, false, false);
				alternativeTimeCount = false;
				alternativeTimer = 0f;
			}
			else if (timeCount)
			{
				alternativeTimeCount = true;
				timeCount = true;
				HintsLerpTo(ButtonState.Enabled, false, false);
			}
		}
		for (int i = 0; i < hintButtons.Length; i++)
		{
			hintButtons[i].SetGamePadSelected(false);
		}
		timeCount = false;
		timer = 0f;
	}

	/// <summary>
	/// Per frame: gamepad handling, then touch-end closing, then the hold and auto-close timers,
	/// then askButton easing, then walking progress.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (AdventureScene.Instance.location == Location.Final)
		{
			EnableDisableHints(ViolettPlayerPrefs.AllowHelpHints);
			return;
		}
		if (Platform.InputManagerScript.UseGamePad)
		{
			UpdateGamePad();
		}
		UpdateButtons();
		// Only the first touch is checked, and only after allowEnd is set by a slide off a button.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && allowEnd)
		{
			alternativeTimeCount = false;
			alternativeTimer = 0f;
			timeCount = false;
			timer = 0f;
			HintsLerpTo(ButtonState.Normal, false, false);
			allowEnd = false;
			autoNormal = true;
			ColliderResize(false);
		}
		if (timeCount)
		{
			timer += Time.deltaTime;
			if (timer > 0.5f)
			{
				// Once a hold passes 0.5 seconds, the pressed button previews whether it can act
				// and the others dim; the auto-close timer is cancelled.
				if (autoNormal)
				{
					foreach (ButtonMobile buttonMobile in hintButtons)
					{
						if (tempButton == buttonMobile)
						{
							if (hintUses == 0)
							{
								buttonMobile.ButtonState = ButtonState.Disabled;
							}
							else if (checkPrevious(buttonMobile) || buttonMobile.name == "hint_1_button")
							{
								buttonMobile.ButtonState = ButtonState.EnabledWithGlow;
							}
							else
							{
								buttonMobile.ButtonState = ButtonState.Disabled;
							}
						}
						else
						{
							buttonMobile.ButtonState = ButtonState.NormalWithoutScale;
						}
					}
					if (tempButton == askButton)
					{
						askState = ButtonState.EnabledWithGlow;
					}
				}
				alternativeTimeCount = false;
				alternativeTimer = 0f;
			}
		}
		if (alternativeTimeCount)
		{
			alternativeTimer += Time.deltaTime;
			if (alternativeTimer > 4f)
			{
				HintsLerpTo(ButtonState.Normal, false, false);
				ColliderResize(false);
				alternativeTimeCount = false;
				alternativeTimer = 0f;
			}
		}
		if (askState == ButtonState.Enabled)
		{
			LerpToEnabled();
		}
		if (askState == ButtonState.Normal)
		{
			LerpToNormal();
		}
		if (askState == ButtonState.EnabledWithGlow)
		{
			LerpToEnabled(true);
		}
		if (askState == ButtonState.NormalWithoutScale)
		{
			LerpToNormal(false);
		}
		// Only these controller states accrue time. Each full second adds one point, and sec
		// restarts at 0, dropping the fraction over one second.
		if (ctrl != null && (ctrl.state == NPCController.State.Deffered || ctrl.state == NPCController.State.NavmeshWalk || ctrl.state == NPCController.State.Ladder || ctrl.state == NPCController.State.Custom))
		{
			sec += Time.deltaTime;
			if (sec > 1f)
			{
				sec = 0f;
				HintExpPlus(1);
			}
		}
		EnableDisableHints(ViolettPlayerPrefs.AllowHelpHints);
	}

	/// <summary>
	/// Hiding moves the panel's parent far off-screen instead of deactivating it, so its scripts
	/// keep running.
	/// </summary>
	private void EnableDisableHints(bool allow)
	{
		if (!allow)
		{
			parent.localPosition = new Vector3(10000f, 10000f, 0f);
		}
		else
		{
			parent.localPosition = Vector3.zero;
		}
	}

	public void OnResolutionChanged(Resolution res, bool fullscreen)
	{
		Resposition();
	}
}
