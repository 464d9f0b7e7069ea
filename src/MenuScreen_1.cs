/*
 * Drives the title menu: Initialize wires the first six entries of the inherited button array to
 * their handlers, and OnEnter runs CheckButtons, then hands the gamepad manager this screen's
 * button list with a restored focus index. Most handlers act only on InputBegan, store the
 * focused index and leave through ChangeScreenAfter. The exit prompt is closed by starting the
 * showMenu animation with input disabled; a one-shot Animate.Finished handler re-enables input and
 * restores gamepad focus. GoBack picks between closing that prompt, exiting directly on Android,
 * or OnButtonExit.
 */
using System.Collections;
using UnityEngine;

public class MenuScreen_1 : MenuScreen
{
	public GameObject buttonCenter;
	public GameObject ExitCenter;
	public GameObject YesNoCenter;
	public GameObject continueCenter;
	public GameObject buyFullVersionCenter;
	public GameObject[] LeftScrollOut;
	public GameObject[] RightScrollOut;
	public ButtonBase[] AllowedGamePadButtons;
	public ButtonBase[] YesNoGamePadButtons;
	/// <summary>
	/// Index into AllowedGamePadButtons, saved by the load, log, options and credits handlers so
	/// focus returns to the same entry on the next OnEnter.
	/// </summary>
	private int currentGamePadButton;
	/// <summary>
	/// True while the exit confirmation is open; GoBack checks it to close the prompt instead of
	/// leaving, and OnButtonNo clears it.
	/// </summary>
	protected bool exitMenuOpened;
	private IAnimateKeyFrame showYesNo;
	private IAnimateKeyFrame showMenu;
	private enum Buttons
	{
		NewGame,
		LoadGame,
		GameLog,
		Options,
		Credits,
		Continue,
		Gamepad,
		Exit,
		Yes,
		No,
		Buy
	}
	public override void Initialize()
	{
		CursorScript.Instance.CanUseGamePad = false;
		base.Initialize();
		// Indices 0 to 5 follow the first six Buttons members: NewGame, LoadGame, GameLog,
		// Options, Credits, Continue.
		this.button[(int)Buttons.NewGame].OnClick += new OnButtonClick(this.Button_NewGame);
		this.button[(int)Buttons.LoadGame].OnClick += new OnButtonClick(this.Button_LoadGame);
		this.button[(int)Buttons.GameLog].OnClick += new OnButtonClick(this.Button_GameLog);
		this.button[(int)Buttons.Options].OnClick += new OnButtonClick(this.Button_Options);
		this.button[(int)Buttons.Credits].OnClick += new OnButtonClick(this.Button_Credits);
		this.button[(int)Buttons.Continue].OnClick += new OnButtonClick(this.Button_ContinueGame);
	}
	public override void OnEnter()
	{
		base.OnEnter();
		this.CheckButtons();
		this.CreateAnimations();
		// Both properties are cleared before the new list is assigned, so no focus from the
		// previous screen carries over.
		GamePadManager.Instance.AllowedButtons = null;
		GamePadManager.Instance.Current = null;
		GamePadManager.Instance.AllowedButtons = this.AllowedGamePadButtons;
		this.currentGamePadButton = Mathf.Clamp(this.currentGamePadButton, 0, this.AllowedGamePadButtons.Length);
		// When the stored index is 0 and that first entry is disabled, focus moves to index 1.
		if (this.currentGamePadButton == 0 && !this.AllowedGamePadButtons[0].IsButtonEnabled)
		{
			this.currentGamePadButton++;
		}
		GamePadManager.Instance.Current = this.AllowedGamePadButtons[this.currentGamePadButton];
	}
	public override void OnExit()
	{
		base.OnExit();
	}
	private void CreateAnimations()
	{
		float x = this.buttonCenter.transform.localPosition.x;
		float to = this.buttonCenter.transform.localPosition.x + 22.5f;
	}
	private void Button_Exit(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase != InputPhase.InputBegan)
		{
			return;
		}
		this.OnButtonExit();
	}
	private void OnButtonExit()
	{
	}
	private void Instance_Finished(int id)
	{
		// The handler unsubscribes itself, so it runs once per animation that it was attached to.
		Animate.Instance.Finished -= new AnimateEventHandler(this.Instance_Finished);
		this.menuScene.EnableInput();
	}
	private void Instance_FinishedToMenu(int id)
	{
		Animate.Instance.Finished -= new AnimateEventHandler(this.Instance_FinishedToMenu);
		this.menuScene.EnableInput();
		// After the prompt closes, the main button list and the saved focus index are restored.
		GamePadManager.Instance.AllowedButtons = this.AllowedGamePadButtons;
		GamePadManager.Instance.Current = this.AllowedGamePadButtons[this.currentGamePadButton];
	}
	private void Button_Yes(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase != InputPhase.InputBegan)
		{
			return;
		}
		this.OnButtonYes();
	}
	private void OnButtonYes()
	{
		this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Exiting);
	}
	private void Button_No(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase != InputPhase.InputBegan)
		{
			return;
		}
		this.OnButtonNo();
	}
	private void OnButtonNo()
	{
		// Input stays disabled until showMenu finishes; the handler is subscribed before
		// StartKeyFrame so the Finished event is caught.
		this.menuScene.DisableInput();
		Animate.Instance.Finished += new AnimateEventHandler(this.Instance_FinishedToMenu);
		Animate.Instance.StartKeyFrame(this.showMenu);
		this.exitMenuOpened = false;
	}
	public void Button_NewGame(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			// Unlike the other screen changes, the focus index is not stored here, so the
			// previously saved one is kept.
			button.OnFocusOff();
			this.menuScene.SetSlotMenuMode(MenuScreen_3.Mode.NewGame);
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Load);
		}
	}
	public void Button_LoadGame(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.currentGamePadButton = GamePadManager.Instance.GetFocusButtonIndex();
			button.OnFocusOff();
			this.menuScene.SetSlotMenuMode(MenuScreen_3.Mode.Load);
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Load);
		}
	}
	public void Button_GameLog(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.currentGamePadButton = GamePadManager.Instance.GetFocusButtonIndex();
			button.OnFocusOff();
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Bestie);
		}
	}
	public void Button_Options(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.currentGamePadButton = GamePadManager.Instance.GetFocusButtonIndex();
			button.OnFocusOff();
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Options);
		}
	}
	public void Button_Credits(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.currentGamePadButton = GamePadManager.Instance.GetFocusButtonIndex();
			button.OnFocusOff();
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Credits);
		}
	}
	public void Button_ContinueGame(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.menuScene.DisableInput();
			// LastSaveGameSlot selects the SaveGames entry, and that entry's index field is what
			// LoadGame receives. This button is shown only when CheckButtons has found that slot
			// in range, existing and not virtual.
			int index = this.menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].index;
			AdventureManager.Instance.LoadGame(index, -1);
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Loading);
		}
	}
	public void Button_Gamepad(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			if (button != null)
			{
				button.OnFocusOff();
			}
			button.OnFocusOff();
			// The gamepad manager is disabled before switching to the GamePad screen.
			GamePadManager.Instance.Enabled = false;
			this.ChangeScreenAfter(ViolettMenuScene.MenuScreens.GamePad);
		}
	}
	public void Button_BuyGame(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			button.OnFocusOff();
			// Starts the coroutine by its method name; it yields one half-second WaitForSeconds
			// and then ends.
			base.StartCoroutine("DemoSplashDelay");
		}
	}
	private IEnumerator DemoSplashDelay()
	{
		yield return new WaitForSeconds(0.5f);
	}
	public void CheckButtons()
	{
		this.buyFullVersionCenter.SetActive(false);
		bool canContinue = false;
		// The slot must be below both the SaveGames length and 100, and the inner test adds that
		// it is not negative, exists and is not virtual. For example, a slot of -1 passes this
		// check but leaves canContinue false.
		if (ViolettPlayerPrefs.LastSaveGameSlot < this.menuScene.SaveGames.Length && ViolettPlayerPrefs.LastSaveGameSlot < 100)
		{
			canContinue = (ViolettPlayerPrefs.LastSaveGameSlot >= 0 && this.menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].exists && !this.menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].isVirtual);
		}
		if (canContinue)
		{
			// With continue shown the button group sits at y 0; without it, the group is moved to
			// y 2.
			this.button[(int)Buttons.Continue].SetActive(true);
			Vector3 localPosition = this.buttonCenter.transform.localPosition;
			localPosition.y = 0f;
			this.buttonCenter.transform.localPosition = localPosition;
		}
		else
		{
			this.button[(int)Buttons.Continue].SetActive(false);
			Vector3 localPosition2 = this.buttonCenter.transform.localPosition;
			localPosition2.y = 2f;
			this.buttonCenter.transform.localPosition = localPosition2;
		}
	}
	public override void GoBack()
	{
		base.GoBack();
		// Back is ignored while input is disabled, for example while the prompt's closing
		// animation runs.
		if (this.menuScene.IsInputEnabled())
		{
			if (this.exitMenuOpened)
			{
				this.OnButtonNo();
			}
			else if (Platform.Current.IsPlatform(GamePlatform.Android))
			{
				// On Android, back from the main menu goes straight to the Exiting screen without
				// the prompt.
				this.OnButtonYes();
			}
			else
			{
				this.OnButtonExit();
			}
		}
	}
}
