/*
 * Updates chosen hint settings on one adventure item: the cursor icon and the four allow switches
 * for input, use, help and gamepad hints. A flags word says which of these the script carries. The
 * constructor reads only those, and Start applies only those, so unflagged settings keep their
 * values.
 */
using UnityEngine;

public class SetHintCutscene : Cutscene
{
	public SetHintCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		HintCutsceneFlags hintCutsceneFlags = (HintCutsceneFlags)reader.ReadInt32();
		flags = hintCutsceneFlags;
		// Fields follow in this fixed order. Flags with CursorInfo and AllowUseHint mean that an
		// int cursor and then one bool are read.
		if ((hintCutsceneFlags & HintCutsceneFlags.CursorInfo) == HintCutsceneFlags.CursorInfo) {
			cursor = (AdventureItemHintIcon)reader.ReadInt32();
		}
		if ((hintCutsceneFlags & HintCutsceneFlags.AllowInputHint) == HintCutsceneFlags.AllowInputHint) {
			allowInputHint = reader.ReadBoolean();
		}
		if ((hintCutsceneFlags & HintCutsceneFlags.AllowUseHint) == HintCutsceneFlags.AllowUseHint) {
			allowUseHint = reader.ReadBoolean();
		}
		if ((hintCutsceneFlags & HintCutsceneFlags.AllowHelpHint) == HintCutsceneFlags.AllowHelpHint) {
			allowHelpHint = reader.ReadBoolean();
		}
		if ((hintCutsceneFlags & HintCutsceneFlags.AllowGamePadHint) == HintCutsceneFlags.AllowGamePadHint) {
			allowGamePadHint = reader.ReadBoolean();
		}
	}

	public override void Start() {
		IsPlaying = false;
		// The item is resolved lazily and cached. If it is still missing, the step logs a warning
		// and changes nothing.
		if (item == null) {
			item = AdventureScene.Instance.GetAdventureItem(itemId);
			if (item == null) {
				Debug.LogWarning(string.Format("SetHintCutscene::item id \"{0}\" not found", itemId));
				return;
			}
		}
		if ((flags & HintCutsceneFlags.CursorInfo) == HintCutsceneFlags.CursorInfo) {
			// The cursor is applied through SetHint rather than by writing a field.
			item.SetHint(cursor);
		}
		if ((flags & HintCutsceneFlags.AllowInputHint) == HintCutsceneFlags.AllowInputHint) {
			item.allowInputHint = allowInputHint;
		}
		if ((flags & HintCutsceneFlags.AllowUseHint) == HintCutsceneFlags.AllowUseHint) {
			item.allowUseHint = allowUseHint;
		}
		if ((flags & HintCutsceneFlags.AllowHelpHint) == HintCutsceneFlags.AllowHelpHint) {
			item.allowHelpHint = allowHelpHint;
		}
		if ((flags & HintCutsceneFlags.AllowGamePadHint) == HintCutsceneFlags.AllowGamePadHint) {
			item.allowGamePadHint = allowGamePadHint;
		}
	}

	public int itemId;

	public HintCutsceneFlags flags;

	public AdventureItemHintIcon cursor;

	public bool allowInputHint;

	public bool allowUseHint;

	public bool allowHelpHint;

	public bool allowGamePadHint;

	public BaseAdventureItem item;
}
