/*
 * Maps each expression number of one scene to an integer. The result is either a comparison on a
 * value read through the inherited __getVar, turned into 1 for true and 0 for false, a fixed
 * number, or a reading plus one. The class keeps no state, so every call uses the values current
 * at that moment. Nothing here writes a variable, so the order in which expressions are evaluated
 * never changes their results. Numbers not listed fall through to the base class's
 * EvaluateExpression.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WulkanEvaluator : BaseSceneEvaluator
{
    public WulkanEvaluator () : base()
    {
    }

    /// <summary>
    /// Each case returns at once, so exactly one check runs per call. Convert.ToInt32 turns a bool
    /// into 1 or 0 and passes an int through unchanged, so flags and plain numbers reach the caller
    /// as the same int type.
    /// </summary>
    public override int EvaluateExpression (int expressionId)
    {
        switch (expressionId)
        {
            // Gives 1 only when 30015 reads exactly 0; any other reading, negative included, gives
            // 0.
            case 0:
                return Convert.ToInt32 (__getVar (30015) == 0);
            case 1:
                return Convert.ToInt32 (0);
            // Cases 2 to 13 come in runs of three: a variable equal to 10, the same variable equal
            // to 11, then the constant 10. With 2201 reading 11, case 2 gives 0, case 3 gives 1
            // and case 4 always gives 10; with a reading of 12, cases 2 and 3 both give 0.
            case 2:
                return Convert.ToInt32 (__getVar (2201) == 10);
            case 3:
                return Convert.ToInt32 (__getVar (2201) == 11);
            case 4:
                return Convert.ToInt32 (10);
            case 5:
                return Convert.ToInt32 (__getVar (2202) == 10);
            case 6:
                return Convert.ToInt32 (__getVar (2202) == 11);
            case 7:
                return Convert.ToInt32 (10);
            case 8:
                return Convert.ToInt32 (__getVar (2203) == 10);
            case 9:
                return Convert.ToInt32 (__getVar (2203) == 11);
            case 10:
                return Convert.ToInt32 (10);
            case 11:
                return Convert.ToInt32 (__getVar (2204) == 10);
            case 12:
                return Convert.ToInt32 (__getVar (2204) == 11);
            case 13:
                return Convert.ToInt32 (10);
            case 14:
                return Convert.ToInt32 (__getVar (2230) == 4);
            case 15:
                return Convert.ToInt32 (__getVar (2230) == 1);
            case 16:
                return Convert.ToInt32 (4);
            case 17:
                return Convert.ToInt32 (__getVar (2228) == 4);
            case 18:
                return Convert.ToInt32 (__getVar (2228) == 1);
            case 19:
                return Convert.ToInt32 (4);
            case 20:
                return Convert.ToInt32 (__getVar (2229) == 7);
            case 21:
                return Convert.ToInt32 (__getVar (2229) == 8);
            case 22:
                return Convert.ToInt32 (7);
            case 23:
                return Convert.ToInt32 (__getVar (30291) == 2);
            case 24:
                return Convert.ToInt32 (0);
            case 25:
                return Convert.ToInt32 (1);
            case 26:
                return Convert.ToInt32 (__getVar (2237) == 1);
            case 27:
                return Convert.ToInt32 (0);
            case 28:
                return Convert.ToInt32 (__getVar (2220) == 1);
            // Cases 29 to 32 run the same checks as cases 2, 5, 8 and 11 under separate numbers,
            // so editing one copy does not change the other.
            case 29:
                return Convert.ToInt32 (__getVar (2201) == 10);
            case 30:
                return Convert.ToInt32 (__getVar (2202) == 10);
            case 31:
                return Convert.ToInt32 (__getVar (2203) == 10);
            case 32:
                return Convert.ToInt32 (__getVar (2204) == 10);
            case 33:
                return Convert.ToInt32 (__getVar (2221) == 10);
            case 34:
                return Convert.ToInt32 (__getVar (2222) == 10);
            case 35:
                return Convert.ToInt32 (__getVar (2223) == 10);
            case 36:
                return Convert.ToInt32 (__getVar (2224) == 10);
            case 37:
                return Convert.ToInt32 (__getVar (2220) == 4);
            case 38:
                return Convert.ToInt32 (1);
            case 39:
                return Convert.ToInt32 (4);
            // Returns a computed value rather than a flag: 30284 reading 2 gives 3, and reading 0
            // gives 1.
            case 40:
                return Convert.ToInt32 (__getVar (30284) + 1);
            case 41:
                return Convert.ToInt32 (0);
            case 42:
                return Convert.ToInt32 (__getVar (2214) == 20);
            case 43:
                return Convert.ToInt32 (20);
            case 44:
                return Convert.ToInt32 (__getVar (2215) == 21);
            case 45:
                return Convert.ToInt32 (21);
            case 46:
                return Convert.ToInt32 (__getVar (2216) == 21);
            case 47:
                return Convert.ToInt32 (21);
            case 48:
                return Convert.ToInt32 (__getVar (2217) == 21);
            case 49:
                return Convert.ToInt32 (21);
            // Cases 50 to 56 all run the same greater-than-zero test on 30292. A reading of 0 or
            // below gives 0 for all seven, and a reading of 1 gives 1 for all seven.
            case 50:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 51:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 52:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 53:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 54:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 55:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 56:
                return Convert.ToInt32 (__getVar (30292) > 0);
            case 57:
                return Convert.ToInt32 (__getVar (2225) == 11);
            case 58:
                return Convert.ToInt32 (__getVar (30293) == 0);
            case 59:
                return Convert.ToInt32 (10);
            // Cases 60 and 63 split 30012 at 2. A reading of 2 makes case 60 give 1, a reading of
            // 0 or 1 makes case 63 give 1, and a reading above 2 makes both give 0.
            case 60:
                return Convert.ToInt32 (__getVar (30012) == 2);
            case 61:
                return Convert.ToInt32 (__getVar (30293) == 0);
            case 62:
                return Convert.ToInt32 (11);
            case 63:
                return Convert.ToInt32 (__getVar (30012) < 2);
            // Cases 64 to 75 pair an equal-to-10 test on one variable each with the constant 11
            // that follows it.
            case 64:
                return Convert.ToInt32 (__getVar (2231) == 10);
            case 65:
                return Convert.ToInt32 (11);
            case 66:
                return Convert.ToInt32 (__getVar (2232) == 10);
            case 67:
                return Convert.ToInt32 (11);
            case 68:
                return Convert.ToInt32 (__getVar (2235) == 10);
            case 69:
                return Convert.ToInt32 (11);
            case 70:
                return Convert.ToInt32 (__getVar (2236) == 10);
            case 71:
                return Convert.ToInt32 (11);
            case 72:
                return Convert.ToInt32 (__getVar (2233) == 10);
            case 73:
                return Convert.ToInt32 (11);
            case 74:
                return Convert.ToInt32 (__getVar (2234) == 10);
            case 75:
                return Convert.ToInt32 (11);
            // Any number outside 0 to 75, negatives included, goes unchanged to the base class,
            // which decides the result.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
