/*
 * Answers the garden scene's expressions from game state. Each case reads variables through
 * __getVar and returns 1 or 0 for a comparison or bit test, a literal constant, or a variable plus
 * one. Many cases repeat the same check, such as the bit worth 128 in variable 30025 or variable
 * 30284 against 2, because the script refers to each expression by its own id. Calls share no
 * state here, and ids past 106 go to the base evaluator.
 */
using System;

public class OgrodEvaluator : BaseSceneEvaluator {

	public OgrodEvaluator() : base() {
	}

	public override int EvaluateExpression(int expressionId) {
		switch(expressionId) {
			case 0:
				// 1 for variable 30001 at 8, 0 or 255, and 0 for anything else. || stops at the
				// first value that matches.
				return Convert.ToInt32((__getVar(30001) == 8 || __getVar(30001) == 0 || __getVar(30001) == 255));
			case 1:
				// Cases 1, 6 and 9 use != 1, while 4, 7 and 10 use == 1 on the same variable, so
				// each pair always gives opposite flags.
				return Convert.ToInt32((__getVar(30015) != 1));
			case 2:
				return Convert.ToInt32((__getVar(2002) == 8));
			case 3:
				return Convert.ToInt32((__getVar(2002) == 7));
			case 4:
				return Convert.ToInt32((__getVar(30015) == 1));
			case 5:
				return Convert.ToInt32((__getVar(30001) == 10));
			case 6:
				return Convert.ToInt32((__getVar(30015) != 1));
			case 7:
				return Convert.ToInt32((__getVar(30015) == 1));
			case 8:
				return Convert.ToInt32((__getVar(30001) == 11));
			case 9:
				return Convert.ToInt32((__getVar(30015) != 1));
			case 10:
				return Convert.ToInt32((__getVar(30015) == 1));
			case 11:
				// Masks variable 30025 with 512 and gives 1 when that bit is set. 1536 & 512 is
				// 512, giving 1, while 1024 & 512 is 0, giving 0. Other bits are ignored.
				return Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
			case 12:
				return Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
			case 13:
				return Convert.ToInt32((__getVar(30013) != 2));
			case 14:
				return Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
			case 15:
				return Convert.ToInt32((__getVar(30013) == 2));
			case 16:
				return Convert.ToInt32((1));
			case 17:
				return Convert.ToInt32((__getVar(30394) == 0));
			case 18:
				return Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
			case 19:
				return Convert.ToInt32((__getVar(30013) == 2));
			case 20:
				return Convert.ToInt32((1));
			case 21:
				return Convert.ToInt32((__getVar(30394) == 0));
			case 22:
				return Convert.ToInt32((__getVar(30284) == 2));
			case 23:
				return Convert.ToInt32((__getVar(30285) == 2));
			case 24:
				return Convert.ToInt32((1));
			case 25:
				return Convert.ToInt32((__getVar(30020) == 2005));
			case 26:
				// The bit worth 128 is tested the same way here and in many later cases. A value
				// of 192 sets it, since 192 & 128 is 128, while 64 does not.
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 27:
				return Convert.ToInt32((__getVar(30284) == 1));
			case 28:
				return Convert.ToInt32((1));
			case 29:
				return Convert.ToInt32((__getVar(30284) == 2));
			case 30:
				return Convert.ToInt32((2));
			case 31:
				return Convert.ToInt32((__getVar(30284) == 2));
			case 32:
				return Convert.ToInt32((1));
			case 33:
				return Convert.ToInt32((__getVar(2010) == 1));
			case 34:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 35:
				return Convert.ToInt32((__getVar(2010) == 13));
			case 36:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 37:
				return Convert.ToInt32((__getVar(30285) == 1));
			case 38:
				return Convert.ToInt32((__getVar(2004) == 7));
			case 39:
				return Convert.ToInt32((__getVar(30020) == 1839));
			case 40:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 41:
				return Convert.ToInt32((1));
			case 42:
				return Convert.ToInt32((7));
			case 43:
				return Convert.ToInt32((__getVar(2004) == 8));
			case 44:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 45:
				return Convert.ToInt32((__getVar(2002) == 7));
			case 46:
				return Convert.ToInt32((__getVar(30020) == 2001));
			case 47:
				return Convert.ToInt32((7));
			case 48:
				return Convert.ToInt32((13));
			case 49:
				return Convert.ToInt32((__getVar(2005) != 1));
			case 50:
				return Convert.ToInt32((__getVar(2005) == 1));
			case 51:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 52:
				return Convert.ToInt32((__getVar(2008) == 12));
			case 53:
				return Convert.ToInt32((12));
			case 54:
				return Convert.ToInt32((1));
			case 55:
				// A number rather than a flag: variable 30284 at 1 returns 2. Cases 86 and 104
				// compute the same sum.
				return Convert.ToInt32((__getVar(30284) + 1));
			case 56:
				return Convert.ToInt32((__getVar(2027) != 1));
			case 57:
				return Convert.ToInt32((4));
			case 58:
				// Cases 58 to 81 alternate between a variable from 2015 to 2026 compared with 10
				// and the constant 11. Case 73 returns 4 in place of 11.
				return Convert.ToInt32((__getVar(2015) == 10));
			case 59:
				return Convert.ToInt32((11));
			case 60:
				return Convert.ToInt32((__getVar(2016) == 10));
			case 61:
				return Convert.ToInt32((11));
			case 62:
				return Convert.ToInt32((__getVar(2017) == 10));
			case 63:
				return Convert.ToInt32((11));
			case 64:
				return Convert.ToInt32((__getVar(2018) == 10));
			case 65:
				return Convert.ToInt32((11));
			case 66:
				return Convert.ToInt32((__getVar(2019) == 10));
			case 67:
				return Convert.ToInt32((11));
			case 68:
				return Convert.ToInt32((__getVar(2020) == 10));
			case 69:
				return Convert.ToInt32((11));
			case 70:
				return Convert.ToInt32((__getVar(2021) == 10));
			case 71:
				return Convert.ToInt32((11));
			case 72:
				return Convert.ToInt32((__getVar(2022) == 10));
			case 73:
				return Convert.ToInt32((4));
			case 74:
				return Convert.ToInt32((__getVar(2023) == 10));
			case 75:
				return Convert.ToInt32((11));
			case 76:
				return Convert.ToInt32((__getVar(2024) == 10));
			case 77:
				return Convert.ToInt32((11));
			case 78:
				return Convert.ToInt32((__getVar(2025) == 10));
			case 79:
				return Convert.ToInt32((11));
			case 80:
				return Convert.ToInt32((__getVar(2026) == 10));
			case 81:
				return Convert.ToInt32((11));
			case 82:
				return Convert.ToInt32((__getVar(2008) == 12));
			case 83:
				return Convert.ToInt32((__getVar(2005) == 3));
			case 84:
				// Uses the non-short-circuit | and &, so all three variables are read every time.
				// Because & binds tighter than |, this is A | (B & C). With 30284 at 0 the result
				// is 1 whatever 2220 holds. At 1 the result is 1 only when 2220 is 4. At 2 it is
				// 0.
				return Convert.ToInt32((__getVar(30284) == 0 | __getVar(30284) == 1 & __getVar(2220) == 4));
			case 85:
				return Convert.ToInt32((1));
			case 86:
				return Convert.ToInt32((__getVar(30284) + 1));
			case 87:
				return Convert.ToInt32((3));
			case 88:
				return Convert.ToInt32((__getVar(30020) == 1601));
			case 89:
				return Convert.ToInt32((__getVar(2005) == 12));
			case 90:
				return Convert.ToInt32((__getVar(2008) == 12));
			case 91:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 92:
				return Convert.ToInt32((3));
			case 93:
				return Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
			case 94:
				return Convert.ToInt32((__getVar(2005) == 12));
			case 95:
				return Convert.ToInt32((1));
			case 96:
				return Convert.ToInt32((__getVar(2011) == 3));
			case 97:
				return Convert.ToInt32((3));
			case 98:
				return Convert.ToInt32((__getVar(2001) == 11));
			case 99:
				return Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
			case 100:
				return Convert.ToInt32((11));
			case 101:
				return Convert.ToInt32((0));
			case 102:
				// Returns the literal 16, the largest constant in this switch. Cases 105 and 106
				// both return 0.
				return Convert.ToInt32((16));
			case 103:
				return Convert.ToInt32((1));
			case 104:
				return Convert.ToInt32((__getVar(30284) + 1));
			case 105:
				return Convert.ToInt32((0));
			case 106:
				return Convert.ToInt32((0));
			default:
				return base.EvaluateExpression(expressionId);
		}
	}
}
