/*
 * Shows or hides an adventure item through SetVisible with the script's recursively flag and
 * finishes at once.
 */
using UnityEngine;

public class SetItemVisibleCutscene : Cutscene
{
	public SetItemVisibleCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		state = reader.ReadBoolean();
		recursively = reader.ReadBoolean();
		item = AdventureScene.Instance.GetAdventureItem(itemId);
	}

	public override void Start() {
		IsPlaying = false;
		// Looks the item up again if it was missing at read time. If it is still missing, the step
		// just logs a warning.
		if (item == null) {
			item = AdventureScene.Instance.GetAdventureItem(itemId);
			if (item == null) {
				Debug.LogWarning(string.Format("SetItemVisibleCutscene::item id \"{0}\" not found", itemId));
			}
		}
		if (item != null) {
			item.SetVisible(state, recursively);
		}
	}

	public int itemId;

	public bool state;

	public bool recursively;

	public BaseAdventureItem item;
}
