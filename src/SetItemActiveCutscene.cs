/*
 * Sets an adventure item active or inactive with the script's recursively flag and finishes at
 * once.
 */
using UnityEngine;

public class SetItemActiveCutscene : Cutscene
{
	public SetItemActiveCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		state = reader.ReadBoolean();
		recursively = reader.ReadBoolean();
		item = AdventureScene.Instance.GetAdventureItem(itemId);
	}

	public override void Start() {
		IsPlaying = false;
		// Retries the lookup for an item that was not present when the step was read. If the item
		// is still missing, the step only logs a warning.
		if (item == null) {
			item = AdventureScene.Instance.GetAdventureItem(itemId);
			if (item == null) {
				Debug.LogWarning(string.Format("SetItemActiveCutscene::item id \"{0}\" not found", itemId));
			}
		}
		if (item != null) {
			item.SetActive(state, recursively);
		}
	}

	public int itemId;

	public bool state;

	public bool recursively;

	public BaseAdventureItem item;
}
