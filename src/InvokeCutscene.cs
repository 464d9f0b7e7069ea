/*
 * Forwards a scripted command with an int and a string parameter to one adventure item or, when
 * none is given, to the scene itself, and finishes at once.
 */
using UnityEngine;

public class InvokeCutscene : Cutscene
{
	public InvokeCutscene(GameBinaryReader reader) : base(reader) {
		int id = reader.ReadInt32();
		// A negative id leaves item null, which routes the command to the scene in Start.
		if (id >= 0) {
			this.item = AdventureScene.Instance.GetAdventureItem(id);
		}
		this.command = reader.ReadInt32();
		this.intParam = reader.ReadInt32();
		this.stringParam = reader.ReadString();
	}

	public override void Start() {
		IsPlaying = false;
		if (item == null) {
			AdventureScene.Instance.OnInvokeCommand(command, intParam, stringParam);
		}
		else {
			item.OnInvokeCommand(command, intParam, stringParam);
		}
	}

	public BaseAdventureItem item;

	public int command;

	public int intParam;

	public string stringParam;
}
