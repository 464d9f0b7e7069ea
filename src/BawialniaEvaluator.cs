/*
 * Turns a numbered script expression into an integer for the playroom scene by switching on the
 * id. Most branches read one stored game variable through __getVar, compare it with a fixed value
 * and pass the bool to Convert.ToInt32, which gives 1 for true and 0 for false. The remaining
 * branches return fixed numbers. The class keeps no fields, so every call reads the variables
 * afresh, and two ids with the same test always agree for the same state. Ids 0 to 81 are all
 * handled here, so only negative ids or ids above 81 reach the base evaluator.
 */
using UnityEngine;
using System;

public class BawialniaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Empty because the class holds no state to set up.
    /// </summary>
    public BawialniaEvaluator()
    {
    }

    /// <summary>
    /// Callers get either a 0/1 flag or a plain number such as 7, 11, 18 or 19. A consumer that
    /// treats any nonzero value as true would therefore read those constants as true.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            case 0:
                // Ids 0 and 1 ignore game state and always yield 0.
                return Convert.ToInt32(0);
            case 1:
                return Convert.ToInt32(0);
            case 2:
                // Worked example: if variable 30015 holds 0 the result is 1, and if it holds 3 the
                // result is 0.
                return Convert.ToInt32(__getVar(30015) == 0);
            case 3:
                return Convert.ToInt32(__getVar(1417) == 4);
            case 4:
                return Convert.ToInt32(__getVar(1406) == 18);
            case 5:
                return Convert.ToInt32(__getVar(1405) == 12);
            case 6:
                return Convert.ToInt32(__getVar(30247) == 1);
            case 7:
                return Convert.ToInt32(__getVar(1408) == 7);
            case 8:
                // Same test as id 6. Both read variable 30247 at call time, so they give the same
                // result whenever they are evaluated against the same state.
                return Convert.ToInt32(__getVar(30247) == 1);
            case 9:
                return Convert.ToInt32(__getVar(1414) == 19);
            case 10:
                return Convert.ToInt32(__getVar(1419) == 7);
            case 11:
                return Convert.ToInt32(__getVar(1419) == 8);
            case 12:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 13:
                // A constant, not a flag: it returns 7 whatever the game state.
                return Convert.ToInt32(7);
            case 14:
                return Convert.ToInt32(__getVar(1420) == 7);
            case 15:
                return Convert.ToInt32(__getVar(1420) == 8);
            case 16:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 17:
                return Convert.ToInt32(7);
            case 18:
                return Convert.ToInt32(__getVar(1421) == 7);
            case 19:
                return Convert.ToInt32(__getVar(1421) == 8);
            case 20:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 21:
                return Convert.ToInt32(7);
            case 22:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 23:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 24:
                // Exact equality, so a stored 1023 or 1025 both give 0.
                return Convert.ToInt32(__getVar(30020) == 1024);
            case 25:
                return Convert.ToInt32(__getVar(30243) == 1);
            case 26:
                return Convert.ToInt32(__getVar(30244) == 1);
            case 27:
                return Convert.ToInt32(__getVar(1416) == 10);
            case 28:
                return Convert.ToInt32(1);
            case 29:
                return Convert.ToInt32(0);
            case 30:
                return Convert.ToInt32(19);
            case 31:
                return Convert.ToInt32(__getVar(30020) == 1024);
            case 32:
                return Convert.ToInt32(1);
            case 33:
                return Convert.ToInt32(0);
            case 34:
                return Convert.ToInt32(__getVar(1414) == 19);
            case 35:
                return Convert.ToInt32(__getVar(30245) == 1);
            case 36:
                return Convert.ToInt32(__getVar(30020) == 1024);
            case 37:
                return Convert.ToInt32(18);
            case 38:
                return Convert.ToInt32(__getVar(30020) == 1024);
            case 39:
                return Convert.ToInt32(__getVar(1417) == 1);
            case 40:
                return Convert.ToInt32(__getVar(1414) == 19);
            case 41:
                return Convert.ToInt32(__getVar(30011) == 1);
            case 42:
                return Convert.ToInt32(__getVar(30012) == 1);
            case 43:
                return Convert.ToInt32(__getVar(30013) == 1);
            case 44:
                return Convert.ToInt32(4);
            case 45:
                return Convert.ToInt32(__getVar(1418) == 1);
            case 46:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 47:
                return Convert.ToInt32(1);
            case 48:
                return Convert.ToInt32(1);
            case 49:
                return Convert.ToInt32(4);
            case 50:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 51:
                return Convert.ToInt32(__getVar(30249) == 0);
            case 52:
                return Convert.ToInt32(1);
            case 53:
                return Convert.ToInt32(__getVar(1414) == 18);
            case 54:
                return Convert.ToInt32(__getVar(30249) == 0);
            case 55:
                return Convert.ToInt32(1);
            case 56:
                return Convert.ToInt32(__getVar(1416) == 10);
            case 57:
                return Convert.ToInt32(__getVar(1416) == 11);
            case 58:
                return Convert.ToInt32(10);
            case 59:
                return Convert.ToInt32(11);
            case 60:
                // Id 60 tests variable 1406 for 19, where id 4 tests it for 18, so at most one of
                // the two is 1 at a time.
                return Convert.ToInt32(__getVar(1406) == 19);
            case 61:
                return Convert.ToInt32(18);
            case 62:
                return Convert.ToInt32(19);
            case 63:
                // From here to id 81 the ids alternate between a check of a variable against 10
                // and the constant 11, except at id 74.
                return Convert.ToInt32(__getVar(1422) == 10);
            case 64:
                return Convert.ToInt32(11);
            case 65:
                return Convert.ToInt32(__getVar(1423) == 10);
            case 66:
                return Convert.ToInt32(11);
            case 67:
                return Convert.ToInt32(__getVar(1424) == 10);
            case 68:
                return Convert.ToInt32(11);
            case 69:
                return Convert.ToInt32(__getVar(1428) == 10);
            case 70:
                return Convert.ToInt32(11);
            case 71:
                return Convert.ToInt32(__getVar(1429) == 10);
            case 72:
                return Convert.ToInt32(11);
            case 73:
                return Convert.ToInt32(__getVar(1430) == 10);
            case 74:
                // Negated check: it yields 1 whenever variable 1408 holds anything other than 7,
                // which is the opposite of id 7's result for the same state.
                return Convert.ToInt32(!(__getVar(1408) == 7));
            case 75:
                return Convert.ToInt32(11);
            case 76:
                return Convert.ToInt32(__getVar(1425) == 10);
            case 77:
                return Convert.ToInt32(11);
            case 78:
                return Convert.ToInt32(__getVar(1426) == 10);
            case 79:
                return Convert.ToInt32(11);
            case 80:
                return Convert.ToInt32(__getVar(1427) == 10);
            case 81:
                return Convert.ToInt32(11);
            default:
                // Reached for negative ids or ids above 81, and the base result is returned
                // unchanged.
                return base.EvaluateExpression(expressionId);
        }
    }
}
