/*
 * Maps an integer expression id to an integer answer through one large switch in
 * EvaluateExpression. Each case either reads values through the inherited __getVar accessor and
 * compares them, or returns a fixed number without reading anything. Convert.ToInt32 turns each
 * comparison into 1 for true and 0 for false, so callers always receive an int. A few cases return
 * a read value plus one instead of a flag. Ids with no case here go on to
 * BaseSceneEvaluator.EvaluateExpression, and since the class declares no fields, a call's answer
 * depends only on the id and on what __getVar returns at that moment.
 */
using System;
using UnityEngine;
/// <summary>
/// Marked Serializable so Unity can serialize instances. It adds no fields of its own, so anything
/// serialized comes from BaseSceneEvaluator.
/// </summary>
[Serializable]
public class BudowaEvaluator : BaseSceneEvaluator
{
	/// <summary>
	/// Does no setup of its own, so a fresh instance starts with only what the base constructor
	/// provides.
	/// </summary>
	public BudowaEvaluator()
	{

	}
	/// <summary>
	/// The first case matching expressionId returns at once, and any id outside 0 to 310, negatives
	/// included, reaches the base call at the end. The case numbers are what the caller relies on,
	/// so renumbering or removing a case changes what that id yields. Many ids have identical
	/// bodies, so editing one leaves its duplicates unchanged.
	/// </summary>
	public override int EvaluateExpression(int expressionId)
	{
		switch(expressionId)
		{
		// Cases 0 and 1 read the same value and negate each other, so exactly one of them yields
		// 1. A value of 13 gives 1 here and 0 in case 1, and any other value gives the reverse.
		// Case 2 repeats this test under its own id.
		case 0:
			{
				return Convert.ToInt32(__getVar(2807) == 13);
				break;
			}
		case 1:
			{
				return Convert.ToInt32(!(__getVar(2807) == 13));
				break;
			}
		case 2:
			{
				return Convert.ToInt32(__getVar(2807) == 13);
				break;
			}
		case 3:
			{
				// Compares the value read for 30020 with the literal 2807, the same number that
				// cases 0 to 2 pass to __getVar. Nothing in the code links the two, so changing
				// one leaves the other as it is. Case 6 is the exact negation of this test.
				return Convert.ToInt32(__getVar(30020) == 2807);
				break;
			}
		case 4:
			{
				// Constant cases such as 4 and 5 read no state and yield 13 and 7 on every call.
				return Convert.ToInt32(13);
				break;
			}
		case 5:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 6:
			{
				return Convert.ToInt32(!(__getVar(30020) == 2807));
				break;
			}
		case 7:
			{
				return Convert.ToInt32(!(__getVar(2807) == 13));
				break;
			}
		case 8:
			{
				// Cases 8 and 9 form a negated pair on 2817 == 13. Cases 11, 125 and 303 repeat
				// the positive side, and cases 16 and 123 repeat the negative side.
				return Convert.ToInt32(!(__getVar(2817) == 13));
				break;
			}
		case 9:
			{
				return Convert.ToInt32(__getVar(2817) == 13);
				break;
			}
		case 10:
			{
				return Convert.ToInt32(__getVar(2808) == 1);
				break;
			}
		case 11:
			{
				return Convert.ToInt32(__getVar(2817) == 13);
				break;
			}
		case 12:
			{
				return Convert.ToInt32(!(__getVar(2808) == 1));
				break;
			}
		case 13:
			{
				return Convert.ToInt32(__getVar(30020) == 2817);
				break;
			}
		case 14:
			{
				return Convert.ToInt32(13);
				break;
			}
		case 15:
			{
				return Convert.ToInt32(!(__getVar(30020) == 2817));
				break;
			}
		case 16:
			{
				return Convert.ToInt32(!(__getVar(2817) == 13));
				break;
			}
		case 17:
			{
				// Yields 1 for every value of 30021 except 8, which makes it the opposite of cases
				// 25, 41 and 49. A value of 8 gives 0 here and 1 there.
				return Convert.ToInt32(!(__getVar(30021) == 8));
				break;
			}
		case 18:
			{
				// Cases 18 to 35 and 43 to 64 alternate between two kinds of single test. One kind
				// compares 30021 with 0, 1, 7 or 8, and the other compares 2802 or 2803 with 4 or
				// 1. No case here combines the two, so each id answers only one question.
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 19:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 20:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 21:
			{
				return Convert.ToInt32(__getVar(30021) == 1);
				break;
			}
		case 22:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 23:
			{
				return Convert.ToInt32(__getVar(30021) == 7);
				break;
			}
		case 24:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 25:
			{
				return Convert.ToInt32(__getVar(30021) == 8);
				break;
			}
		case 26:
			{
				return Convert.ToInt32(!(__getVar(2801) == 9));
				break;
			}
		case 27:
			{
				return Convert.ToInt32(9);
				break;
			}
		case 28:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 29:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 30:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 31:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 32:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 33:
			{
				return Convert.ToInt32(__getVar(2802) == 1);
				break;
			}
		case 34:
			{
				return Convert.ToInt32(__getVar(2803) == 1);
				break;
			}
		case 35:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 36:
			{
				// Returns the read value plus one rather than a flag, so 4 yields 5, and nothing
				// is stored by this method. Case 37 tests the same id with >= 5, so a value that
				// has gone past 5 still yields 1 there (7 gives 1). Cases 47 and 48 repeat this
				// pair.
				return Convert.ToInt32(__getVar(30031) + 1);
				break;
			}
		case 37:
			{
				return Convert.ToInt32(__getVar(30031) >= 5);
				break;
			}
		case 38:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 39:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 40:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 41:
			{
				return Convert.ToInt32(__getVar(30021) == 8);
				break;
			}
		case 42:
			{
				return Convert.ToInt32(3);
				break;
			}
		case 43:
			{
				return Convert.ToInt32(__getVar(30021) == 1);
				break;
			}
		case 44:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 45:
			{
				return Convert.ToInt32(__getVar(30021) == 7);
				break;
			}
		case 46:
			{
				return Convert.ToInt32(2);
				break;
			}
		case 47:
			{
				return Convert.ToInt32(__getVar(30031) + 1);
				break;
			}
		case 48:
			{
				return Convert.ToInt32(__getVar(30031) >= 5);
				break;
			}
		case 49:
			{
				return Convert.ToInt32(__getVar(30021) == 8);
				break;
			}
		case 50:
			{
				return Convert.ToInt32(__getVar(30021) == 1);
				break;
			}
		case 51:
			{
				return Convert.ToInt32(__getVar(2802) == 1);
				break;
			}
		case 52:
			{
				return Convert.ToInt32(__getVar(30021) == 7);
				break;
			}
		case 53:
			{
				return Convert.ToInt32(__getVar(2803) == 1);
				break;
			}
		case 54:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 55:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 56:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 57:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 58:
			{
				return Convert.ToInt32(__getVar(30021) == 1);
				break;
			}
		case 59:
			{
				return Convert.ToInt32(__getVar(2802) == 4);
				break;
			}
		case 60:
			{
				return Convert.ToInt32(__getVar(30021) == 7);
				break;
			}
		case 61:
			{
				return Convert.ToInt32(__getVar(2803) == 4);
				break;
			}
		case 62:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 63:
			{
				return Convert.ToInt32(__getVar(2803) == 1);
				break;
			}
		case 64:
			{
				return Convert.ToInt32(__getVar(2802) == 1);
				break;
			}
		case 65:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 66:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 67:
			{
				return Convert.ToInt32(__getVar(2857) == 8);
				break;
			}
		case 68:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 69:
			{
				// Cases 69, 71 and 73 all test 30015 == 0, and case 75 tests 30015 == 1. A value
				// of 0 makes the first three yield 1 and case 75 yield 0.
				return Convert.ToInt32(__getVar(30015) == 0);
				break;
			}
		case 70:
			{
				// Four separate reads are joined with ||, and evaluation stops at the first match.
				// Only 12, 255, 0 and 3 give 1. A value of 15, which case 72 checks for, or 14,
				// which case 74 checks for, gives 0 here.
				return Convert.ToInt32(__getVar(30001) == 12 || __getVar(30001) == 255 || __getVar(30001) == 0 || __getVar(30001) == 3);
				break;
			}
		case 71:
			{
				return Convert.ToInt32(__getVar(30015) == 0);
				break;
			}
		case 72:
			{
				return Convert.ToInt32(__getVar(30001) == 15);
				break;
			}
		case 73:
			{
				return Convert.ToInt32(__getVar(30015) == 0);
				break;
			}
		case 74:
			{
				return Convert.ToInt32(__getVar(30001) == 14);
				break;
			}
		case 75:
			{
				return Convert.ToInt32(__getVar(30015) == 1);
				break;
			}
		case 76:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 77:
			{
				return Convert.ToInt32(__getVar(30060) == 1);
				break;
			}
		case 78:
			{
				return Convert.ToInt32(!(__getVar(30021) == 0));
				break;
			}
		case 79:
			{
				// Cases 79 and 81 test 30349 against 1 and 2. The constants 17 and 16 follow in
				// cases 80 and 82. The pairing exists only in the id order, because no code here
				// ties a test to the constant after it.
				return Convert.ToInt32(__getVar(30349) == 1);
				break;
			}
		case 80:
			{
				return Convert.ToInt32(17);
				break;
			}
		case 81:
			{
				return Convert.ToInt32(__getVar(30349) == 2);
				break;
			}
		case 82:
			{
				return Convert.ToInt32(16);
				break;
			}
		case 83:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 84:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 85:
			{
				// Cases 85 to 88 test four consecutive ids, 30027 to 30030, against 1. Each test
				// stands alone.
				return Convert.ToInt32(__getVar(30027) == 1);
				break;
			}
		case 86:
			{
				return Convert.ToInt32(__getVar(30028) == 1);
				break;
			}
		case 87:
			{
				return Convert.ToInt32(__getVar(30029) == 1);
				break;
			}
		case 88:
			{
				return Convert.ToInt32(__getVar(30030) == 1);
				break;
			}
		case 89:
			{
				// Yields 1 when 30020 holds 2802 or 2803; the second read runs only if the first
				// comparison fails. For example, 2803 gives 1 and 2804 gives 0.
				return Convert.ToInt32(__getVar(30020) == 2802 || __getVar(30020) == 2803);
				break;
			}
		case 90:
			{
				return Convert.ToInt32(__getVar(2807) == 1);
				break;
			}
		case 91:
			{
				return Convert.ToInt32(__getVar(2840) == 8);
				break;
			}
		case 92:
			{
				// Cases 92 and 93 follow the same pattern as cases 36 and 37 but for 30352 with a
				// threshold of 10. A value of 9 makes case 92 yield 10 and case 93 yield 0, while
				// 10 or more makes case 93 yield 1.
				return Convert.ToInt32(__getVar(30352) + 1);
				break;
			}
		case 93:
			{
				return Convert.ToInt32(__getVar(30352) >= 10);
				break;
			}
		case 94:
			{
				// Cases 94 to 98 test 30345 against 1 to 5, one value per id. For any value at
				// most one of them yields 1, and a value outside that range, such as 0, makes all
				// five yield 0.
				return Convert.ToInt32(__getVar(30345) == 1);
				break;
			}
		case 95:
			{
				return Convert.ToInt32(__getVar(30345) == 2);
				break;
			}
		case 96:
			{
				return Convert.ToInt32(__getVar(30345) == 3);
				break;
			}
		case 97:
			{
				return Convert.ToInt32(__getVar(30345) == 4);
				break;
			}
		case 98:
			{
				return Convert.ToInt32(__getVar(30345) == 5);
				break;
			}
		case 99:
			{
				return Convert.ToInt32(__getVar(2807) == 1);
				break;
			}
		case 100:
			{
				return Convert.ToInt32(__getVar(2840) == 7);
				break;
			}
		case 101:
			{
				// Cases from here to 130 mix single tests with constants, such as 4 (101, 105,
				// 109), 0 (102, 106, 108) and 10 (121). The constants never depend on state.
				return Convert.ToInt32(4);
				break;
			}
		case 102:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 103:
			{
				return Convert.ToInt32(__getVar(2806) == 1);
				break;
			}
		case 104:
			{
				return Convert.ToInt32(__getVar(2861) == 8);
				break;
			}
		case 105:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 106:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 107:
			{
				return Convert.ToInt32(__getVar(2802) == 1);
				break;
			}
		case 108:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 109:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 110:
			{
				return Convert.ToInt32(__getVar(2852) == 7);
				break;
			}
		case 111:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 112:
			{
				return Convert.ToInt32(__getVar(2811) == 99);
				break;
			}
		case 113:
			{
				// Returns 66, the literal that cases 194 to 248 compare 2811 and 2812 against.
				// Cases 112 and 115 compare those same two ids with 99 instead, so for a given
				// value a 99 test and a 66 test never both yield 1.
				return Convert.ToInt32(66);
				break;
			}
		case 114:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 115:
			{
				return Convert.ToInt32(__getVar(2812) == 99);
				break;
			}
		case 116:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 117:
			{
				return Convert.ToInt32(66);
				break;
			}
		case 118:
			{
				return Convert.ToInt32(__getVar(2843) == 1);
				break;
			}
		case 119:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 120:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 121:
			{
				return Convert.ToInt32(10);
				break;
			}
		case 122:
			{
				return Convert.ToInt32(__getVar(2808) == 1);
				break;
			}
		case 123:
			{
				return Convert.ToInt32(!(__getVar(2817) == 13));
				break;
			}
		case 124:
			{
				return Convert.ToInt32(__getVar(2808) == 1);
				break;
			}
		case 125:
			{
				return Convert.ToInt32(__getVar(2817) == 13);
				break;
			}
		case 126:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 127:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 128:
			{
				return Convert.ToInt32(__getVar(2803) == 1);
				break;
			}
		case 129:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 130:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 131:
			{
				return Convert.ToInt32(__getVar(2816) == 20);
				break;
			}
		case 132:
			{
				return Convert.ToInt32(21);
				break;
			}
		case 133:
			{
				return Convert.ToInt32(20);
				break;
			}
		case 134:
			{
				return Convert.ToInt32(__getVar(2852) == 1);
				break;
			}
		case 135:
			{
				return Convert.ToInt32(__getVar(2852) == 7);
				break;
			}
		case 136:
			{
				// Checks only bit 64 of 30025 with a bitwise AND and ignores every other bit. For
				// example, 65 and 64 give 1, while 63 and 0 give 0. Case 138 repeats this test.
				return Convert.ToInt32((__getVar(30025) & 64) != 0);
				break;
			}
		case 137:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 138:
			{
				return Convert.ToInt32((__getVar(30025) & 64) != 0);
				break;
			}
		case 139:
			{
				return Convert.ToInt32(!(__getVar(30021) == 0));
				break;
			}
		case 140:
			{
				return Convert.ToInt32(__getVar(2840) == 8);
				break;
			}
		case 141:
			{
				return Convert.ToInt32(__getVar(2857) == 8);
				break;
			}
		case 142:
			{
				return Convert.ToInt32(__getVar(2840) == 8);
				break;
			}
		case 143:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 144:
			{
				return Convert.ToInt32(__getVar(2840) == 7);
				break;
			}
		case 145:
			{
				return Convert.ToInt32(__getVar(30021) == 0);
				break;
			}
		case 146:
			{
				return Convert.ToInt32(!(__getVar(30021) == 0));
				break;
			}
		case 147:
			{
				return Convert.ToInt32(__getVar(2857) == 8);
				break;
			}
		case 148:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 149:
			{
				return Convert.ToInt32(__getVar(30020) == 2808);
				break;
			}
		case 150:
			{
				return Convert.ToInt32(__getVar(2857) == 8);
				break;
			}
		case 151:
			{
				return Convert.ToInt32(__getVar(30020) == 2808);
				break;
			}
		case 152:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}
		case 153:
			{
				return Convert.ToInt32(12);
				break;
			}
		case 154:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 155:
			{
				// Tests 2836 against 11, while case 183 tests the same id against 10. For a given
				// value at most one of the two yields 1.
				return Convert.ToInt32(__getVar(2836) == 11);
				break;
			}
		case 156:
			{
				return Convert.ToInt32(10);
				break;
			}
		case 157:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 158:
			{
				return Convert.ToInt32(__getVar(30020) == 2806);
				break;
			}
		case 159:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 160:
			{
				return Convert.ToInt32(12);
				break;
			}
		case 161:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 162:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 163:
			{
				return Convert.ToInt32(__getVar(2815) == 21);
				break;
			}
		case 164:
			{
				return Convert.ToInt32(20);
				break;
			}
		case 165:
			{
				return Convert.ToInt32(__getVar(2857) == 8);
				break;
			}
		case 166:
			{
				return Convert.ToInt32(21);
				break;
			}
		case 167:
			{
				// Cases 167 to 190 run in pairs. Each pair tests one id from 2828 to 2839 against
				// 10 and then returns a constant. Most of these constants are 11, but cases 180
				// and 188 return 4.
				return Convert.ToInt32(__getVar(2828) == 10);
				break;
			}
		case 168:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 169:
			{
				return Convert.ToInt32(__getVar(2829) == 10);
				break;
			}
		case 170:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 171:
			{
				return Convert.ToInt32(__getVar(2830) == 10);
				break;
			}
		case 172:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 173:
			{
				return Convert.ToInt32(__getVar(2831) == 10);
				break;
			}
		case 174:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 175:
			{
				return Convert.ToInt32(__getVar(2832) == 10);
				break;
			}
		case 176:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 177:
			{
				return Convert.ToInt32(__getVar(2833) == 10);
				break;
			}
		case 178:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 179:
			{
				return Convert.ToInt32(__getVar(2834) == 10);
				break;
			}
		case 180:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 181:
			{
				return Convert.ToInt32(__getVar(2835) == 10);
				break;
			}
		case 182:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 183:
			{
				return Convert.ToInt32(__getVar(2836) == 10);
				break;
			}
		case 184:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 185:
			{
				return Convert.ToInt32(__getVar(2837) == 10);
				break;
			}
		case 186:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 187:
			{
				return Convert.ToInt32(__getVar(2838) == 10);
				break;
			}
		case 188:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 189:
			{
				return Convert.ToInt32(__getVar(2839) == 10);
				break;
			}
		case 190:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 191:
			{
				// Cases 191 to 250 are ten blocks of six with the same shape. Each block tests one
				// id against 8, then 30020 against 2811, 2801 against 9, 2811 against 66 and 2812
				// against 66, and ends with the constant 6. Only the first id changes from block
				// to block, rising from 2818 here through 2819 in case 197 to 2827 in case 245.
				return Convert.ToInt32(__getVar(2818) == 8);
				break;
			}
		case 192:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 193:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 194:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 195:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 196:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 197:
			{
				return Convert.ToInt32(__getVar(2819) == 8);
				break;
			}
		case 198:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 199:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 200:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 201:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 202:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 203:
			{
				return Convert.ToInt32(__getVar(2820) == 8);
				break;
			}
		case 204:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 205:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 206:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 207:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 208:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 209:
			{
				return Convert.ToInt32(__getVar(2821) == 8);
				break;
			}
		case 210:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 211:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 212:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 213:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 214:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 215:
			{
				return Convert.ToInt32(__getVar(2822) == 8);
				break;
			}
		case 216:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 217:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 218:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 219:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 220:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 221:
			{
				return Convert.ToInt32(__getVar(2823) == 8);
				break;
			}
		case 222:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 223:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 224:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 225:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 226:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 227:
			{
				return Convert.ToInt32(__getVar(2824) == 8);
				break;
			}
		case 228:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 229:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 230:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 231:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 232:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 233:
			{
				return Convert.ToInt32(__getVar(2825) == 8);
				break;
			}
		case 234:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 235:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 236:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 237:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 238:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 239:
			{
				return Convert.ToInt32(__getVar(2826) == 8);
				break;
			}
		case 240:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 241:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 242:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 243:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 244:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 245:
			{
				return Convert.ToInt32(__getVar(2827) == 8);
				break;
			}
		case 246:
			{
				return Convert.ToInt32(__getVar(30020) == 2811);
				break;
			}
		case 247:
			{
				return Convert.ToInt32(__getVar(2801) == 9);
				break;
			}
		case 248:
			{
				return Convert.ToInt32(__getVar(2811) == 66);
				break;
			}
		case 249:
			{
				return Convert.ToInt32(__getVar(2812) == 66);
				break;
			}
		case 250:
			{
				return Convert.ToInt32(6);
				break;
			}
		case 251:
			{
				// In cases 251 to 270, the runs 259 to 262 and 267 to 270 are identical: 30348 ==
				// 16, then 30347 == 2, then the constants 0 and 4. Case 253 tests 30351 == 1 and
				// case 266 tests 30351 == 0, so for a given value at most one of those two yields
				// 1.
				return Convert.ToInt32(__getVar(30346) == 17);
				break;
			}
		case 252:
			{
				return Convert.ToInt32(16);
				break;
			}
		case 253:
			{
				return Convert.ToInt32(__getVar(30351) == 1);
				break;
			}
		case 254:
			{
				return Convert.ToInt32(__getVar(30347) == 0);
				break;
			}
		case 255:
			{
				return Convert.ToInt32(17);
				break;
			}
		case 256:
			{
				return Convert.ToInt32(__getVar(30425) == 16);
				break;
			}
		case 257:
			{
				return Convert.ToInt32(17);
				break;
			}
		case 258:
			{
				return Convert.ToInt32(__getVar(2817) == 1);
				break;
			}
		case 259:
			{
				return Convert.ToInt32(__getVar(30348) == 16);
				break;
			}
		case 260:
			{
				return Convert.ToInt32(__getVar(30347) == 2);
				break;
			}
		case 261:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 262:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 263:
			{
				return Convert.ToInt32(16);
				break;
			}
		case 264:
			{
				return Convert.ToInt32(__getVar(30347) == 0);
				break;
			}
		case 265:
			{
				return Convert.ToInt32(17);
				break;
			}
		case 266:
			{
				return Convert.ToInt32(__getVar(30351) == 0);
				break;
			}
		case 267:
			{
				return Convert.ToInt32(__getVar(30348) == 16);
				break;
			}
		case 268:
			{
				return Convert.ToInt32(__getVar(30347) == 2);
				break;
			}
		case 269:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 270:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 271:
			{
				// Cases 271 and 272 are the same test, followed by the constants 10 and 7. Cases
				// 275 to 278 repeat that shape for 2862.
				return Convert.ToInt32(__getVar(2861) == 8);
				break;
			}
		case 272:
			{
				return Convert.ToInt32(__getVar(2861) == 8);
				break;
			}
		case 273:
			{
				return Convert.ToInt32(10);
				break;
			}
		case 274:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 275:
			{
				return Convert.ToInt32(__getVar(2862) == 8);
				break;
			}
		case 276:
			{
				return Convert.ToInt32(__getVar(2862) == 8);
				break;
			}
		case 277:
			{
				return Convert.ToInt32(10);
				break;
			}
		case 278:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 279:
			{
				return Convert.ToInt32(__getVar(2840) == 8);
				break;
			}
		case 280:
			{
				return Convert.ToInt32(__getVar(2807) == 1);
				break;
			}
		case 281:
			{
				return Convert.ToInt32(__getVar(2840) == 8);
				break;
			}
		case 282:
			{
				return Convert.ToInt32(__getVar(2807) == 1);
				break;
			}
		case 283:
			{
				return Convert.ToInt32(__getVar(2840) == 7);
				break;
			}
		case 284:
			{
				// Negation of cases 280 and 282. A value of 1 gives 0 here and 1 there.
				return Convert.ToInt32(!(__getVar(2807) == 1));
				break;
			}
		case 285:
			{
				return Convert.ToInt32(__getVar(2806) == 1);
				break;
			}
		case 286:
			{
				// Cases 285 to 310 each test one id against one literal. Often the same id is
				// tested in consecutive cases with different literals: 2808 against 1, 4 and 12 in
				// cases 290 to 292, 2817 against 1, 4 and 13 in cases 301 to 303, and 2853 against
				// 0 to 3 in cases 306 to 309. At most one case in such a run yields 1 for a given
				// value.
				return Convert.ToInt32(__getVar(2806) == 12);
				break;
			}
		case 287:
			{
				return Convert.ToInt32(__getVar(2811) == 99);
				break;
			}
		case 288:
			{
				return Convert.ToInt32(__getVar(2852) == 1);
				break;
			}
		case 289:
			{
				return Convert.ToInt32(__getVar(2812) == 99);
				break;
			}
		case 290:
			{
				return Convert.ToInt32(__getVar(2808) == 1);
				break;
			}
		case 291:
			{
				return Convert.ToInt32(__getVar(2808) == 4);
				break;
			}
		case 292:
			{
				return Convert.ToInt32(__getVar(2808) == 12);
				break;
			}
		case 293:
			{
				return Convert.ToInt32(__getVar(2802) == 1);
				break;
			}
		case 294:
			{
				return Convert.ToInt32(__getVar(2803) == 1);
				break;
			}
		case 295:
			{
				return Convert.ToInt32(__getVar(2843) == 1);
				break;
			}
		case 296:
			{
				return Convert.ToInt32(__getVar(2858) == 1);
				break;
			}
		case 297:
			{
				return Convert.ToInt32(__getVar(2852) == 1);
				break;
			}
		case 298:
			{
				return Convert.ToInt32(__getVar(2858) == 1);
				break;
			}
		case 299:
			{
				return Convert.ToInt32(__getVar(2852) == 7);
				break;
			}
		case 300:
			{
				return Convert.ToInt32(__getVar(2858) == 4);
				break;
			}
		case 301:
			{
				return Convert.ToInt32(__getVar(2817) == 1);
				break;
			}
		case 302:
			{
				return Convert.ToInt32(__getVar(2817) == 4);
				break;
			}
		case 303:
			{
				return Convert.ToInt32(__getVar(2817) == 13);
				break;
			}
		case 304:
			{
				return Convert.ToInt32(__getVar(2815) == 20);
				break;
			}
		case 305:
			{
				return Convert.ToInt32(__getVar(2816) == 20);
				break;
			}
		case 306:
			{
				return Convert.ToInt32(__getVar(2853) == 0);
				break;
			}
		case 307:
			{
				return Convert.ToInt32(__getVar(2853) == 1);
				break;
			}
		case 308:
			{
				return Convert.ToInt32(__getVar(2853) == 2);
				break;
			}
		case 309:
			{
				return Convert.ToInt32(__getVar(2853) == 3);
				break;
			}
		case 310:
			{
				return Convert.ToInt32(__getVar(2857) == 7);
				break;
			}

		}
		// Reached only by ids with no case above. Whatever the base class returns for them is
		// passed back unchanged.
		return base.EvaluateExpression(expressionId);

	}
}
