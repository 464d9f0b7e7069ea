/*
 * Changes chosen allowViolett switches on one adventure item. A flags word picks which switches
 * the step carries. Only those switches are read from the script, and only those are written to
 * the item in Start, so the rest keep their values.
 */
using UnityEngine;

public class SetHeroGlobalCutscene : Cutscene
{
	public SetHeroGlobalCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		HeroGlobalCutsceneFlags heroGlobalCutsceneFlags = (HeroGlobalCutsceneFlags)reader.ReadInt32();
		flags = heroGlobalCutsceneFlags;
		// Each set flag adds one bool to the stream, in this fixed order. With only
		// AllowViolettNoNoCutscene set, exactly one bool is read.
		if ((heroGlobalCutsceneFlags & HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) {
			allowViolettHmmCutscene = reader.ReadBoolean();
		}
		if ((heroGlobalCutsceneFlags & HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) {
			allowViolettUseWithHmmCutscene = reader.ReadBoolean();
		}
		if ((heroGlobalCutsceneFlags & HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) == HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) {
			allowViolettNoNoCutscene = reader.ReadBoolean();
		}
	}

	public override void Start() {
		IsPlaying = false;
		// The item is looked up on the first Start and cached. If it is missing, a warning is
		// logged and nothing changes.
		if (item == null) {
			item = AdventureScene.Instance.GetAdventureItem(itemId);
			if (item == null) {
				Debug.LogWarning(string.Format("SetHeroGlobalCutscene::item id \"{0}\" not found", itemId));
				return;
			}
		}
		if ((flags & HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) {
			item.allowViolettHmmCutscene = allowViolettHmmCutscene;
		}
		if ((flags & HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) {
			item.allowViolettUseWithHmmCutscene = allowViolettUseWithHmmCutscene;
		}
		if ((flags & HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) == HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) {
			item.allowViolettNoNoCutscene = allowViolettNoNoCutscene;
		}
	}

	public int itemId;

	public HeroGlobalCutsceneFlags flags;

	public bool allowViolettHmmCutscene;

	public bool allowViolettUseWithHmmCutscene;

	public bool allowViolettNoNoCutscene;

	public BaseAdventureItem item;
}
