/*
 * Adds no cases and passes every expression id straight to BaseSceneEvaluator.
 */
using System;
using UnityEngine;
[Serializable]
public class FinalEvaluator : BaseSceneEvaluator
{
	public FinalEvaluator()
	{

	}
	public override int EvaluateExpression(int expressionId)
	{
		return base.EvaluateExpression(expressionId);

	}
}
