/*
 * Maps a numeric expression id to an integer result for this scene's conditions, overriding the
 * base evaluator's EvaluateExpression. Each id is one of two kinds. Some ids test values obtained
 * through __getVar and turn the outcome into 1 for true or 0 for false. Others return a fixed
 * integer whatever the state. Ids not handled here fall through to the base class. An id's meaning
 * lives only in its case label, so editing a case changes the result for every caller that passes
 * that id.
 */
using System;

public class ZegarEvaluator : BaseSceneEvaluator
{
    public ZegarEvaluator()
    {
    }

    /// <summary>
    /// Each call reads values afresh through __getVar and keeps nothing between calls, so the same
    /// id can give different results as values change.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {

		// Every case returns at once, so no label falls through to the next, and the order of the
		// cases has no effect on results.
		switch(expressionId)
		{
            // Convert.ToInt32 on a bool gives 1 or 0. If __getVar(1665) returns 2 the result is 1,
            // and any other value gives 0.
            case 0:
			    return Convert.ToInt32((__getVar(1665) == 2));
            // Constant cases ignore state entirely. Convert.ToInt32 on an int returns it
            // unchanged, so id 1 always yields 2.
            case 1:
			    return Convert.ToInt32(2);
            case 2:
			    return Convert.ToInt32(1);
            case 3:
			    return Convert.ToInt32((__getVar(1618) == 1));
            // Either accepted value gives 1. With __getVar(1641) at 3 the first test fails, the
            // second holds and the result is 1; at 2 both fail and it is 0.
            case 4:
			    return Convert.ToInt32(((__getVar(1641) == 4) || (__getVar(1641) == 3)));
            case 5:
			    return Convert.ToInt32((__getVar(1641) == 1));
            case 6:
			    return Convert.ToInt32((__getVar(1633) == 8));
            case 7:
			    return Convert.ToInt32((__getVar(1603) == 3));
            case 8:
			    return Convert.ToInt32((__getVar(1604) == 4));
            case 9:
			    return Convert.ToInt32((__getVar(1604) == 18));
            case 10:
			    return Convert.ToInt32((__getVar(1605) == 3));
            case 11:
			    return Convert.ToInt32((__getVar(1606) == 4));
            case 12:
			    return Convert.ToInt32((__getVar(1607) == 1));
            case 13:
			    return Convert.ToInt32(((__getVar(1608) == 4) || (__getVar(1608) == 3)));
            case 14:
			    return Convert.ToInt32((__getVar(1608) == 1));
            case 15:
			    return Convert.ToInt32((__getVar(1613) == 3));
            case 16:
			    return Convert.ToInt32((__getVar(1614) == 3));
            case 17:
			    return Convert.ToInt32((__getVar(1615) == 3));
            case 18:
			    return Convert.ToInt32((__getVar(1616) == 3));
            case 19:
			    return Convert.ToInt32((__getVar(1628) == 7));
            case 20:
			    return Convert.ToInt32((__getVar(1628) == 8));
            case 21:
			    return Convert.ToInt32((__getVar(1629) == 7));
            case 22:
			    return Convert.ToInt32((__getVar(1629) == 8));
            case 23:
			    return Convert.ToInt32((__getVar(1630) == 7));
            case 24:
			    return Convert.ToInt32((__getVar(1630) == 8));
            case 25:
			    return Convert.ToInt32((__getVar(30001) == 8));
            // Unlike the equality tests, this one is true for every value except 1, including 0.
            case 26:
			    return Convert.ToInt32((__getVar(30015) != 1));
            // Three accepted values are chained with ||. Evaluation stops at the first match, so
            // __getVar is called up to three times for the same id.
            case 27:
			    return Convert.ToInt32((((__getVar(30001) == 3) || (__getVar(30001) == 0)) || (__getVar(30001) == 255)));
            // Id 28 repeats id 26 exactly, so the two always return the same result.
            case 28:
			    return Convert.ToInt32((__getVar(30015) != 1));
            case 29:
			    return Convert.ToInt32(0);
            case 30:
			    return Convert.ToInt32(4);
            case 31:
			    return Convert.ToInt32((__getVar(1633) == 7));
            // Ids 32 and 38 test the same variable with != and ==, so for any value exactly one of
            // them returns 1.
            case 32:
			    return Convert.ToInt32((__getVar(1642) != 4));
            case 33:
			    return Convert.ToInt32(4);
            case 34:
			    return Convert.ToInt32((__getVar(1642) == 1));
            case 35:
			    return Convert.ToInt32(((__getVar(30008) == 16) || (__getVar(30011) == 2)));
            case 36:
			    return Convert.ToInt32(7);
            case 37:
			    return Convert.ToInt32((__getVar(1633) == 7));
            case 38:
			    return Convert.ToInt32((__getVar(1642) == 4));
            case 39:
			    return Convert.ToInt32(((__getVar(30255) == 2) || (__getVar(30255) == 1)));
            case 40:
			    return Convert.ToInt32((__getVar(30256) == 0));
            case 41:
			    return Convert.ToInt32(((__getVar(30257) == 0) || (__getVar(30257) == 1)));
            case 42:
			    return Convert.ToInt32(1);
            case 43:
			    return Convert.ToInt32(((__getVar(30255) == 2) || (__getVar(30255) == 1)));
            case 44:
			    return Convert.ToInt32((__getVar(30256) == 1));
            case 45:
			    return Convert.ToInt32((__getVar(30260) == 1));
            // Ids 46 to 54 and 62 to 70 hold the same sequence of tests and constants, so each id
            // in the first run agrees with the id 16 above it.
            case 46:
			    return Convert.ToInt32((__getVar(30020) == 849));
            case 47:
			    return Convert.ToInt32((__getVar(1618) == 3));
            case 48:
			    return Convert.ToInt32((__getVar(30262) == 1));
            case 49:
			    return Convert.ToInt32(2);
            case 50:
			    return Convert.ToInt32(1);
            case 51:
			    return Convert.ToInt32(2);
            // Ids 52 and 53 are not complements. With __getVar(30272) at 1 they give 1 then 0, at
            // 0 they give 0 then 1, and at any other value both return 0.
            case 52:
			    return Convert.ToInt32((__getVar(30272) == 1));
            case 53:
			    return Convert.ToInt32((__getVar(30272) == 0));
            case 54:
			    return Convert.ToInt32((__getVar(30255) == 0));
            case 55:
			    return Convert.ToInt32((__getVar(30020) == 828));
            case 56:
			    return Convert.ToInt32((__getVar(30260) == 1));
            case 57:
			    return Convert.ToInt32(2);
            case 58:
			    return Convert.ToInt32(2);
            case 59:
			    return Convert.ToInt32(2);
            case 60:
			    return Convert.ToInt32((__getVar(30271) == 1));
            case 61:
			    return Convert.ToInt32((__getVar(30271) == 0));
            case 62:
			    return Convert.ToInt32((__getVar(30020) == 849));
            case 63:
			    return Convert.ToInt32((__getVar(1618) == 3));
            case 64:
			    return Convert.ToInt32((__getVar(30262) == 1));
            case 65:
			    return Convert.ToInt32(2);
            case 66:
			    return Convert.ToInt32(1);
            case 67:
			    return Convert.ToInt32(2);
            case 68:
			    return Convert.ToInt32((__getVar(30272) == 1));
            case 69:
			    return Convert.ToInt32((__getVar(30272) == 0));
            // Ids 70 to 73 alternate == 0 and != 0 on one variable, so at every value two of them
            // return 1 and two return 0.
            case 70:
			    return Convert.ToInt32((__getVar(30255) == 0));
            case 71:
			    return Convert.ToInt32((__getVar(30255) != 0));
            case 72:
			    return Convert.ToInt32((__getVar(30255) == 0));
            case 73:
			    return Convert.ToInt32((__getVar(30255) != 0));
            case 74:
			    return Convert.ToInt32(3);
            case 75:
			    return Convert.ToInt32(1);
            case 76:
			    return Convert.ToInt32((__getVar(30254) == 1));
            case 77:
			    return Convert.ToInt32(2);
            case 78:
			    return Convert.ToInt32(4);
            case 79:
			    return Convert.ToInt32(1);
            case 80:
			    return Convert.ToInt32((__getVar(30254) == 0));
            case 81:
			    return Convert.ToInt32(1);
            case 82:
			    return Convert.ToInt32(18);
            case 83:
			    return Convert.ToInt32(3);
            case 84:
			    return Convert.ToInt32(1);
            case 85:
			    return Convert.ToInt32(4);
            case 86:
			    return Convert.ToInt32(1);
            case 87:
			    return Convert.ToInt32(4);
            // Ids 88, 91 and 94 repeat one test on __getVar(30020). Each is followed by a test on
            // a different variable and then the constant 8.
            case 88:
			    return Convert.ToInt32((__getVar(30020) == 1602));
            case 89:
			    return Convert.ToInt32((__getVar(1628) == 7));
            case 90:
			    return Convert.ToInt32(8);
            case 91:
			    return Convert.ToInt32((__getVar(30020) == 1602));
            case 92:
			    return Convert.ToInt32((__getVar(1629) == 7));
            case 93:
			    return Convert.ToInt32(8);
            case 94:
			    return Convert.ToInt32((__getVar(30020) == 1602));
            case 95:
			    return Convert.ToInt32((__getVar(1630) == 7));
            case 96:
			    return Convert.ToInt32(8);
            // Ids 97 and 98 both test __getVar(1617) against 8, so they always agree.
            case 97:
			    return Convert.ToInt32((__getVar(1617) == 8));
            case 98:
			    return Convert.ToInt32((__getVar(1617) == 8));
            case 99:
			    return Convert.ToInt32((__getVar(30261) == 1));
            case 100:
			    return Convert.ToInt32((__getVar(1628) == 7));
            case 101:
			    return Convert.ToInt32((__getVar(30261) == 2));
            case 102:
			    return Convert.ToInt32((__getVar(1629) == 7));
            case 103:
			    return Convert.ToInt32((__getVar(30261) == 3));
            case 104:
			    return Convert.ToInt32((__getVar(1630) == 7));
            // Ids 105 to 133 alternate between a test and the constant 11. The exception is id
            // 126, which adds a second test before its constant at 127.
            case 105:
			    return Convert.ToInt32((__getVar(1645) == 10));
            case 106:
			    return Convert.ToInt32(11);
            case 107:
			    return Convert.ToInt32((__getVar(1646) == 10));
            case 108:
			    return Convert.ToInt32(11);
            case 109:
			    return Convert.ToInt32((__getVar(1647) == 10));
            case 110:
			    return Convert.ToInt32(11);
            // Both comparisons must hold. __getVar(1648) at 10 with __getVar(1660) at 6 returns 0,
            // and && skips the second read when the first test fails.
            case 111:
			    return Convert.ToInt32(((__getVar(1648) == 10) && (__getVar(1660) == 7)));
            case 112:
			    return Convert.ToInt32(11);
            case 113:
			    return Convert.ToInt32(((__getVar(1649) == 10) && (__getVar(1662) == 7)));
            case 114:
			    return Convert.ToInt32(11);
            case 115:
			    return Convert.ToInt32(((__getVar(1650) == 10) && (__getVar(1661) == 7)));
            case 116:
			    return Convert.ToInt32(11);
            case 117:
			    return Convert.ToInt32((__getVar(1651) == 10));
            case 118:
			    return Convert.ToInt32(11);
            case 119:
			    return Convert.ToInt32((__getVar(1652) == 10));
            case 120:
			    return Convert.ToInt32(11);
            case 121:
			    return Convert.ToInt32((__getVar(1653) == 10));
            case 122:
			    return Convert.ToInt32(11);
            case 123:
			    return Convert.ToInt32((__getVar(1654) == 10));
            case 124:
			    return Convert.ToInt32(11);
            case 125:
			    return Convert.ToInt32((__getVar(1655) == 10));
            case 126:
			    return Convert.ToInt32((__getVar(1659) == 7));
            case 127:
			    return Convert.ToInt32(11);
            case 128:
			    return Convert.ToInt32((__getVar(1656) == 10));
            case 129:
			    return Convert.ToInt32(11);
            case 130:
			    return Convert.ToInt32((__getVar(1657) == 10));
            case 131:
			    return Convert.ToInt32(11);
            case 132:
			    return Convert.ToInt32(((__getVar(1658) == 10) && (__getVar(1662) == 7)));
            case 133:
			    return Convert.ToInt32(11);
            // From id 134, constants and tests use the same number 7. A constant id returns 7
            // itself, while a test returns only 1 or 0.
            case 134:
			    return Convert.ToInt32(7);
            case 135:
			    return Convert.ToInt32(7);
            case 136:
			    return Convert.ToInt32((__getVar(1663) == 7));
            case 137:
			    return Convert.ToInt32((__getVar(1664) == 7));
            case 138:
			    return Convert.ToInt32(7);
            case 139:
			    return Convert.ToInt32((__getVar(1659) == 7));
            case 140:
			    return Convert.ToInt32(7);
            case 141:
			    return Convert.ToInt32((__getVar(1660) == 7));
            case 142:
			    return Convert.ToInt32(7);
            case 143:
			    return Convert.ToInt32((__getVar(1661) == 7));
            case 144:
			    return Convert.ToInt32(7);
            case 145:
			    return Convert.ToInt32((__getVar(1662) == 7));
            // Id 146 returns 0 unconditionally, which a caller cannot tell apart from a failed
            // test such as id 0 returning 0.
            case 146:
			    return Convert.ToInt32(0);
            case 147:
			    return Convert.ToInt32(1);
            case 148:
			    return Convert.ToInt32(2);
            case 149:
			    return Convert.ToInt32(1);
            case 150:
			    return Convert.ToInt32(1);
            case 151:
			    return Convert.ToInt32(3);
            case 152:
			    return Convert.ToInt32(16);
            case 153:
			    return Convert.ToInt32(1);
            case 154:
			    return Convert.ToInt32(1);
            // Ids outside 0 to 154, including negatives, get whatever the base implementation
            // returns.
            default:
			    return base.EvaluateExpression(expressionId);
            
        }
    }
}
