/*
 * Serializable record of a tag, door trigger receivers, item name or id, value and cutscene mode.
 */
using System;

[Serializable]
public class TriggerList {
	public string tag;
	public DoorTriggerReceiver[] entities;

	public string ItemName;
	public int itemId = -1;
	public int value = 0;
	public AdventureCutsceneMode mode = AdventureCutsceneMode.OnEnterArea;
}
