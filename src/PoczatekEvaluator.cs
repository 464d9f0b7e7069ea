/*
 * Evaluates the opening scene's numbered expressions. Every case reads game-state variables with
 * __getVar and returns 1 or 0 for a comparison, or returns a constant as a number. Variable 30136
 * is tested against 1 or 0 in many cases, and these tests sit next to checks on variables 202 to
 * 223. Ids past 90 go to the base evaluator, and nothing is stored between calls.
 */
using System;

public class PoczatekEvaluator : BaseSceneEvaluator {

	public PoczatekEvaluator() : base() {
	}

	public override int EvaluateExpression(int expressionId) {
		switch(expressionId) {
			case 0:
				// Cases 0 and 1 test the same variable against 1 and against 4, so at most one of
				// them is 1. Any other value makes both 0.
				return Convert.ToInt32((__getVar(202) == 1));
			case 1:
				return Convert.ToInt32((__getVar(202) == 4));
			case 2:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 3:
				return Convert.ToInt32((10));
			case 4:
				return Convert.ToInt32((4));
			case 5:
				return Convert.ToInt32((__getVar(207) == 11));
			case 6:
				return Convert.ToInt32((__getVar(207) == 10));
			case 7:
				return Convert.ToInt32((__getVar(207) == 4));
			case 8:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 9:
				return Convert.ToInt32((4));
			case 10:
				// Cases 10 to 29 repeat a four-step block for variables 208, 209, 212, 216 and
				// 217. Each block tests 30141 against 0, tests the variable against 10, tests
				// 30136 against 1, and then returns the constant 11. Case 30 starts the block once
				// more.
				return Convert.ToInt32((__getVar(30141) == 0));
			case 11:
				return Convert.ToInt32((__getVar(208) == 10));
			case 12:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 13:
				return Convert.ToInt32((11));
			case 14:
				return Convert.ToInt32((__getVar(30141) == 0));
			case 15:
				return Convert.ToInt32((__getVar(209) == 10));
			case 16:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 17:
				return Convert.ToInt32((11));
			case 18:
				return Convert.ToInt32((__getVar(30141) == 0));
			case 19:
				return Convert.ToInt32((__getVar(212) == 10));
			case 20:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 21:
				return Convert.ToInt32((11));
			case 22:
				return Convert.ToInt32((__getVar(30141) == 0));
			case 23:
				return Convert.ToInt32((__getVar(216) == 10));
			case 24:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 25:
				return Convert.ToInt32((11));
			case 26:
				return Convert.ToInt32((__getVar(30141) == 0));
			case 27:
				return Convert.ToInt32((__getVar(217) == 10));
			case 28:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 29:
				return Convert.ToInt32((11));
			case 30:
				return Convert.ToInt32((__getVar(30141) == 0));
			case 31:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 32:
				// Only a stored -1 gives 1. Zero and every other value give 0.
				return Convert.ToInt32((__getVar(30137) == -1));
			case 33:
				return Convert.ToInt32((0));
			case 34:
				return Convert.ToInt32((__getVar(30136) == 0));
			case 35:
				// Cases 35 to 50 return only constants. First come 1, 2, 3, 4. Then four runs of
				// three follow, each leaving out one of 1 to 4: 2,3,4, then 1,3,4, then 1,2,4,
				// then 1,2,3.
				return Convert.ToInt32((1));
			case 36:
				return Convert.ToInt32((2));
			case 37:
				return Convert.ToInt32((3));
			case 38:
				return Convert.ToInt32((4));
			case 39:
				return Convert.ToInt32((2));
			case 40:
				return Convert.ToInt32((3));
			case 41:
				return Convert.ToInt32((4));
			case 42:
				return Convert.ToInt32((1));
			case 43:
				return Convert.ToInt32((3));
			case 44:
				return Convert.ToInt32((4));
			case 45:
				return Convert.ToInt32((1));
			case 46:
				return Convert.ToInt32((2));
			case 47:
				return Convert.ToInt32((4));
			case 48:
				return Convert.ToInt32((1));
			case 49:
				return Convert.ToInt32((2));
			case 50:
				return Convert.ToInt32((3));
			case 51:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 52:
				return Convert.ToInt32((__getVar(220) == 11));
			case 53:
				return Convert.ToInt32((10));
			case 54:
				return Convert.ToInt32((11));
			case 55:
				// Cases 55 and 56 test 30136 against 0 and 1. Any other value makes both 0.
				return Convert.ToInt32((__getVar(30136) == 0));
			case 56:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 57:
				return Convert.ToInt32((__getVar(220) == 10));
			case 58:
				return Convert.ToInt32((11));
			case 59:
				return Convert.ToInt32((1));
			case 60:
				return Convert.ToInt32((__getVar(30032) == 0));
			case 61:
				return Convert.ToInt32((__getVar(30140) == 0));
			case 62:
				return Convert.ToInt32((1));
			case 63:
				return Convert.ToInt32((__getVar(30140) == 1));
			case 64:
				// Cases 64 to 67 split variable 222 into the values 0 to 3. A value outside that
				// range makes all four 0. Case 68 repeats the test for 0.
				return Convert.ToInt32((__getVar(222) == 0));
			case 65:
				return Convert.ToInt32((__getVar(222) == 1));
			case 66:
				return Convert.ToInt32((__getVar(222) == 2));
			case 67:
				return Convert.ToInt32((__getVar(222) == 3));
			case 68:
				return Convert.ToInt32((__getVar(222) == 0));
			case 69:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 70:
				return Convert.ToInt32((1));
			case 71:
				return Convert.ToInt32((__getVar(30136) == 0));
			case 72:
				return Convert.ToInt32((__getVar(222) == 1));
			case 73:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 74:
				return Convert.ToInt32((2));
			case 75:
				return Convert.ToInt32((__getVar(222) == 2));
			case 76:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 77:
				return Convert.ToInt32((3));
			case 78:
				// Variable 223 is split the same way, into 0, 1 and 2 across cases 78 to 80. Case
				// 81 repeats the test for 0.
				return Convert.ToInt32((__getVar(223) == 0));
			case 79:
				return Convert.ToInt32((__getVar(223) == 1));
			case 80:
				return Convert.ToInt32((__getVar(223) == 2));
			case 81:
				return Convert.ToInt32((__getVar(223) == 0));
			case 82:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 83:
				return Convert.ToInt32((1));
			case 84:
				return Convert.ToInt32((__getVar(30136) == 0));
			case 85:
				return Convert.ToInt32((__getVar(223) == 1));
			case 86:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 87:
				return Convert.ToInt32((2));
			case 88:
				return Convert.ToInt32((__getVar(223) == 2));
			case 89:
				return Convert.ToInt32((__getVar(30136) == 1));
			case 90:
				// Gives the opposite of case 89 only while 30136 holds 0 or 1. Any other value
				// makes both 0.
				return Convert.ToInt32((__getVar(30136) == 0));
			default:
				return base.EvaluateExpression(expressionId);
		}
	}
}
