/*
 * Inventory button. A mouse or keyboard press, or the gamepad inventory input, opens the inventory
 * together with the amulet, hides the hints and this button, and stops the hero.
 */
using UnityEngine;

public class GuiBackpack : GuiState
{
	public ButtonBase button;

	protected override void Start ()
	{
		button.OnClick += Click;
	}

	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(Platform.InputManagerScript.UseMouseAndKeyboard == true)
		{
			if(inputPhase == InputPhase.InputBegan)
			{
				OpenInventory();
				button.OnFocusOff();
			}
		}
	}

	protected override void Update ()
	{
		if(InputManager.AllowGamePad)
		{
			if(Platform.InputManagerScript.inventory || Platform.InputManagerScript.cancel)
			{
				// Toggling waits until the busy icon is gone and both task queues are empty.
				// Cancel can only close, and opening also needs at least one item.
				if( !gui.IsBusyIcon && !gui.inventory.tasks.IsThereAnyTask && !gui.tasks.IsThereAnyTask)
				{
					if(gui.inventory.visible == true)
					{
						Platform.InputManagerScript.cancel = false;
						gui.inventory.HideInventory();
					}
					else if(gui.inventory.items.Count > 0 && Platform.InputManagerScript.inventory)
					{
						OpenInventory();
					}
				}
			}
		}

		base.Update();
	}

	public void OpenInventory()
	{
		gui.inventory.visible = true;
		gui.amulet.visible = true;
		gui.hints.visible = false;
		visible = false;

		//stop moving
		if(CutsceneManager.Instance.IsPlaying == false && AdventureScene.Instance.CurrentHero != null)
		{
			// The hero is not stopped while a cutscene plays.
			AdventureScene.Instance.CurrentHero.NPCController.Stop(false);
		}
	}

	protected override void OnVisibilityChange()
	{
		base.OnVisibilityChange();
	}
}
