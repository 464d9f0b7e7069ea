/*
 * Preloads one item into the scene from the manager's item data. A missing id logs a warning, and
 * the step still finishes.
 */
using UnityEngine;

public class PreloadCutscene : Cutscene
{
	public PreloadCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureItemData itemData = AdventureManager.Instance.GetItemData(itemId);
		if (itemData == null) {
			Debug.LogWarning("PreloadCutscene: item not found");
			return;
		}
		AdventureScene.Instance.PreloadItem(itemData);
	}

	public int itemId;
}
