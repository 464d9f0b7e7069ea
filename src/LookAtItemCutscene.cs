/*
 * Turns an NPC to face an adventure item's master GameObject. Both the NPC and the item are looked
 * up when the step is read, and again in Start if either is missing. The target transform is
 * cached after the first run.
 */
using UnityEngine;

public class LookAtItemCutscene : Cutscene
{
	public LookAtItemCutscene(GameBinaryReader reader) : base(reader) {
		npcId = reader.ReadInt32();
		itemId = reader.ReadInt32();
		now = reader.ReadBoolean();
		item = AdventureScene.Instance.GetAdventureItem(itemId);
		npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(npcId);
	}

	public override void Start() {
		IsPlaying = false;
		if (lookAtTr == null) {
			// An id of -1 skips this retry lookup.
			if ((itemId != -1) && (item == null)) {
				item = AdventureScene.Instance.GetAdventureItem(itemId);
				if (item == null) {
					Debug.LogWarning(string.Format("LookAtItemCutscene::item \"{0}\" not found", itemId));
					return;
				}
			}
			
			GameObject go = (item != null) ? item.GetMasterGameObject() : null;
			if (go != null) {
				lookAtTr = go.transform;
			}
		}

		if ((npcId != -1) && (npc == null)) {
			npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(npcId);
			if (npc == null) {
				Debug.LogWarning(string.Format("LookAtObjectCutscene::npc \"{0}\" not found", npcId));
				return;
			}
		}

		// now is passed through unchanged. If the master GameObject was null, lookAtTr stays null
		// and is passed on as it is.
		if (npc != null) {
			npc.LookAt(lookAtTr, now);
		}
	}

	public int npcId;
	public AdventureNPC npc;

	public int itemId;

	public bool now;

	public Transform lookAtTr;

	public BaseAdventureItem item;
}
