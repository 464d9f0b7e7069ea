/*
 * Maps numeric expression ids from a scene script to integer answers for one scene. It reads
 * stored variables through the inherited __getVar and compares them with fixed numbers. Most cases
 * return 1 or 0 for a comparison, and some return a fixed number for the caller to use as a value.
 * No fields are kept, so each call reads the variables afresh. Ids with no case here fall through
 * to BaseSceneEvaluator.
 */
using System;

/// <summary>
/// Only EvaluateExpression is overridden, so all other behaviour comes from BaseSceneEvaluator.
/// </summary>
public class WieliczkaEvaluator : BaseSceneEvaluator
{
	public WieliczkaEvaluator()
	{
	}

	
/// <summary>
/// Every case returns at once, so exactly one branch runs per id. Convert.ToInt32 turns a bool into
/// 1 or 0 and leaves an int literal unchanged, so each result is either 1/0 or the number written
/// in the case.
/// </summary>
public override int EvaluateExpression(int expressionId)
{
    switch(expressionId)
    {
		case 0:
			// Ids 0 and 2 ask the same thing, and id 4 asks the opposite when 30015 is 0 or 1. Any
			// other value of 30015 makes ids 0, 2 and 4 all return 0.
			return Convert.ToInt32(__getVar(30015) == 0);
		case 1:
			// True for 30001 equal to 3, 255 or 0. For example, 30001 = 13 gives 0 here and 1 in
			// id 3, so ids 1 and 3 cannot both be 1.
			return Convert.ToInt32(((__getVar(30001) == 3 || __getVar(30001) == 255) || __getVar(30001) == 0));
		case 2:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 3:
			return Convert.ToInt32(__getVar(30001) == 13);
		case 4:
			return Convert.ToInt32(__getVar(30015) == 1);
		case 5:
			return Convert.ToInt32(__getVar(30341) == 1);
		case 6:
			return Convert.ToInt32(__getVar(2640) == 7);
		case 7:
			return Convert.ToInt32(1);

			// depits
		case 8:
			// Ids 8 to 11 test the slots 2631 to 2634 one at a time against 11, and ids 83 to 86
			// repeat these same four tests.
			return Convert.ToInt32(__getVar(2631) == 11);
		case 9:
			return Convert.ToInt32(__getVar(2632) == 11);
		case 10:
			return Convert.ToInt32(__getVar(2633) == 11);
		case 11:
			return Convert.ToInt32(__getVar(2634) == 11);
		case 12:
			// Up to id 35 the ids come in runs of four: 30341 equal to 0, any slot equal to 11,
			// the 30058/2641 test, then one of 2614 to 2619 equal to 5. From id 36 to 53 the runs
			// drop to three, without the last test. Each id is answered on its own, so editing one
			// copy changes only the queries that use that id.
			return Convert.ToInt32(__getVar(30341) == 0);
		case 13:
			// True when at least one of 2631 to 2634 holds 11. For example, 2631 = 10 with 2633 =
			// 11 gives 1. The || stops at the first match, so later slots are not read.
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 14:
			// Returns 0 only when 30058 is non-zero and 2641 equals 3. For example, 30058 = 1 with
			// 2641 = 2 gives 1. When 30058 is 0, 2641 is not read.
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 15:
			return Convert.ToInt32(__getVar(2614) == 5);
		case 16:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 17:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 18:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 19:
			return Convert.ToInt32(__getVar(2615) == 5);
		case 20:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 21:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 22:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 23:
			return Convert.ToInt32(__getVar(2616) == 5);
		case 24:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 25:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 26:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 27:
			return Convert.ToInt32(__getVar(2617) == 5);
		case 28:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 29:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 30:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 31:
			return Convert.ToInt32(__getVar(2618) == 5);
		case 32:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 33:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 34:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 35:
			return Convert.ToInt32(__getVar(2619) == 5);
		case 36:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 37:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 38:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 39:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 40:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 41:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 42:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 43:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 44:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 45:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 46:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 47:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 48:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 49:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 50:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));
		case 51:
			return Convert.ToInt32(__getVar(30341) == 0);
		case 52:
			return Convert.ToInt32(((((__getVar(2631) == 11) || (__getVar(2632) == 11)) || (__getVar(2633) == 11)) || (__getVar(2634) == 11)));
		case 53:
			return Convert.ToInt32(((__getVar(30058) == 0) || !((__getVar(2641) == 3))));

			// uzbrojenie
		case 54:
			// Ids 54 to 56 are exclusive tests of 2641 against 0, 2 and 3. A 2641 of 1 or any
			// other value makes all three return 0.
			return Convert.ToInt32(__getVar(2641) == 0);
		case 55:
			return Convert.ToInt32(__getVar(2641) == 2);
		case 56:
			return Convert.ToInt32(__getVar(2641) == 3);
			
			// ammo
		case 57:
			// Ids 57 to 60 test 2642 against 0 to 3, so at most one of them is 1.
			return Convert.ToInt32(__getVar(2642) == 0);
		case 58:
			return Convert.ToInt32(__getVar(2642) == 1);
		case 59:
			return Convert.ToInt32(__getVar(2642) == 2);
		case 60:
			return Convert.ToInt32(__getVar(2642) == 3);

			// kogo nie ma
		case 61:
			// Ids 61 and 62 are complements, so for any value of 2639 exactly one of them returns
			// 1.
			return Convert.ToInt32(!((__getVar(2639) == 13)));
		case 62:
			return Convert.ToInt32(__getVar(2639) == 13);

			// owner
		case 63:
			// Compares 30020 with the number 2639 itself, not with the value stored under id 2639.
			return Convert.ToInt32(__getVar(30020) == 2639);

		case 64:
			return Convert.ToInt32(13);

			// zombie
		case 65:
			return Convert.ToInt32(__getVar(30057) == 1);
		case 66:
			return Convert.ToInt32(11);
		case 67:
			return Convert.ToInt32(0);

			// czy cel to ja
		case 68:
			return Convert.ToInt32(__getVar(30341) == 1);

			// czy jestem wrogiem
		case 69:
			return Convert.ToInt32(__getVar(30058) == 1);

			// czy ma zwłoki
		case 70:
			// Ids 73, 98, 101 and 102 repeat this complement of 2641 equal to 3. Ids 106, 110 and
			// 116 test the equality itself, so they are 1 exactly when these are 0.
			return Convert.ToInt32(!((__getVar(2641) == 3)));
		case 71:
			return Convert.ToInt32(99);
		case 72:
			return Convert.ToInt32(__getVar(30058) == 0);
		case 73:
			return Convert.ToInt32(!((__getVar(2641) == 3)));
		case 74:
			return Convert.ToInt32(99);

			// czy ma broń
		case 75:
			return Convert.ToInt32(1);
		case 76:
			// Ids 75 to 82 alternate a fixed 1 with a test that 30344 is 0.
			return Convert.ToInt32(__getVar(30344) == 0);
		case 77:
			return Convert.ToInt32(1);
		case 78:
			return Convert.ToInt32(__getVar(30344) == 0);
		case 79:
			return Convert.ToInt32(1);
		case 80:
			return Convert.ToInt32(__getVar(30344) == 0);
		case 81:
			return Convert.ToInt32(1);
		case 82:
			return Convert.ToInt32(__getVar(30344) == 0);
			
			// rodzaj depits
		// depit pistolet
		case 83:
			// Ids 83 to 90 test each slot first for 11 and then for 10. A slot matches at most one
			// of the two, and a slot holding any other value matches neither.
			return Convert.ToInt32(__getVar(2631) == 11);
		case 84:
			return Convert.ToInt32(__getVar(2632) == 11);
		case 85:
			return Convert.ToInt32(__getVar(2633) == 11);
		case 86:
			return Convert.ToInt32(__getVar(2634) == 11);
		// depit szabla
		case 87:
			return Convert.ToInt32(__getVar(2631) == 10);
		case 88:
			return Convert.ToInt32(__getVar(2632) == 10);
		case 89:
			return Convert.ToInt32(__getVar(2633) == 10);
		case 90:
			return Convert.ToInt32(__getVar(2634) == 10);
			
		case 91:
			return Convert.ToInt32(1);
		case 92:
			// 30342 is tested against 0 here and against 2 and 3 in ids 99 and 100, so at most one
			// of the three is 1.
			return Convert.ToInt32(__getVar(30342) == 0);
		case 93:
			return Convert.ToInt32(__getVar(2640) == 8);
		case 94:
			return Convert.ToInt32(__getVar(30059) == 2);

		case 95:
			return Convert.ToInt32(7);
		case 96:
			return Convert.ToInt32(__getVar(30059) == 1);
		case 97:
			return Convert.ToInt32(__getVar(2639) == 13);
		case 98:
			return Convert.ToInt32(!((__getVar(2641) == 3)));
		case 99:
			return Convert.ToInt32(__getVar(30342) == 2);
		case 100:
			return Convert.ToInt32(__getVar(30342) == 3);
		case 101:
			return Convert.ToInt32(!((__getVar(2641) == 3)));
		case 102:
			return Convert.ToInt32(!((__getVar(2641) == 3)));
		case 103:
			return Convert.ToInt32(__getVar(30058) == 0);
		case 104:
			return Convert.ToInt32(__getVar(2635) == 1);
		case 105:
			return Convert.ToInt32(4);
		case 106:
			return Convert.ToInt32(__getVar(2641) == 3);
		case 107:
			return Convert.ToInt32(__getVar(2637) == 10);
		case 108:
			return Convert.ToInt32(4);
		case 109:
			return Convert.ToInt32(__getVar(2637) == 11);
		case 110:
			return Convert.ToInt32(__getVar(2641) == 3);
		case 111:
			// Ids 111 and 113 are never both 1. With 30011 = 2, id 111 is 1 whatever 30008 holds
			// and id 113 is 0. With 30011 = 0 and 30008 = 17, id 111 is 0 and id 113 is 1.
			return Convert.ToInt32(((__getVar(30008) == 16) || (__getVar(30011) == 2)));
		case 112:
			return Convert.ToInt32(10);
		case 113:
			return Convert.ToInt32(((__getVar(30008) == 17) && !((__getVar(30011) == 2))));
		case 114:
			return Convert.ToInt32(__getVar(2637) == 10);
		case 115:
			return Convert.ToInt32(__getVar(2636) == 1);
		case 116:
			return Convert.ToInt32(__getVar(2641) == 3);
		case 117:
			return Convert.ToInt32(__getVar(2639) == 1);
		case 118:
			return Convert.ToInt32(__getVar(2639) == 5);
		case 119:
			return Convert.ToInt32(4);
		case 120:
			return Convert.ToInt32(0);
		case 121:
			return Convert.ToInt32(__getVar(2635) == 1);
		case 122:
			return Convert.ToInt32(__getVar(2636) == 1);
		case 123:
			return Convert.ToInt32(__getVar(2637) == 10);
		case 124:
			return Convert.ToInt32(__getVar(2637) == 11);
		case 125:
			return Convert.ToInt32(__getVar(2639) == 1);
		case 126:
			return Convert.ToInt32(__getVar(2639) == 5);
		case 127:
			// True for 2639 equal to 4 or 13. Id 97 tests 13 alone, and ids 117, 118, 125 and 126
			// test 1 and 5.
			return Convert.ToInt32(((__getVar(2639) == 4) || (__getVar(2639) == 13)));
		case 128:
			return Convert.ToInt32(__getVar(2640) == 8);
		case 129:
			return Convert.ToInt32(__getVar(2640) == 7);
		// attitude
		case 130:
			// Ids 130 to 147 pair a test of one variable equal to 10 with a fixed 4. The variables
			// read are 2601, 2602, 2603, 2606, 2608 and 2610 to 2613.
			return Convert.ToInt32(__getVar(2601) == 10);
		case 131:
			return Convert.ToInt32(4);
		case 132:
			return Convert.ToInt32(__getVar(2602) == 10);
		case 133:
			return Convert.ToInt32(4);
		case 134:
			return Convert.ToInt32(__getVar(2603) == 10);
		case 135:
			return Convert.ToInt32(4);
		case 136:
			return Convert.ToInt32(__getVar(2606) == 10);
		case 137:
			return Convert.ToInt32(4);
		case 138:
			return Convert.ToInt32(__getVar(2608) == 10);
		case 139:
			return Convert.ToInt32(4);
		case 140:
			return Convert.ToInt32(__getVar(2610) == 10);
		case 141:
			return Convert.ToInt32(4);
		case 142:
			return Convert.ToInt32(__getVar(2611) == 10);
		case 143:
			return Convert.ToInt32(4);
		case 144:
			return Convert.ToInt32(__getVar(2612) == 10);
		case 145:
			return Convert.ToInt32(4);
		case 146:
			return Convert.ToInt32(__getVar(2613) == 10);
		case 147:
			return Convert.ToInt32(4);

        default:
            // Any id without a case here, such as 148 or above, is answered by BaseSceneEvaluator.
            // A case added here takes precedence over the base answer for that id.
            return base.EvaluateExpression(expressionId);
    }
}
}
