/*
 * Adds no cases and passes every expression id straight to BaseSceneEvaluator. No expression of
 * this location is written in the scripts: its cutscene ids are in RasputinCutscenes, and its
 * expression ids come only with the location's cutscene data.
 */
using System;
[Serializable]
public class RasputinEvaluator : BaseSceneEvaluator
{
	public RasputinEvaluator()
	{

	}
	public override int EvaluateExpression(int expressionId)
	{
		return base.EvaluateExpression(expressionId);

	}
}
