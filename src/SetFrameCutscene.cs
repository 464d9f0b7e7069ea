/*
 * Switches a sprite to a frame looked up by name. The frame index is resolved once and reused on
 * later runs.
 */
using UnityEngine;

public class SetFrameCutscene : Cutscene
{
	public SetFrameCutscene(GameBinaryReader reader) : base(reader) {
		frameName = reader.ReadString();
		objectType = (ObjectFindType)reader.ReadByte();
		// Each object type consumes its own id from the stream. A scene object's id is read and
		// discarded so that later fields stay aligned.
		switch (objectType) {
		case ObjectFindType.SceneGameObject: reader.ReadInt32(); break;
		case ObjectFindType.Item: item = AdventureScene.Instance.GetAdventureItem(reader.ReadInt32()); break;
		}
		frameIdx = -1;
	}

	public override void Start() {
		IsPlaying = false;

		if (sprite == null && item != null) {
			sprite = item.GetComponent<Sprite>();
		}
		if (frameIdx < 0 && sprite != null) {
			frameIdx = sprite.FindFrame(frameName);
		}
		if (sprite != null) {
			sprite.ChangeFrame(frameIdx, true, false);
		}
		return;
	}

	public string frameName;

	public Sprite sprite;

	public BaseAdventureItem item;

	public ObjectFindType objectType;

	protected int frameIdx;
}
