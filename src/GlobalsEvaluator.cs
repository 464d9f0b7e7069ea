/*
 * Answers numbered rule checks for one scene with integers. Checks on values read through __getVar
 * come back as 1 for true and 0 for false, and the other checks return fixed numbers. Any id
 * outside 0 to 15 is handed to the base evaluator.
 */

/// <summary>
/// This class evaluates all expressions for the scene 'Globals'
/// </summary>
public class GlobalsEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Evaluates the maintree expression.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        // Booleans and constants share the same int result, so a caller cannot tell a true check
        // from the constant 1.
        switch(expressionId)
        {
			case 0:
				return System.Convert.ToInt32(this.__getVar(802)==8);
			case 1:
				return System.Convert.ToInt32(7);
			case 2:
				// psCurrentSemestre >= 10 && psCurrentSemestre <=11
				return System.Convert.ToInt32(this.__getVar(30014)>=10.0f&&this.__getVar(30014)<=11.0f);
			case 3:
				return System.Convert.ToInt32(this.__getVar(30014)==(int)803);
			case 4:
				return System.Convert.ToInt32(this.__getVar(802)==7);
			case 5:
				return System.Convert.ToInt32(8);
			case 6:
				return System.Convert.ToInt32(1);
			case 7:
				// psPelagerFximoveContext != PsPelagerFximoveContext.None
				return System.Convert.ToInt32(this.__getVar(0)!=0);
			case 8:
				// psPelagerFximoveContext == PsPelagerFximoveContext.None
				return System.Convert.ToInt32(this.__getVar(0)==0);
			case 9:
				// true
				return System.Convert.ToInt32(true);
			case 10:
				// false
				return System.Convert.ToInt32(false);
			case 11:
				// false
				return System.Convert.ToInt32(false);
			case 12:
				// false
				return System.Convert.ToInt32(false);
			case 13:
				// 12
				return System.Convert.ToInt32((int)12);
			case 14:
				// True when var 0 is below 51 times (8 minus var 30018). For example, var 30018 =
				// 6 gives 102, so var 0 = 100 yields 1.
				return System.Convert.ToInt32((this.__getVar(0)-3*(8-this.__getVar(30018))*17)<0);
			case 15:
				// Same test as case 0, so ids 0 and 15 always agree.
				return System.Convert.ToInt32(this.__getVar(802)==8);
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
