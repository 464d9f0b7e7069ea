/*
 * Enables or disables an adventure item's colliders through SetColliderEnabled, passes the
 * script's recursively flag, and finishes at once.
 */
using UnityEngine;

public class SetItemColliderCutscene : Cutscene
{
	public SetItemColliderCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		state = reader.ReadBoolean();
		recursively = reader.ReadBoolean();
		item = AdventureScene.Instance.GetAdventureItem(itemId);
	}

	public override void Start() {
		IsPlaying = false;
		// An item that was absent when the step was read is looked up again here. If it is still
		// absent, only a warning is logged.
		if (item == null) {
			item = AdventureScene.Instance.GetAdventureItem(itemId);
			if (item == null) {
				Debug.LogWarning(string.Format("SetItemColliderCutscene::item id \"{0}\" not found", itemId));
			}
		}
		if (item != null) {
			item.SetColliderEnabled(state, recursively);
		}
	}

	public int itemId;
	public bool state;
	public bool recursively;

	public BaseAdventureItem item;
}
