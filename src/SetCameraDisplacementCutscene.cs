/*
 * Sends a camera displacement vector to the scene and finishes at once.
 */
using UnityEngine;

public class SetCameraDisplacementCutscene : Cutscene
{
	public SetCameraDisplacementCutscene(GameBinaryReader reader) : base(reader) {
		displacement = reader.ReadVector3();
	}

	public override void Start() {
		IsPlaying = false;
		// Passed by ref, so any write the scene makes lands in this field.
		AdventureScene.Instance.SetCameraDisplacement(ref displacement);
	}

	public Vector3 displacement;
}
