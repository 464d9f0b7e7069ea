/*
 * Sets the adventure camera's orthographic size, forwards the now flag unchanged, and finishes at
 * once.
 */
using UnityEngine;

public class SetCameraOrthoSizeCutscene : Cutscene
{
	public SetCameraOrthoSizeCutscene(GameBinaryReader reader) : base(reader) {
		size = reader.ReadSingle();
		now = reader.ReadBoolean();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureScene.Instance.adventureCamera.SetOrthographicSize(size, now);
	}

	public float size;

	public bool now;
}
