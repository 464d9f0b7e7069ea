/*
 * Maps each numbered condition that the Slimaki scene scripts ask for to an int. It reads stored
 * values through __getVar and turns each test into 0 or 1 with Convert.ToInt32, or it returns a
 * fixed number or a stored value offset by one. EvaluateExpression is the only entry point and
 * keeps no state of its own. Each call therefore reads the current stored values, and the same id
 * can give different results before and after a script changes them. Ids missing from its switch
 * are answered by BaseSceneEvaluator.
 */
using System;

/// <summary>
/// Scene-specific expression evaluator for Slimaki map scene.
/// </summary>
public class SlimakiEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Has no body; C# runs the BaseSceneEvaluator constructor first, so any setup that __getVar
    /// depends on happens there.
    /// </summary>
    public SlimakiEvaluator()
    {
    }

    /// <summary>
    /// Returns the value for one condition id. A true test becomes 1 and a false test becomes 0
    /// through Convert.ToInt32(bool), while constant and offset cases pass a plain integer through
    /// unchanged. Callers must know which kind of value each id yields.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        // Every case returns at once, so there is no fall-through and case order does not matter;
        // listing an id here overrides whatever the base evaluator returns for it.
        switch (expressionId)
        {
        case 0:
            // Negated equality: returns 1 for every value of 30001 other than 16, so it is always
            // the opposite of case 2 when both are read with no change in between.
            return Convert.ToInt32(!(__getVar(30001) == 16));
        case 1:
            return Convert.ToInt32(!(__getVar(30015) == 1));
        case 2:
            return Convert.ToInt32(__getVar(30001) == 16);
        case 3:
            return Convert.ToInt32(!(__getVar(30015) == 1));
        case 4:
            // Bit test on 30025: masking with 64 keeps one bit, so the result is 1 whenever that
            // bit is set, whatever the other bits hold. For example, 30025 = 192 gives 192 & 64 =
            // 64, which is non-zero, so 1. The same mask test recurs in many later cases.
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 5:
            // Returns 1 if any of 3217, 3218 or 3219 equals 11; || stops at the first match, and
            // cases 7 to 9 test each of the three alone.
            return Convert.ToInt32((__getVar(3217) == 11) || (__getVar(3218) == 11) || (__getVar(3219) == 11));
        case 6:
            return Convert.ToInt32(__getVar(30398) == 0);
        case 7:
            return Convert.ToInt32(__getVar(3217) == 11);
        case 8:
            return Convert.ToInt32(__getVar(3218) == 11);
        case 9:
            return Convert.ToInt32(__getVar(3219) == 11);
        case 10:
            // Convert.ToInt32 of an int constant returns it unchanged, so this id always yields 1
            // whatever is stored.
            return Convert.ToInt32(1);
        case 11:
            return Convert.ToInt32(__getVar(3217) == 11);
        case 12:
            return Convert.ToInt32(__getVar(3218) == 11);
        case 13:
            return Convert.ToInt32(__getVar(3219) == 11);
        case 14:
            // Cases 14 to 18 are rising thresholds on 30378: with 30378 = 3, cases 14, 15 and 16
            // return 1 and cases 17 and 18 return 0; any negative value fails all five.
            return Convert.ToInt32(__getVar(30378) >= 1);
        case 15:
            return Convert.ToInt32(__getVar(30378) >= 2);
        case 16:
            return Convert.ToInt32(__getVar(30378) >= 3);
        case 17:
            return Convert.ToInt32(__getVar(30378) >= 4);
        case 18:
            return Convert.ToInt32(__getVar(30378) >= 5);
        case 19:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 20:
            return Convert.ToInt32(__getVar(3211) == 3);
        case 21:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 22:
            return Convert.ToInt32(__getVar(3211) == 1);
        case 23:
            return Convert.ToInt32(__getVar(30378) == 0);
        case 24:
            return Convert.ToInt32(__getVar(30378) == 1);
        case 25:
            return Convert.ToInt32(__getVar(30378) == 2);
        case 26:
            return Convert.ToInt32(__getVar(30378) == 3);
        case 27:
            return Convert.ToInt32(__getVar(30378) == 4);
        case 28:
            // Cases 23 to 30 compare 30378 with exact values except this one, which covers
            // everything above 4. A stored 5 therefore makes both this case and case 30 return 1,
            // and 6 or more is matched only here.
            return Convert.ToInt32(__getVar(30378) > 4);
        case 29:
            return Convert.ToInt32(__getVar(30378) == 4);
        case 30:
            return Convert.ToInt32(__getVar(30378) == 5);
        case 31:
            return Convert.ToInt32(0);
        case 32:
            // Returns the counter plus one rather than a flag: 30378 = 0 gives 1 and 30378 = 4
            // gives 5, with no range check on the result.
            return Convert.ToInt32(__getVar(30378) + 1);
        case 33:
            return Convert.ToInt32(!(__getVar(3215) == 1));
        case 34:
            return Convert.ToInt32(__getVar(3215) == 1);
        case 35:
            return Convert.ToInt32(0);
        case 36:
            return Convert.ToInt32(13);
        case 37:
            // From here to case 62, ids alternate between testing one variable in 3232 to 3244
            // against 10 and returning a fixed number, which is 11 in every pair except case 54,
            // which returns 4.
            return Convert.ToInt32(__getVar(3232) == 10);
        case 38:
            return Convert.ToInt32(11);
        case 39:
            return Convert.ToInt32(__getVar(3233) == 10);
        case 40:
            return Convert.ToInt32(11);
        case 41:
            return Convert.ToInt32(__getVar(3234) == 10);
        case 42:
            return Convert.ToInt32(11);
        case 43:
            return Convert.ToInt32(__getVar(3235) == 10);
        case 44:
            return Convert.ToInt32(11);
        case 45:
            return Convert.ToInt32(__getVar(3236) == 10);
        case 46:
            return Convert.ToInt32(11);
        case 47:
            return Convert.ToInt32(__getVar(3237) == 10);
        case 48:
            return Convert.ToInt32(11);
        case 49:
            return Convert.ToInt32(__getVar(3238) == 10);
        case 50:
            return Convert.ToInt32(11);
        case 51:
            return Convert.ToInt32(__getVar(3239) == 10);
        case 52:
            return Convert.ToInt32(11);
        case 53:
            return Convert.ToInt32(__getVar(3240) == 10);
        case 54:
            return Convert.ToInt32(4);
        case 55:
            return Convert.ToInt32(__getVar(3241) == 10);
        case 56:
            return Convert.ToInt32(11);
        case 57:
            return Convert.ToInt32(__getVar(3242) == 10);
        case 58:
            return Convert.ToInt32(11);
        case 59:
            return Convert.ToInt32(__getVar(3243) == 10);
        case 60:
            return Convert.ToInt32(11);
        case 61:
            return Convert.ToInt32(__getVar(3244) == 10);
        case 62:
            return Convert.ToInt32(11);
        case 63:
            return Convert.ToInt32(0);
        case 64:
            return Convert.ToInt32(1);
        case 65:
            return Convert.ToInt32(__getVar(3207) == 1);
        case 66:
            return Convert.ToInt32(__getVar(30379) == 1);
        case 67:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 68:
            // Same kind of bit test as the 64 cases but with mask 128; the two bits are
            // independent, so 30025 = 64 gives 1 for case 67 and 0 here.
            return Convert.ToInt32(!((__getVar(30025) & 128) == 0));
        case 69:
            return Convert.ToInt32(3);
        case 70:
            return Convert.ToInt32(2);
        case 71:
            return Convert.ToInt32(__getVar(3210) == 2);
        case 72:
            return Convert.ToInt32(1);
        case 73:
            return Convert.ToInt32(1);
        case 74:
            return Convert.ToInt32(2);
        case 75:
            return Convert.ToInt32(__getVar(3210) == 1);
        case 76:
            return Convert.ToInt32(2);
        case 77:
            return Convert.ToInt32(1);
        case 78:
            // Mask 2048 tests a single higher bit of 30025, so a value holding only 64 or 128
            // gives 0 here.
            return Convert.ToInt32(!((__getVar(30025) & 2048) == 0));
        case 79:
            return Convert.ToInt32(0);
        case 80:
            return Convert.ToInt32(1);
        case 81:
            return Convert.ToInt32(!(__getVar(3216) == 1));
        case 82:
            return Convert.ToInt32(__getVar(3217) == 11);
        case 83:
            return Convert.ToInt32(__getVar(3218) == 11);
        case 84:
            return Convert.ToInt32(__getVar(3219) == 11);
        case 85:
            // Exact match of 30020 against one stored number; cases 87, 90, 92, 95, 97 and 105 do
            // the same with 3043, 3042, 3219 and 3210, each returning 1 only on equality.
            return Convert.ToInt32(__getVar(30020) == 3043);
        case 86:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 87:
            return Convert.ToInt32(__getVar(30020) == 3043);
        case 88:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 89:
            return Convert.ToInt32(10);
        case 90:
            return Convert.ToInt32(__getVar(30020) == 3042);
        case 91:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 92:
            return Convert.ToInt32(__getVar(30020) == 3042);
        case 93:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 94:
            return Convert.ToInt32(10);
        case 95:
            return Convert.ToInt32(__getVar(30020) == 3219);
        case 96:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 97:
            return Convert.ToInt32(__getVar(30020) == 3219);
        case 98:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 99:
            return Convert.ToInt32(10);
        case 100:
            // Cases 100 to 102 test the same three variables as cases 7 to 9 but against 10, so a
            // variable holding 11 gives 0 here and 1 there.
            return Convert.ToInt32(__getVar(3217) == 10);
        case 101:
            return Convert.ToInt32(__getVar(3218) == 10);
        case 102:
            return Convert.ToInt32(__getVar(3219) == 10);
        case 103:
            return Convert.ToInt32(1);
        case 104:
            return Convert.ToInt32(__getVar(3211) == 3);
        case 105:
            return Convert.ToInt32(__getVar(30020) == 3210);
        case 106:
            return Convert.ToInt32(__getVar(3211) == 3);
        case 107:
            return Convert.ToInt32(1);
        case 108:
            return Convert.ToInt32(__getVar(3211) == 3);
        case 109:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 110:
            return Convert.ToInt32(__getVar(3212) == 3);
        case 111:
            return Convert.ToInt32(!((__getVar(30025) & 128) == 0));
        case 112:
            return Convert.ToInt32(3);
        case 113:
            // Cases 113 to 115 read 3210: 113 and 115 are exact opposites for the value 1, and 114
            // matches only 3; 3210 = 2 gives 0, 0 and 1.
            return Convert.ToInt32(__getVar(3210) == 1);
        case 114:
            return Convert.ToInt32(__getVar(3210) == 3);
        case 115:
            return Convert.ToInt32(!(__getVar(3210) == 1));
        case 116:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 117:
            return Convert.ToInt32(__getVar(3210) == 1);
        case 118:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 119:
            return Convert.ToInt32(0);
        case 120:
            return Convert.ToInt32(3);
        case 121:
            return Convert.ToInt32(__getVar(3211) == 3);
        case 122:
            return Convert.ToInt32(__getVar(3211) == 1);
        case 123:
            return Convert.ToInt32(__getVar(3209) == 1);
        case 124:
            // Cases 124 to 129 test variables 3221 to 3225 against 8, with case 129 repeating the
            // test of case 124 on 3223.
            return Convert.ToInt32(__getVar(3223) == 8);
        case 125:
            return Convert.ToInt32(__getVar(3225) == 8);
        case 126:
            return Convert.ToInt32(__getVar(3224) == 8);
        case 127:
            return Convert.ToInt32(__getVar(3221) == 8);
        case 128:
            return Convert.ToInt32(__getVar(3222) == 8);
        case 129:
            return Convert.ToInt32(__getVar(3223) == 8);
        case 130:
            // Fixed 7s and 8s alternate with the == 8 tests through case 142 and do not depend on
            // any stored value.
            return Convert.ToInt32(7);
        case 131:
            return Convert.ToInt32(8);
        case 132:
            return Convert.ToInt32(__getVar(3225) == 8);
        case 133:
            return Convert.ToInt32(7);
        case 134:
            return Convert.ToInt32(__getVar(3224) == 8);
        case 135:
            return Convert.ToInt32(7);
        case 136:
            return Convert.ToInt32(8);
        case 137:
            return Convert.ToInt32(__getVar(3221) == 8);
        case 138:
            return Convert.ToInt32(7);
        case 139:
            return Convert.ToInt32(8);
        case 140:
            return Convert.ToInt32(__getVar(3222) == 8);
        case 141:
            return Convert.ToInt32(7);
        case 142:
            return Convert.ToInt32(8);
        case 143:
            return Convert.ToInt32(0);
        case 144:
            return Convert.ToInt32(0);
        case 145:
            return Convert.ToInt32(0);
        case 146:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 147:
            return Convert.ToInt32(__getVar(30378) >= 5);
        case 148:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 149:
            // True for 30381 equal to 1 or 2. Cases 150 and 151 test each value alone and case 154
            // tests 0, so a value such as 3 gives 0 from all four.
            return Convert.ToInt32((__getVar(30381) == 1) || (__getVar(30381) == 2));
        case 150:
            return Convert.ToInt32(__getVar(30381) == 2);
        case 151:
            return Convert.ToInt32(__getVar(30381) == 1);
        case 152:
            return Convert.ToInt32(__getVar(30378) >= 5);
        case 153:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 154:
            return Convert.ToInt32(__getVar(30381) == 0);
        case 155:
            return Convert.ToInt32(!((__getVar(30025) & 128) == 0));
        case 156:
            return Convert.ToInt32((__getVar(30381) == 1) || (__getVar(30381) == 2));
        case 157:
            return Convert.ToInt32(__getVar(30381) == 2);
        case 158:
            return Convert.ToInt32(__getVar(30381) == 1);
        case 159:
            return Convert.ToInt32(__getVar(30382) == 0);
        case 160:
            return Convert.ToInt32(3);
        case 161:
            // Returns 30382 minus one with no lower bound, so a stored 0, which case 159 checks
            // for, yields -1 here.
            return Convert.ToInt32(__getVar(30382) - 1);
        case 162:
            return Convert.ToInt32(!((__getVar(30025) & 128) == 0));
        case 163:
            // Cases 163 to 165 test masks 256 and 512; 30025 = 768 sets both bits and gives 1 for
            // all three, while 256 alone gives 1, 1, 0.
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 164:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 165:
            return Convert.ToInt32(!((__getVar(30025) & 512) == 0));
        default:
            // Any id not handled above, including negative ones, goes to
            // BaseSceneEvaluator.EvaluateExpression and its result is returned unchanged.
            return base.EvaluateExpression(expressionId);
        }
    }
}
