/*
 * Maps integer expression ids to integer results for story conditions. Most cases read one
 * variable through __getVar by its numeric id, compare it with a literal and turn the result into
 * 1 or 0. Some cases return a fixed number instead. Ids not listed here go to BaseSceneEvaluator's
 * own EvaluateExpression.
 */
using System;
public class _GLOBAL_Evaluator : BaseSceneEvaluator {
/// <summary>
/// Each id is a fixed slot, so callers depend on both the id and its exact result; renumbering or
/// reordering cases changes what every caller receives.
/// </summary>
public override int EvaluateExpression(int expressionId) {
switch(expressionId) {
case 0:
// Convert.ToInt32 on a bool gives 1 for true and 0 for false. For example, when variable 30015
// holds 0 this returns 1, and any other value returns 0.
return Convert.ToInt32((__getVar(30015) == 0));
case 1:
return Convert.ToInt32((__getVar(1021) == 7));
case 2:
return Convert.ToInt32((__getVar(1021) == 8));
case 3:
// Constant cases read no variables and always return their literal, here 7, rather than a 0 or 1
// truth value.
return Convert.ToInt32((7));
case 4:
return Convert.ToInt32((__getVar(1022) == 7));
case 5:
return Convert.ToInt32((__getVar(1022) == 8));
case 6:
return Convert.ToInt32((7));
case 7:
return Convert.ToInt32((__getVar(1015) == 1));
case 8:
return Convert.ToInt32((__getVar(1015) == 2));
case 9:
return Convert.ToInt32((__getVar(1015) == 3));
case 10:
return Convert.ToInt32((__getVar(1015) == 4));
case 11:
return Convert.ToInt32((__getVar(1015) == 5));
case 12:
return Convert.ToInt32((__getVar(30062) == 1));
case 13:
return Convert.ToInt32((__getVar(30062) == 2));
case 14:
return Convert.ToInt32((__getVar(1005) == 1));
case 15:
// True when variable 1005 is either 4 or 12. With 12 the first comparison is false and the second
// true, so the result is 1.
return Convert.ToInt32(((__getVar(1005) == 4) || 
(__getVar(1005) == 12)));
case 16:
return Convert.ToInt32((__getVar(1004) == 0));
case 17:
return Convert.ToInt32((__getVar(1005) == 1));
case 18:
return Convert.ToInt32((__getVar(1004) == 1));
case 19:
// Several ids hold identical expressions, as 14, 17 and 19 do, and each is still answered through
// its own case.
return Convert.ToInt32((__getVar(1005) == 1));
case 20:
return Convert.ToInt32((12));
case 21:
return Convert.ToInt32((__getVar(1010) == 17));
case 22:
return Convert.ToInt32((__getVar(1010) == 16));
case 23:
return Convert.ToInt32((__getVar(1011) == 17));
case 24:
return Convert.ToInt32((__getVar(1011) == 16));
case 25:
return Convert.ToInt32((__getVar(1005) == 4));
case 26:
return Convert.ToInt32((__getVar(1005) == 12));
case 27:
return Convert.ToInt32((__getVar(1005) == 12));
case 28:
// This zero is a fixed result, not a failed comparison, yet by value alone it cannot be told apart
// from a false test.
return Convert.ToInt32((0));
case 29:
return Convert.ToInt32((4));
case 30:
return Convert.ToInt32((__getVar(1016) == 4));
case 31:
return Convert.ToInt32((__getVar(1016) == 1));
case 32:
return Convert.ToInt32((4));
case 33:
return Convert.ToInt32((__getVar(1006) == 0));
case 34:
return Convert.ToInt32((__getVar(1006) == 1));
case 35:
return Convert.ToInt32((__getVar(1006) == 0));
case 36:
return Convert.ToInt32((__getVar(30020) == 1005));
case 37:
return Convert.ToInt32((0));
case 38:
return Convert.ToInt32((1));
case 39:
return Convert.ToInt32((__getVar(1006) == 2));
case 40:
return Convert.ToInt32((__getVar(1006) == 1));
case 41:
return Convert.ToInt32((__getVar(30020) == 1005));
case 42:
return Convert.ToInt32((0));
case 43:
return Convert.ToInt32((2));
case 44:
return Convert.ToInt32((__getVar(1006) == 3));
case 45:
return Convert.ToInt32((__getVar(1009) == 6));
case 46:
return Convert.ToInt32((__getVar(1009) == 1));
case 47:
return Convert.ToInt32((__getVar(1006) == 2));
case 48:
return Convert.ToInt32((0));
case 49:
return Convert.ToInt32((3));
case 50:
return Convert.ToInt32((__getVar(1009) == 1));
case 51:
return Convert.ToInt32((__getVar(30020) == 1008));
case 52:
return Convert.ToInt32((6));
case 53:
return Convert.ToInt32((__getVar(1009) == 1));
case 54:
return Convert.ToInt32((__getVar(30020) == 1008));
case 55:
return Convert.ToInt32((6));
case 56:
return Convert.ToInt32((__getVar(1012) == 1));
case 57:
return Convert.ToInt32((0));
case 58:
return Convert.ToInt32((4));
case 59:
return Convert.ToInt32((__getVar(1013) == 5));
case 60:
return Convert.ToInt32((__getVar(30020) == 1012));
case 61:
return Convert.ToInt32((__getVar(1013) == 1));
case 62:
return Convert.ToInt32((5));
case 63:
return Convert.ToInt32((__getVar(30020) == 1005));
case 64:
return Convert.ToInt32((__getVar(1013) == 5));
case 65:
return Convert.ToInt32((2));
case 66:
return Convert.ToInt32((1));
case 67:
return Convert.ToInt32((11));
case 68:
return Convert.ToInt32((__getVar(1016) == 4));
case 69:
return Convert.ToInt32((__getVar(1018) == 10));
case 70:
return Convert.ToInt32((__getVar(1023) == 10));
case 71:
return Convert.ToInt32((11));
case 72:
return Convert.ToInt32((__getVar(1024) == 10));
case 73:
return Convert.ToInt32((11));
case 74:
return Convert.ToInt32((__getVar(1025) == 10));
case 75:
return Convert.ToInt32((11));
case 76:
return Convert.ToInt32((__getVar(1029) == 10));
case 77:
return Convert.ToInt32((11));
case 78:
return Convert.ToInt32((__getVar(1030) == 10));
case 79:
return Convert.ToInt32((11));
case 80:
return Convert.ToInt32((__getVar(1031) == 10));
case 81:
return Convert.ToInt32((11));
case 82:
return Convert.ToInt32((__getVar(1026) == 10));
case 83:
return Convert.ToInt32((11));
case 84:
return Convert.ToInt32((__getVar(1027) == 10));
case 85:
return Convert.ToInt32((11));
case 86:
return Convert.ToInt32((__getVar(1028) == 10));
case 87:
return Convert.ToInt32((11));
}
// Any id without a case, including negatives or values above 87, falls through to the base
// evaluator.
return base.EvaluateExpression (expressionId);
}
}
