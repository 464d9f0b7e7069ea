/*
 * Answers the numbered conditions of the Stalagnat scene scripts with the same pattern. Each case
 * reads stored values through __getVar, compares or masks them, and returns 0 or 1 via
 * Convert.ToInt32, or returns a fixed number or a stored value plus one. Many cases test bits of
 * 30025, alone or as pairs joined by ||, so one stored value answers many different questions.
 * Nothing is cached between calls, so results follow the stored values at the moment of each call.
 * Ids the switch does not list are answered by BaseSceneEvaluator.
 */
using System;

/// <summary>
/// Scene-specific expression evaluator for Stalagnat map scene.
/// </summary>
public class StalagnatEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Empty; C# runs the BaseSceneEvaluator constructor first, so any state __getVar relies on is
    /// set up there.
    /// </summary>
    public StalagnatEvaluator()
    {
    }

    /// <summary>
    /// Looks up one condition id and returns its value. True tests become 1 and false tests become
    /// 0, while constant and plus-one cases return plain integers, so callers must treat each id
    /// according to the kind of value it yields.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        // Each case returns at once, so there is no fall-through and order inside the switch does
        // not matter; defining an id here overrides the base evaluator for it.
        switch (expressionId)
        {
        case 0:
            // Returns 1 when 3411 is 1 or 11. Case 129 accepts 1 or 5 and case 130 only 11, so
            // 3411 = 11 gives 1 here and in case 130 but 0 in case 129.
            return Convert.ToInt32((__getVar(3411) == 1) || (__getVar(3411) == 11));
        case 1:
            return Convert.ToInt32(11);
        case 2:
            return Convert.ToInt32(10);
        case 3:
            // Two-mask test that gives 1 when bit 256 or bit 16384 of 30025 is set. 30025 = 16384
            // fails the first operand and passes the second, so it gives 1. The same pair recurs
            // in case 161, while cases 37 and 36 test each mask alone.
            return Convert.ToInt32((__getVar(30025) & 256) != 0 || (__getVar(30025) & 16384) != 0);
        case 4:
            // Cases 4 and 9 read 30391 and are exact opposites, so 30391 = 2 gives 0 here and 1 in
            // case 9; cases 16 and 15 repeat the same pair.
            return Convert.ToInt32(!(__getVar(30391) == 2));
        case 5:
            return Convert.ToInt32(__getVar(30010) == 16);
        case 6:
            return Convert.ToInt32(1);
        case 7:
            return Convert.ToInt32(__getVar(30394) == 0);
        case 8:
            // Mask 8192 isolates one bit of 30025, so other set bits do not affect it: 30025 =
            // 8192 + 64 still gives 1.
            return Convert.ToInt32(!((__getVar(30025) & 8192) == 0));
        case 9:
            return Convert.ToInt32(__getVar(30391) == 2);
        case 10:
            return Convert.ToInt32(4);
        case 11:
            return Convert.ToInt32(1);
        case 12:
            return Convert.ToInt32(__getVar(30394) == 0);
        case 13:
            return Convert.ToInt32(1);
        case 14:
            return Convert.ToInt32(__getVar(30394) == 0);
        case 15:
            return Convert.ToInt32(__getVar(30391) == 2);
        case 16:
            return Convert.ToInt32(!(__getVar(30391) == 2));
        case 17:
            return Convert.ToInt32(__getVar(3414) == 8);
        case 18:
            return Convert.ToInt32(__getVar(30388) == 1);
        case 19:
            return Convert.ToInt32(__getVar(3414) == 7);
        case 20:
            return Convert.ToInt32(__getVar(30388) == 1);
        case 21:
            // Gives 1 only when 30396 holds exactly 0; cases 143, 145, 153, 155 and 163 repeat the
            // same test.
            return Convert.ToInt32(__getVar(30396) == 0);
        case 22:
            // Gives 1 when either the 512 bit or the 1024 bit of 30025 is set. Cases 164 and 165
            // test each bit alone, so 30025 = 1024 gives 1 here, 0 in case 164 and 1 in case 165.
            return Convert.ToInt32((__getVar(30025) & 512) != 0 || (__getVar(30025) & 1024) != 0);
        case 23:
            return Convert.ToInt32(__getVar(3409) == 1);
        case 24:
            return Convert.ToInt32(__getVar(30032) == 0);
        case 25:
            return Convert.ToInt32(16);
        case 26:
            return Convert.ToInt32(4);
        case 27:
            // Cases 27 to 34 alternate between testing 30389 for 0 and for 1, so any other stored
            // value, such as 2, makes all of those tests return 0.
            return Convert.ToInt32(__getVar(30389) == 0);
        case 28:
            return Convert.ToInt32(__getVar(30389) == 1);
        case 29:
            return Convert.ToInt32(__getVar(30389) == 0);
        case 30:
            return Convert.ToInt32(__getVar(30389) == 1);
        case 31:
            return Convert.ToInt32(__getVar(3410) == 10);
        case 32:
            return Convert.ToInt32(__getVar(30389) == 0);
        case 33:
            return Convert.ToInt32(!((__getVar(30025) & 8192) == 0));
        case 34:
            return Convert.ToInt32(__getVar(30389) == 1);
        case 35:
            return Convert.ToInt32(!((__getVar(30025) & 8192) == 0));
        case 36:
            return Convert.ToInt32(!((__getVar(30025) & 16384) == 0));
        case 37:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 38:
            return Convert.ToInt32(!((__getVar(30025) & 16384) == 0));
        case 39:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 40:
            return Convert.ToInt32(__getVar(30015) == 0);
        case 41:
            // Gives 1 when 30001 is 15, 255 or 0. Case 45 uses the same form with 14 in place of
            // 15, so 30001 = 0 or 255 makes both cases return 1.
            return Convert.ToInt32((__getVar(30001) == 15) || (__getVar(30001) == 255) || (__getVar(30001) == 0));
        case 42:
            return Convert.ToInt32(__getVar(3407) == 1);
        case 43:
            return Convert.ToInt32(0);
        case 44:
            return Convert.ToInt32(__getVar(30015) == 0);
        case 45:
            return Convert.ToInt32((__getVar(30001) == 14) || (__getVar(30001) == 255) || (__getVar(30001) == 0));
        case 46:
            return Convert.ToInt32(1);
        case 47:
            return Convert.ToInt32(__getVar(30015) == 0);
        case 48:
            return Convert.ToInt32(__getVar(3407) == 1);
        case 49:
            return Convert.ToInt32(0);
        case 50:
            return Convert.ToInt32(__getVar(30015) == 1);
        case 51:
            return Convert.ToInt32(__getVar(30393) == 1);
        case 52:
            return Convert.ToInt32(__getVar(30389) == 1);
        case 53:
            return Convert.ToInt32(!((__getVar(30025) & 32768) == 0));
        case 54:
            // Gives 1 when bit 64 or bit 128 of 30025 is set, which equals (30025 & 192) != 0.
            // Cases 85, 89, 93, 97, 101, 137, 141, 167 and 176 reuse the same pair.
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 55:
            // Cases 55 to 59 read 30399. Case 55 is 1 for any value below 50, including negatives;
            // case 56 returns the value plus one; cases 57 and 59 match exactly 5 and 30. With
            // 30399 = 30, cases 55, 56 and 59 give 1, 31 and 1.
            return Convert.ToInt32(__getVar(30399) < 50);
        case 56:
            return Convert.ToInt32(__getVar(30399) + 1);
        case 57:
            return Convert.ToInt32(__getVar(30399) == 5);
        case 58:
            return Convert.ToInt32(7);
        case 59:
            return Convert.ToInt32(__getVar(30399) == 30);
        case 60:
            return Convert.ToInt32(7);
        case 61:
            return Convert.ToInt32(__getVar(30389) == 0);
        case 62:
            return Convert.ToInt32(1);
        case 63:
            return Convert.ToInt32(0);
        case 64:
            return Convert.ToInt32(6);
        case 65:
            return Convert.ToInt32(1);
        case 66:
            // Cases 66 to 69 each test one of the variables 30027 to 30030 for 1; they are
            // independent, so any number of them can be 1 at once.
            return Convert.ToInt32(__getVar(30027) == 1);
        case 67:
            return Convert.ToInt32(__getVar(30028) == 1);
        case 68:
            return Convert.ToInt32(__getVar(30029) == 1);
        case 69:
            return Convert.ToInt32(__getVar(30030) == 1);
        case 70:
            return Convert.ToInt32(__getVar(3415) == 8);
        case 71:
            return Convert.ToInt32(7);
        case 72:
            return Convert.ToInt32(7);
        case 73:
            return Convert.ToInt32(0);
        case 74:
            return Convert.ToInt32(7);
        case 75:
            return Convert.ToInt32(7);
        case 76:
            return Convert.ToInt32(0);
        case 77:
            return Convert.ToInt32(16);
        case 78:
            return Convert.ToInt32(__getVar(3414) == 8);
        case 79:
            return Convert.ToInt32(__getVar(3415) == 8);
        case 80:
            // Cases 80 to 84 test 3401 to 3405 for the value 1, one variable per case.
            return Convert.ToInt32(__getVar(3401) == 1);
        case 81:
            return Convert.ToInt32(__getVar(3402) == 1);
        case 82:
            return Convert.ToInt32(__getVar(3403) == 1);
        case 83:
            return Convert.ToInt32(__getVar(3404) == 1);
        case 84:
            return Convert.ToInt32(__getVar(3405) == 1);
        case 85:
            // Cases 85 to 104 repeat one four-case block five times: the 64-or-128 bit test, a
            // fixed 1, a fixed 4 and 30397 plus one.
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 86:
            return Convert.ToInt32(1);
        case 87:
            return Convert.ToInt32(4);
        case 88:
            // Every plus-one case in the repeated blocks reads the same variable, so all of them
            // return the same number for the same stored value; for example, 30397 = 2 gives 3
            // from each.
            return Convert.ToInt32(__getVar(30397) + 1);
        case 89:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 90:
            return Convert.ToInt32(1);
        case 91:
            return Convert.ToInt32(4);
        case 92:
            return Convert.ToInt32(__getVar(30397) + 1);
        case 93:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 94:
            return Convert.ToInt32(1);
        case 95:
            return Convert.ToInt32(4);
        case 96:
            return Convert.ToInt32(__getVar(30397) + 1);
        case 97:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 98:
            return Convert.ToInt32(1);
        case 99:
            return Convert.ToInt32(4);
        case 100:
            return Convert.ToInt32(__getVar(30397) + 1);
        case 101:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 102:
            return Convert.ToInt32(1);
        case 103:
            return Convert.ToInt32(4);
        case 104:
            return Convert.ToInt32(__getVar(30397) + 1);
        case 105:
            return Convert.ToInt32(__getVar(3408) == 11);
        case 106:
            return Convert.ToInt32(__getVar(30393) == 1);
        case 107:
            return Convert.ToInt32(__getVar(3408) == 11);
        case 108:
            return Convert.ToInt32(10);
        case 109:
            return Convert.ToInt32(__getVar(3415) == 8);
        case 110:
            return Convert.ToInt32(7);
        case 111:
            return Convert.ToInt32(7);
        case 112:
            return Convert.ToInt32(__getVar(3418) == 1);
        case 113:
            return Convert.ToInt32(__getVar(3419) == 1);
        case 114:
            return Convert.ToInt32(__getVar(30393) == 1);
        case 115:
            return Convert.ToInt32(0);
        case 116:
            return Convert.ToInt32(4);
        case 117:
            return Convert.ToInt32(__getVar(30393) == 1);
        case 118:
            return Convert.ToInt32(0);
        case 119:
            return Convert.ToInt32(4);
        case 120:
            return Convert.ToInt32(__getVar(3407) == 1);
        case 121:
            return Convert.ToInt32(!((__getVar(30025) & 64) == 0));
        case 122:
            return Convert.ToInt32(1);
        case 123:
            // Exact match of 30020 against 3215, and case 138 does the same with 3401; neither is
            // treated as a range.
            return Convert.ToInt32(__getVar(30020) == 3215);
        case 124:
            return Convert.ToInt32(1);
        case 125:
            return Convert.ToInt32(5);
        case 126:
            return Convert.ToInt32(23);
        case 127:
            return Convert.ToInt32(0);
        case 128:
            return Convert.ToInt32(1);
        case 129:
            return Convert.ToInt32((__getVar(3411) == 1) || (__getVar(3411) == 5));
        case 130:
            return Convert.ToInt32(__getVar(3411) == 11);
        case 131:
            return Convert.ToInt32(__getVar(3416) == 1);
        case 132:
            return Convert.ToInt32(__getVar(3414) == 7);
        case 133:
            return Convert.ToInt32(__getVar(3415) == 7);
        case 134:
            return Convert.ToInt32(__getVar(30389) == 1);
        case 135:
            return Convert.ToInt32(__getVar(3437) == 7);
        case 136:
            return Convert.ToInt32(__getVar(3438) == 7);
        case 137:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 138:
            return Convert.ToInt32(__getVar(30020) == 3401);
        case 139:
            return Convert.ToInt32(1);
        case 140:
            return Convert.ToInt32(__getVar(30400) == 0);
        case 141:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 142:
            // Gives 1 for any 30387 value below 5, including 0 and negatives, and 0 for 5 and
            // above.
            return Convert.ToInt32(__getVar(30387) < 5);
        case 143:
            return Convert.ToInt32(__getVar(30396) == 0);
        case 144:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 145:
            return Convert.ToInt32(__getVar(30396) == 0);
        case 146:
            return Convert.ToInt32(1);
        case 147:
            return Convert.ToInt32(1);
        case 148:
            return Convert.ToInt32(__getVar(3407) == 1);
        case 149:
            return Convert.ToInt32(0);
        case 150:
            return Convert.ToInt32(0);
        case 151:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 152:
            return Convert.ToInt32(__getVar(3414) == 8);
        case 153:
            return Convert.ToInt32(__getVar(30396) == 0);
        case 154:
            return Convert.ToInt32((__getVar(30025) & 512) != 0 || (__getVar(30025) & 1024) != 0);
        case 155:
            return Convert.ToInt32(__getVar(30396) == 0);
        case 156:
            return Convert.ToInt32(__getVar(3415) == 8);
        case 157:
            return Convert.ToInt32(0);
        case 158:
            return Convert.ToInt32(0);
        case 159:
            return Convert.ToInt32(1);
        case 160:
            return Convert.ToInt32(1);
        case 161:
            return Convert.ToInt32((__getVar(30025) & 256) != 0 || (__getVar(30025) & 16384) != 0);
        case 162:
            return Convert.ToInt32(__getVar(3414) == 8);
        case 163:
            return Convert.ToInt32(__getVar(30396) == 0);
        case 164:
            return Convert.ToInt32(!((__getVar(30025) & 512) == 0));
        case 165:
            return Convert.ToInt32(!((__getVar(30025) & 1024) == 0));
        case 166:
            return Convert.ToInt32(__getVar(3425) == 8);
        case 167:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 168:
            return Convert.ToInt32(__getVar(3425) == 8);
        case 169:
            // Cases 169 to 182 test 3429 and 3436 and interleave fixed results of 10, 7, 11 and 8.
            // 3429 = 11 gives 1 in case 169 and 0 in case 172, and 3429 = 10 reverses that.
            return Convert.ToInt32(__getVar(3429) == 11);
        case 170:
            return Convert.ToInt32(10);
        case 171:
            return Convert.ToInt32(7);
        case 172:
            return Convert.ToInt32(__getVar(3429) == 10);
        case 173:
            return Convert.ToInt32(11);
        case 174:
            return Convert.ToInt32(8);
        case 175:
            return Convert.ToInt32(__getVar(3436) == 8);
        case 176:
            return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 128) != 0);
        case 177:
            return Convert.ToInt32(__getVar(3436) == 8);
        case 178:
            return Convert.ToInt32(10);
        case 179:
            return Convert.ToInt32(7);
        case 180:
            return Convert.ToInt32(__getVar(3429) == 10);
        case 181:
            return Convert.ToInt32(11);
        case 182:
            return Convert.ToInt32(8);
        case 183:
            return Convert.ToInt32(__getVar(3441) == 8);
        case 184:
            return Convert.ToInt32(__getVar(3441) == 8);
        case 185:
            return Convert.ToInt32(!((__getVar(30025) & 256) == 0));
        case 186:
            return Convert.ToInt32((__getVar(30025) & 512) != 0 || (__getVar(30025) & 1024) != 0);
        case 187:
            return Convert.ToInt32(10);
        case 188:
            return Convert.ToInt32(7);
        case 189:
            // Cases 189 to 214 check variables 3426 to 3435 against 10, with 3426, 3429 and 3432
            // also checked against 11 and 4, and a fixed 4 follows each group. A stored value
            // other than 4, 10 or 11 makes every test in a group return 0.
            return Convert.ToInt32(__getVar(3426) == 10);
        case 190:
            return Convert.ToInt32(__getVar(3426) == 11);
        case 191:
            return Convert.ToInt32(__getVar(3426) == 4);
        case 192:
            return Convert.ToInt32(4);
        case 193:
            return Convert.ToInt32(__getVar(3427) == 10);
        case 194:
            return Convert.ToInt32(4);
        case 195:
            return Convert.ToInt32(__getVar(3428) == 10);
        case 196:
            return Convert.ToInt32(4);
        case 197:
            return Convert.ToInt32(__getVar(3429) == 10);
        case 198:
            return Convert.ToInt32(__getVar(3429) == 11);
        case 199:
            return Convert.ToInt32(__getVar(3429) == 4);
        case 200:
            return Convert.ToInt32(4);
        case 201:
            return Convert.ToInt32(__getVar(3430) == 10);
        case 202:
            return Convert.ToInt32(4);
        case 203:
            return Convert.ToInt32(__getVar(3431) == 10);
        case 204:
            return Convert.ToInt32(4);
        case 205:
            return Convert.ToInt32(__getVar(3432) == 10);
        case 206:
            return Convert.ToInt32(__getVar(3432) == 11);
        case 207:
            return Convert.ToInt32(__getVar(3432) == 4);
        case 208:
            return Convert.ToInt32(4);
        case 209:
            return Convert.ToInt32(__getVar(3433) == 10);
        case 210:
            return Convert.ToInt32(4);
        case 211:
            return Convert.ToInt32(__getVar(3434) == 10);
        case 212:
            return Convert.ToInt32(4);
        case 213:
            return Convert.ToInt32(__getVar(3435) == 10);
        case 214:
            return Convert.ToInt32(4);
        default:
            // Ids not listed above, including any beyond 214 or below 0, are answered by
            // BaseSceneEvaluator.EvaluateExpression and returned unchanged.
            return base.EvaluateExpression(expressionId);
        }
    }
}
