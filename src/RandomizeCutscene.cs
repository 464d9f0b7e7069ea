/*
 * Asks the manager to store a random number between min and max in the given variable, then
 * finishes at once.
 */
using UnityEngine;

public class RandomizeCutscene : Cutscene
{
	public RandomizeCutscene(GameBinaryReader reader) : base(reader) {
		variableId = reader.ReadInt32();
		min = reader.ReadInt32();
		max = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureManager.Instance.RandomNumer(variableId, min, max);
	}

	public int variableId;

	public int min;

	public int max;
}
