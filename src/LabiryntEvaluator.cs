/*
 * Maps each numbered expression of the maze scene script to an integer. Comparisons and bit tests
 * on game-state variables, read through __getVar, become 1 or 0 via Convert.ToInt32, and bare
 * constants come back as plain numbers. The script passes an id, the switch picks the matching
 * case, and any id outside 0 to 63 goes to the base evaluator.
 */
using System;

public class LabiryntEvaluator : BaseSceneEvaluator {

	public LabiryntEvaluator() : base() {
	}

	/// <summary>
	/// Nothing is cached: each call reads the variables again, so the same id can answer
	/// differently once the script changes state. Ids are positional, so moving a case changes what
	/// the script receives.
	/// </summary>
	public override int EvaluateExpression(int expressionId) {
		switch(expressionId) {
			case 0:
				return Convert.ToInt32((__getVar(30015) != 1));
			case 1:
				return Convert.ToInt32((__getVar(30001) == 6));
			case 2:
				return Convert.ToInt32((__getVar(30001) == 3));
			case 3:
				return Convert.ToInt32((__getVar(30001) == 4));
			case 4:
				return Convert.ToInt32((1));
			case 5:
				return Convert.ToInt32((__getVar(30001) == 5));
			case 6:
				// 1 for any of three values of variable 30001, so 0, 1 and 255 give 1 while 6
				// gives 0. The || stops reading at the first match.
				return Convert.ToInt32((__getVar(30001) == 1 || __getVar(30001) == 0 || __getVar(30001) == 255));
			case 7:
				return Convert.ToInt32((__getVar(30015) == 1));
			case 8:
				return Convert.ToInt32((0));
			case 9:
				return Convert.ToInt32((1));
			case 10:
				return Convert.ToInt32((0));
			case 11:
				return Convert.ToInt32((__getVar(641) == 10));
			case 12:
				return Convert.ToInt32((__getVar(30160) == 0));
			case 13:
				// Constant cases such as this 11, or the 7s and 8s further down, return the
				// literal number rather than a 1 or 0 flag.
				return Convert.ToInt32((11));
			case 14:
				return Convert.ToInt32((__getVar(624) == 10));
			case 15:
				return Convert.ToInt32((11));
			case 16:
				return Convert.ToInt32((__getVar(625) == 10));
			case 17:
				return Convert.ToInt32((11));
			case 18:
				// Both tests must hold: 626 at 10 with 641 at 11 gives 1, but 641 at 10 gives 0.
				// && skips the second read when the first test fails.
				return Convert.ToInt32((__getVar(626) == 10 && __getVar(641) == 11));
			case 19:
				return Convert.ToInt32((11));
			case 20:
				return Convert.ToInt32((__getVar(627) == 10));
			case 21:
				return Convert.ToInt32((__getVar(640) == 7));
			case 22:
				return Convert.ToInt32((11));
			case 23:
				return Convert.ToInt32((__getVar(628) == 10));
			case 24:
				return Convert.ToInt32((__getVar(633) == 7));
			case 25:
				return Convert.ToInt32((11));
			case 26:
				return Convert.ToInt32((__getVar(629) == 10));
			case 27:
				return Convert.ToInt32((__getVar(639) == 7));
			case 28:
				return Convert.ToInt32((11));
			case 29:
				return Convert.ToInt32((__getVar(630) == 10 && __getVar(635) == 7));
			case 30:
				return Convert.ToInt32((11));
			case 31:
				return Convert.ToInt32((__getVar(631) == 10));
			case 32:
				return Convert.ToInt32((__getVar(636) == 7));
			case 33:
				return Convert.ToInt32((11));
			case 34:
				return Convert.ToInt32((__getVar(632) == 10));
			case 35:
				return Convert.ToInt32((__getVar(634) == 7));
			case 36:
				return Convert.ToInt32((11));
			case 37:
				return Convert.ToInt32((__getVar(633) == 8));
			case 38:
				return Convert.ToInt32((7));
			case 39:
				return Convert.ToInt32((8));
			case 40:
				return Convert.ToInt32((__getVar(633) == 7));
			case 41:
				return Convert.ToInt32((__getVar(634) == 8));
			case 42:
				return Convert.ToInt32((7));
			case 43:
				return Convert.ToInt32((8));
			case 44:
				return Convert.ToInt32((__getVar(634) == 7));
			case 45:
				return Convert.ToInt32((7));
			case 46:
				return Convert.ToInt32((__getVar(635) == 7));
			case 47:
				return Convert.ToInt32((7));
			case 48:
				return Convert.ToInt32((__getVar(636) == 7));
			case 49:
				return Convert.ToInt32((7));
			case 50:
				return Convert.ToInt32((5));
			case 51:
				return Convert.ToInt32((__getVar(637) == 7));
			case 52:
				return Convert.ToInt32((7));
			case 53:
				return Convert.ToInt32((__getVar(638) == 7));
			case 54:
				return Convert.ToInt32((7));
			case 55:
				return Convert.ToInt32((__getVar(639) == 7));
			case 56:
				return Convert.ToInt32((7));
			case 57:
				return Convert.ToInt32((__getVar(640) == 7));
			case 58:
				// Tests only the bit worth 64 in variable 30025: 192 & 64 is 64, so the result is
				// 1, while 128 & 64 is 0, so the result is 0.
				return Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
			case 59:
				return Convert.ToInt32((0));
			case 60:
				return Convert.ToInt32((4));
			case 61:
				return Convert.ToInt32((__getVar(642) == 4));
			case 62:
				return Convert.ToInt32((__getVar(642) == 5));
			case 63:
				return Convert.ToInt32((__getVar(642) == 1));
			default:
				return base.EvaluateExpression(expressionId);
		}
	}
}
