/*
 * Runs the gamepad control help screen, where focusing one of three context buttons (in game,
 * menu, inventory) swaps eleven labels to localized descriptions of what each pad button does
 * there. Initialize hooks the focus handlers once, and OnEnter hands gamepad navigation to this
 * screen's AllowedButtons with the first one focused. Both the Back button and the pad's cancel
 * input end in Button_Back, which fades back to the main screen.
 */
using UnityEngine;

public class MenuScreen_6 : MenuScreen {
	public SpriteText[] opcie_text;
	public SpriteText[] buttonText;
	public ButtonBase[] AllowedButtons;

	/// <summary>
	/// Each value is used as an index into the inherited button array in Initialize, so this order
	/// must match the order of that array.
	/// </summary>
	public enum Buttons {
		Back,
		Ingame,
		Menu,
		Inventory
	}

	/// <summary>
	/// ChangeText builds localization keys from these names with ToString, so renaming a value
	/// changes the key it looks up.
	/// </summary>
	public enum GamePadButtons
	{
		A,
		B,
		X,
		Y,
		RIGHTBUMPER,
		LEFTBUMPER,
		START,
		BACK,
		LEFTSTICK,
		RIGHTSTICK,
		DPAD
	}

	public override void Initialize()
	{
		base.Initialize ();
		button[(int)Buttons.Back].OnClick += Button_Back;
		button[(int)Buttons.Ingame].FocusOn+= Button_Ingame;
		button[(int)Buttons.Inventory].FocusOn+= Button_Inventory;
		button[(int)Buttons.Menu].FocusOn+=Button_Menu;
	}

	void Button_Menu(InputPhase inputPhase, ButtonBase button)
	{
		ChangeText ("MENU");
	}

	void Button_Inventory(InputPhase inputPhase, ButtonBase button)
	{
		ChangeText ("INV");
	}
	


	void Button_Ingame(InputPhase inputPhase, ButtonBase button)
	{
		ChangeText ("GAME");
	}

	/// <summary>
	/// Example: prefix "INV" with RIGHTBUMPER gives the key "M_PADINV_RIGHTBUMPER".
	/// </summary>
	string GetLocalizationKey(string prefix, GamePadButtons button)
	{
		return string.Format ("M_PAD{0}_{1}", prefix, button.ToString ());
	}

	/// <summary>
	/// buttonText needs at least eleven entries, and entry i is paired with the i-th GamePadButtons
	/// value. Every lookup goes through Localization.current, so all eleven keys must exist for
	/// each prefix.
	/// </summary>
	void ChangeText(string prefix)
	{
		buttonText [0].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.A)];
		buttonText [1].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.B)];
		buttonText [2].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.X)];
		buttonText [3].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.Y)];
		buttonText [4].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.RIGHTBUMPER)];
		buttonText [5].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.LEFTBUMPER)];
		buttonText [6].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.START)];
		buttonText [7].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.BACK)];
		buttonText [8].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.LEFTSTICK)];
		buttonText [9].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.RIGHTSTICK)];
		buttonText [10].Text = Localization.current [GetLocalizationKey (prefix, GamePadButtons.DPAD)];
	}

	void Button_Back(InputPhase inputPhase, ButtonBase button)
	{
		// Acts only at InputBegan. A null button is accepted because GoBack calls this with no
		// button.
		if(inputPhase == InputPhase.InputBegan)
		{
			if (button != null)
			{
				button.OnFocusOff();
			}
			ChangeScreenAfter(ViolettMenuScene.MenuScreens.Main);
		}
	}

	override protected void Update()
	{
		// Cancel is checked only while the scene accepts input and the gamepad is allowed, so a
		// cancel pressed during a fade is ignored.
		if(menuScene.IsInputEnabled() && InputManager.AllowGamePad)
		{
			if(Platform.InputManagerScript.cancel)
			{
				GoBack();
			}
		}
	}

	public override void OnEnter()
	{
		base.OnEnter ();
		GamePadManager.Instance.Enabled = true;
		GamePadManager.Instance.AllowedButtons = AllowedButtons;
		GamePadManager.Instance.Current = AllowedButtons [0];
		// Every label in opcie_text shows the same localized "M_GamePad" title.
		for (int i = 0; i < opcie_text.Length; ++i) {
			opcie_text [i].text = Localization.current ["M_GamePad"];
		}
	}
	public override void GoBack()
	{
		base.GoBack ();
		// Input is checked again after the base GoBack, so nothing happens while a fade has input
		// disabled.
		if(menuScene.IsInputEnabled())
		{
			Button_Back(InputPhase.InputBegan, null);
		}
	}
}
