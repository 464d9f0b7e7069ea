/*
 * The save-slot list as its rows and its yes/no popup see it. Both lists implement it: MenuScreen_3
 * in the main menu and GuiLoadSave on the pause screen, so one SlotData and one GuiLoadGame serve
 * both. The three properties mirror the lists' public fields of the same names.
 */
public interface ISlotMenu
{
	/// <summary>
	/// Slot whose popup is open, or -1 when none is.
	/// </summary>
	int focusedId { get; }
	/// <summary>
	/// Slot button being dragged, or null.
	/// </summary>
	ButtonBase draggedSlot { get; }
	/// <summary>
	/// The slots' buttons, indexed by slot id.
	/// </summary>
	ButtonBase[] slotSlider { get; }

	void FocusOff();
	void SlidersEnabled(bool state);
	void SelectAutosaveForCheckpoint(int slot);
}
