/*
 * Yields the bathroom scene's expression results. Each id reads one or two game-state variables
 * with __getVar and returns one of three things: 1 or 0 for a comparison, the plain number for a
 * constant, or a computed count. No state is kept between calls, so each answer reflects the
 * variables at that moment. Ids past 98 go to the base evaluator.
 */
using System;

public class LazienkaEvaluator : BaseSceneEvaluator {

	public LazienkaEvaluator() : base() {
	}

	/// <summary>
	/// Several ids repeat one test: 15, 18 and 20 all check variable 1005 against 1, and 11, 39, 42
	/// and 70 all check 30020 against 1005. Each keeps its own case because the script asks for
	/// expressions by number. Dropping one would send that id to the base evaluator instead.
	/// </summary>
	public override int EvaluateExpression(int expressionId) {
		switch(expressionId) {
			case 0:
				return Convert.ToInt32((__getVar(30015) == 0));
			case 1:
				return Convert.ToInt32((__getVar(1021) == 7));
			case 2:
				return Convert.ToInt32((__getVar(1021) == 8));
			case 3:
				return Convert.ToInt32((__getVar(30202) != 1));
			case 4:
				return Convert.ToInt32((7));
			case 5:
				return Convert.ToInt32((__getVar(1022) == 7));
			case 6:
				return Convert.ToInt32((__getVar(1022) == 8));
			case 7:
				return Convert.ToInt32((__getVar(30202) != 1));
			case 8:
				return Convert.ToInt32((7));
			case 9:
				// Any value up to and including 4 gives 1, negatives included, and 5 or more gives
				// 0. Case 46 writes the same test as < 5, which is identical for integers.
				return Convert.ToInt32((__getVar(1015) <= 4));
			case 10:
				return Convert.ToInt32((__getVar(1015) == 5));
			case 11:
				return Convert.ToInt32((__getVar(30020) == 1005));
			case 12:
				return Convert.ToInt32((__getVar(1013) == 5));
			case 13:
				return Convert.ToInt32((__getVar(30202) == 1));
			case 14:
				return Convert.ToInt32((__getVar(30202) == 2));
			case 15:
				return Convert.ToInt32((__getVar(1005) == 1));
			case 16:
				// 1 when variable 1005 is 4 or 12, the two values that cases 26 and 27 test
				// separately.
				return Convert.ToInt32((__getVar(1005) == 4 || __getVar(1005) == 12));
			case 17:
				return Convert.ToInt32((__getVar(1004) == 0));
			case 18:
				return Convert.ToInt32((__getVar(1005) == 1));
			case 19:
				return Convert.ToInt32((__getVar(1004) == 1));
			case 20:
				return Convert.ToInt32((__getVar(1005) == 1));
			case 21:
				return Convert.ToInt32((12));
			case 22:
				return Convert.ToInt32((__getVar(1010) == 17));
			case 23:
				return Convert.ToInt32((__getVar(1010) == 16));
			case 24:
				return Convert.ToInt32((__getVar(1011) == 17));
			case 25:
				return Convert.ToInt32((__getVar(1011) == 16));
			case 26:
				return Convert.ToInt32((__getVar(1005) == 4));
			case 27:
				return Convert.ToInt32((__getVar(1005) == 12));
			case 28:
				return Convert.ToInt32((__getVar(1005) == 12));
			case 29:
				return Convert.ToInt32((0));
			case 30:
				return Convert.ToInt32((4));
			case 31:
				return Convert.ToInt32((__getVar(1016) == 4));
			case 32:
				return Convert.ToInt32((__getVar(1016) == 1));
			case 33:
				return Convert.ToInt32((4));
			case 34:
				return Convert.ToInt32((__getVar(1006) == 0));
			case 35:
				return Convert.ToInt32((__getVar(1006) == 0));
			case 36:
				return Convert.ToInt32((__getVar(1006) == 1));
			case 37:
				return Convert.ToInt32((__getVar(1006) == 2));
			case 38:
				return Convert.ToInt32((__getVar(1006) == 0));
			case 39:
				return Convert.ToInt32((__getVar(30020) == 1005));
			case 40:
				return Convert.ToInt32((1));
			case 41:
				return Convert.ToInt32((__getVar(1006) == 1));
			case 42:
				return Convert.ToInt32((__getVar(30020) == 1005));
			case 43:
				return Convert.ToInt32((2));
			case 44:
				return Convert.ToInt32((__getVar(1006) == 3));
			case 45:
				return Convert.ToInt32((__getVar(1009) == 6));
			case 46:
				return Convert.ToInt32((__getVar(1015) < 5));
			case 47:
				return Convert.ToInt32((__getVar(1009) == 1));
			case 48:
				return Convert.ToInt32((__getVar(1006) == 2));
			case 49:
				return Convert.ToInt32((0));
			case 50:
				return Convert.ToInt32((3));
			case 51:
				return Convert.ToInt32((__getVar(1024) == 4));
			case 52:
				return Convert.ToInt32((1));
			case 53:
				// Returns a count rather than a flag: variable 30248 at 2 yields 3, and at 0
				// yields 1.
				return Convert.ToInt32((__getVar(30248) + 1));
			case 54:
				// Compares the same variable with 3, so this is 1 exactly when case 53 would
				// return 4.
				return Convert.ToInt32((__getVar(30248) == 3));
			case 55:
				return Convert.ToInt32((4));
			case 56:
				return Convert.ToInt32((__getVar(1009) == 1));
			case 57:
				return Convert.ToInt32((__getVar(30020) == 1008));
			case 58:
				return Convert.ToInt32((6));
			case 59:
				return Convert.ToInt32((__getVar(1012) == 4));
			case 60:
				return Convert.ToInt32((__getVar(1013) == 1));
			case 61:
				return Convert.ToInt32((0));
			case 62:
				return Convert.ToInt32((__getVar(1012) == 1));
			case 63:
				return Convert.ToInt32((0));
			case 64:
				return Convert.ToInt32((4));
			case 65:
				return Convert.ToInt32((__getVar(1013) == 5));
			case 66:
				// The != test makes this 1 for every value of 30202 except 2, including 0. Cases
				// 13 and 14 pick out 1 and 2 exactly.
				return Convert.ToInt32((__getVar(30202) != 2));
			case 67:
				return Convert.ToInt32((__getVar(30020) == 1012));
			case 68:
				return Convert.ToInt32((__getVar(1013) == 1));
			case 69:
				return Convert.ToInt32((5));
			case 70:
				return Convert.ToInt32((__getVar(30020) == 1005));
			case 71:
				return Convert.ToInt32((__getVar(1013) == 5));
			case 72:
				return Convert.ToInt32((__getVar(30202) == 1));
			case 73:
				return Convert.ToInt32((2));
			case 74:
				// Cases 74 to 76 check three neighbouring variables, 30011, 30012 and 30013, each
				// against 1.
				return Convert.ToInt32((__getVar(30011) == 1));
			case 75:
				return Convert.ToInt32((__getVar(30012) == 1));
			case 76:
				return Convert.ToInt32((__getVar(30013) == 1));
			case 77:
				return Convert.ToInt32((1));
			case 78:
				return Convert.ToInt32((11));
			case 79:
				return Convert.ToInt32((__getVar(1016) == 4));
			case 80:
				// From here the cases mostly alternate: a variable compared with 10, then the
				// constant 11. Case 81 breaks the rhythm by following 80 directly with a second
				// test.
				return Convert.ToInt32((__getVar(1018) == 10));
			case 81:
				return Convert.ToInt32((__getVar(1025) == 10));
			case 82:
				return Convert.ToInt32((11));
			case 83:
				return Convert.ToInt32((__getVar(1026) == 10));
			case 84:
				return Convert.ToInt32((11));
			case 85:
				return Convert.ToInt32((__getVar(1027) == 10));
			case 86:
				return Convert.ToInt32((11));
			case 87:
				return Convert.ToInt32((__getVar(1031) == 10));
			case 88:
				return Convert.ToInt32((11));
			case 89:
				return Convert.ToInt32((__getVar(1032) == 10));
			case 90:
				return Convert.ToInt32((11));
			case 91:
				return Convert.ToInt32((__getVar(1033) == 10));
			case 92:
				return Convert.ToInt32((11));
			case 93:
				return Convert.ToInt32((__getVar(1028) == 10));
			case 94:
				return Convert.ToInt32((11));
			case 95:
				return Convert.ToInt32((__getVar(1029) == 10));
			case 96:
				return Convert.ToInt32((11));
			case 97:
				return Convert.ToInt32((__getVar(1030) == 10));
			case 98:
				return Convert.ToInt32((11));
			default:
				return base.EvaluateExpression(expressionId);
		}
	}
}
