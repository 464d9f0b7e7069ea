/*
 * Reads an item id, frame name and expression id, then on Start sets that inventory entry through
 * the scene and finishes at once.
 */
using UnityEngine;

public class InventorySetCutscene : Cutscene
{
	public InventorySetCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		frameName = reader.ReadString();
		expressionId = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		int expression = 0;
		// A negative expression id skips evaluation, so expressionId -1 passes an expression of 0.
		if (expressionId >= 0) {
			expression = AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressionId);
		}

		AdventureScene.Instance.InventorySet(itemId, frameName, expression);
		return;
	}

	public int itemId;

	public string frameName;

	public int expressionId;
}
