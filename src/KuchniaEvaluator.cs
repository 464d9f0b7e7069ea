/*
 * Turns a numeric expression id into an integer that the scene's caller reads either as a
 * true/false test (1 or 0) or as a plain number. EvaluateExpression is the only entry point. A
 * single switch picks the case: most cases read one or more stored variables through __getVar and
 * compare them with fixed numbers, a few add or subtract one, and some return a constant without
 * reading anything. The class keeps no fields, and no shown case writes a variable, so ids can be
 * asked in any order and repeated. Ids the switch does not list are passed on to
 * BaseSceneEvaluator.
 */
using System;
using UnityEngine;

/// <summary>
/// Overrides only EvaluateExpression. Every id from 0 to 472 is answered here, so the base class's
/// answers for those ids are never used through this type.
/// </summary>
public class KuchniaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Empty body. Any setup comes from the base class's parameterless constructor, which C# runs
    /// before this one.
    /// </summary>
    public KuchniaEvaluator()
    {
    }

    /// <summary>
    /// Condition cases return 1 or 0, because Convert.ToInt32(bool) maps true to 1 and false to 0.
    /// Numeric cases return the number unchanged. So a constant case that returns 1 looks exactly
    /// like a condition that holds, and the caller must already know which kind each id is.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        // Ids 0 to 472 are all listed with no gaps, and each case returns at once, so no case
        // falls through to the next. Many ids repeat the same test, such as 30174 == 1, and if a
        // shared test has to change, each copy must be edited on its own.
        switch (expressionId)
        {
            // Exact match only: variable 30020 must hold 1850. Any other value, including the 850
            // tested by id 40, gives 0.
            case 0:
                return Convert.ToInt32(__getVar(30020) == 1850);
            case 1:
                return Convert.ToInt32(__getVar(30277) == 0);
            case 2:
                return Convert.ToInt32(__getVar(30174) == 1);
            // Variable 803 is compared with 7 here and again at ids 32, 150, 152, 464 and 470, and
            // with 8 at ids 23 and 149, so at most one of those two values can be 1 at a time.
            case 3:
                return Convert.ToInt32(__getVar(803) == 7);
            case 4:
                return Convert.ToInt32(__getVar(30199) == 1);
            // Ids 5, 6 and 7 read nothing and always return 0, 1 and 1, whatever the stored state.
            case 5:
                return Convert.ToInt32(0);
            case 6:
                return Convert.ToInt32(1);
            case 7:
                return Convert.ToInt32(1);
            // Ids 8 to 14 test variables 30188 through 30194 for exactly 1 each, so a value of 2
            // still gives 0. The same seven tests recur as ids 64-70, 79-85, 88-94, 97-103,
            // 106-112 and 115-121.
            case 8:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 9:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 10:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 11:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 12:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 13:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 14:
                return Convert.ToInt32(__getVar(30194) == 1);
            // Ids 15 and 18 need the value 2 in 30168 and 30171. A stored 1 in either returns 0.
            case 15:
                return Convert.ToInt32(__getVar(30168) == 2);
            // Ids 16 and 20 return the bare numbers 4 and 7 rather than flags, and Convert.ToInt32
            // passes them through unchanged.
            case 16:
                return Convert.ToInt32(4);
            case 17:
                return Convert.ToInt32(0);
            case 18:
                return Convert.ToInt32(__getVar(30171) == 2);
            case 19:
                return Convert.ToInt32(1);
            case 20:
                return Convert.ToInt32(7);
            case 21:
                return Convert.ToInt32(0);
            // Ids 22 and 24 split variable 30169 into 0 and 1. A value such as 2 makes both return
            // 0, so a caller choosing between them gets neither.
            case 22:
                return Convert.ToInt32(__getVar(30169) == 0);
            case 23:
                return Convert.ToInt32(__getVar(803) == 8);
            case 24:
                return Convert.ToInt32(__getVar(30169) == 1);
            case 25:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 26:
                return Convert.ToInt32(__getVar(30199) == 1);
            case 27:
                return Convert.ToInt32(__getVar(30172) == 0);
            case 28:
                return Convert.ToInt32(1);
            case 29:
                return Convert.ToInt32(10);
            case 30:
                return Convert.ToInt32(10);
            case 31:
                return Convert.ToInt32(7);
            case 32:
                return Convert.ToInt32(__getVar(803) == 7);
            case 33:
                return Convert.ToInt32(__getVar(30169) == 1);
            case 34:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 35:
                return Convert.ToInt32(__getVar(30199) == 1);
            case 36:
                return Convert.ToInt32(8);
            // Variable 848 is tested for 8 here and at ids 41 and 157, and for 7 only at id 266.
            case 37:
                return Convert.ToInt32(__getVar(848) == 8);
            // Negated equality: returns 1 for every value of 30262 except 1, so 0, 2 and -1 all
            // give 1. Ids 389, 401, 410 and others require the same variable to be exactly 1.
            case 38:
                return Convert.ToInt32(!(__getVar(30262) == 1));
            case 39:
                return Convert.ToInt32(1);
            // Same variable as id 0, but matched against 850 instead of 1850. Ids 422 and 431 test
            // it for 844 and 642.
            case 40:
                return Convert.ToInt32(__getVar(30020) == 850);
            case 41:
                return Convert.ToInt32(__getVar(848) == 8);
            case 42:
                return Convert.ToInt32(7);
            case 43:
                return Convert.ToInt32(10);
            case 44:
                return Convert.ToInt32(5);
            case 45:
                return Convert.ToInt32(__getVar(849) == 5);
            case 46:
                return Convert.ToInt32(0);
            case 47:
                return Convert.ToInt32(4);
            case 48:
                return Convert.ToInt32(1);
            case 49:
                return Convert.ToInt32(0);
            case 50:
                return Convert.ToInt32(4);
            case 51:
                return Convert.ToInt32(1);
            // Ids 52 and 53 run the identical test on variable 829, so they always return the same
            // result. Id 166 tests 829 for 7.
            case 52:
                return Convert.ToInt32(__getVar(829) == 8);
            case 53:
                return Convert.ToInt32(__getVar(829) == 8);
            case 54:
                return Convert.ToInt32(10);
            case 55:
                return Convert.ToInt32(7);
            case 56:
                return Convert.ToInt32(1);
            case 57:
                return Convert.ToInt32(1);
            case 58:
                return Convert.ToInt32(10);
            case 59:
                return Convert.ToInt32(__getVar(844) == 10);
            case 60:
                return Convert.ToInt32(0);
            case 61:
                return Convert.ToInt32(4);
            case 62:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 63:
                return Convert.ToInt32(1);
            case 64:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 65:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 66:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 67:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 68:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 69:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 70:
                return Convert.ToInt32(__getVar(30194) == 1);
            // Two accepted values: returns 1 when 30185 is 0 or 2, and id 74 covers 1. For 0, 1
            // and 2, exactly one of the pair is 1, while 3 makes both 0. Id 143 accepts only 0.
            case 71:
                return Convert.ToInt32(__getVar(30185) == 0 || __getVar(30185) == 2);
            case 72:
                return Convert.ToInt32(__getVar(835) == 11);
            case 73:
                return Convert.ToInt32(1);
            case 74:
                return Convert.ToInt32(__getVar(30185) == 1);
            case 75:
                return Convert.ToInt32(2);
            case 76:
                return Convert.ToInt32(10);
            // Starts another copy of the block that begins with a 30182 == 0 test, follows with a
            // constant 1 (id 78), and ends with the seven 30188-30194 checks. Ids 86, 95, 104 and
            // 113 start the same block again.
            case 77:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 78:
                return Convert.ToInt32(1);
            case 79:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 80:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 81:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 82:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 83:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 84:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 85:
                return Convert.ToInt32(__getVar(30194) == 1);
            case 86:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 87:
                return Convert.ToInt32(1);
            case 88:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 89:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 90:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 91:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 92:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 93:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 94:
                return Convert.ToInt32(__getVar(30194) == 1);
            case 95:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 96:
                return Convert.ToInt32(1);
            case 97:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 98:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 99:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 100:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 101:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 102:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 103:
                return Convert.ToInt32(__getVar(30194) == 1);
            case 104:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 105:
                return Convert.ToInt32(1);
            case 106:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 107:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 108:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 109:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 110:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 111:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 112:
                return Convert.ToInt32(__getVar(30194) == 1);
            case 113:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 114:
                return Convert.ToInt32(1);
            case 115:
                return Convert.ToInt32(__getVar(30188) == 1);
            case 116:
                return Convert.ToInt32(__getVar(30189) == 1);
            case 117:
                return Convert.ToInt32(__getVar(30190) == 1);
            case 118:
                return Convert.ToInt32(__getVar(30191) == 1);
            case 119:
                return Convert.ToInt32(__getVar(30192) == 1);
            case 120:
                return Convert.ToInt32(__getVar(30193) == 1);
            case 121:
                return Convert.ToInt32(__getVar(30194) == 1);
            // Same test as id 169: variable 845 must be exactly 1.
            case 122:
                return Convert.ToInt32(__getVar(845) == 1);
            case 123:
                return Convert.ToInt32(__getVar(826) == 7);
            case 124:
                return Convert.ToInt32(4);
            case 125:
                return Convert.ToInt32(__getVar(826) == 8);
            case 126:
                return Convert.ToInt32(__getVar(30174) == 1);
            // Ids 127 and 129 test 868 and 867 for 8, while ids 137, 138, 140 and 141 test the
            // same two variables for 7.
            case 127:
                return Convert.ToInt32(__getVar(868) == 8);
            case 128:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 129:
                return Convert.ToInt32(__getVar(867) == 8);
            case 130:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 131:
                return Convert.ToInt32(__getVar(30174) == 1);
            // From id 130 to 136, the 30174 == 1 test alternates with a 30183 == 1 test. Each id
            // reads only its own variable.
            case 132:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 133:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 134:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 135:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 136:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 137:
                return Convert.ToInt32(__getVar(867) == 7);
            case 138:
                return Convert.ToInt32(__getVar(868) == 7);
            case 139:
                return Convert.ToInt32(__getVar(826) == 7);
            case 140:
                return Convert.ToInt32(__getVar(867) == 7);
            case 141:
                return Convert.ToInt32(__getVar(868) == 7);
            // Id 142 needs 804 to be exactly 1, and id 143 needs 30185 to be exactly 0.
            case 142:
                return Convert.ToInt32(__getVar(804) == 1);
            case 143:
                return Convert.ToInt32(__getVar(30185) == 0);
            case 144:
                return Convert.ToInt32(__getVar(827) == 8);
            // Ids 145 to 148 test four consecutive variables, 806 to 809, for 10. The larger block
            // from id 274 tests the same four for both 11 and 10.
            case 145:
                return Convert.ToInt32(__getVar(806) == 10);
            case 146:
                return Convert.ToInt32(__getVar(807) == 10);
            case 147:
                return Convert.ToInt32(__getVar(808) == 10);
            case 148:
                return Convert.ToInt32(__getVar(809) == 10);
            case 149:
                return Convert.ToInt32(__getVar(803) == 8);
            case 150:
                return Convert.ToInt32(__getVar(803) == 7);
            case 151:
                return Convert.ToInt32(__getVar(30199) == 1);
            case 152:
                return Convert.ToInt32(__getVar(803) == 7);
            case 153:
                return Convert.ToInt32(__getVar(30199) == 1);
            // Returns 1 unless both 803 is 7 and 30199 is 1, which are the separate tests at ids
            // 152 and 153. For example, 803 = 7 with 30199 = 0 gives 1, and 803 = 7 with 30199 = 1
            // gives 0.
            case 154:
                return Convert.ToInt32(__getVar(803) != 7 || !(__getVar(30199) == 1));
            // Variable 857 is compared with 10 here and with 11 at id 156, so a value such as 4
            // makes both 0.
            case 155:
                return Convert.ToInt32(__getVar(857) == 10);
            case 156:
                return Convert.ToInt32(__getVar(857) == 11);
            case 157:
                return Convert.ToInt32(__getVar(848) == 8);
            // Ids 158 to 160 compare 849 with 1, 5 and 4. At most one of them can return 1, and
            // any other value, such as 0, makes all three 0.
            case 158:
                return Convert.ToInt32(__getVar(849) == 1);
            case 159:
                return Convert.ToInt32(__getVar(849) == 5);
            case 160:
                return Convert.ToInt32(__getVar(849) == 4);
            case 161:
                return Convert.ToInt32(__getVar(850) == 10);
            case 162:
                return Convert.ToInt32(__getVar(861) == 10);
            case 163:
                return Convert.ToInt32(__getVar(862) == 10);
            case 164:
                return Convert.ToInt32(__getVar(863) == 10);
            case 165:
                return Convert.ToInt32(__getVar(828) == 1);
            case 166:
                return Convert.ToInt32(__getVar(829) == 7);
            case 167:
                return Convert.ToInt32(__getVar(829) == 8);
            case 168:
                return Convert.ToInt32(__getVar(844) == 10);
            case 169:
                return Convert.ToInt32(__getVar(845) == 1);
            // Each test of 30001 (ids 171, 192, 200, 204 and 216) comes right after a 30015 == 0
            // test (ids 170, 191, 199, 203 and 215). Id 181 checks 30015 == 1 instead. Each value
            // is returned by its own id, so combining them is left to the caller.
            case 170:
                return Convert.ToInt32(__getVar(30015) == 0);
            // Three accepted values: 2, 255 and 0 return 1. For example, 30001 = 7 returns 0 here
            // but 1 at id 192.
            case 171:
                return Convert.ToInt32(__getVar(30001) == 2 || __getVar(30001) == 255 || __getVar(30001) == 0);
            // The run 30174 == 1, 826 == 7, 868 == 7, then 30174 == 1, 826 == 7, 868 == 8, then
            // 30174 == 1, 826 == 8, and finally 30174 == 0 repeats at ids 182-190 and 206-214.
            case 172:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 173:
                return Convert.ToInt32(__getVar(826) == 7);
            case 174:
                return Convert.ToInt32(__getVar(868) == 7);
            case 175:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 176:
                return Convert.ToInt32(__getVar(826) == 7);
            case 177:
                return Convert.ToInt32(__getVar(868) == 8);
            case 178:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 179:
                return Convert.ToInt32(__getVar(826) == 8);
            case 180:
                return Convert.ToInt32(__getVar(30174) == 0);
            case 181:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 182:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 183:
                return Convert.ToInt32(__getVar(826) == 7);
            case 184:
                return Convert.ToInt32(__getVar(868) == 7);
            case 185:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 186:
                return Convert.ToInt32(__getVar(826) == 7);
            case 187:
                return Convert.ToInt32(__getVar(868) == 8);
            case 188:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 189:
                return Convert.ToInt32(__getVar(826) == 8);
            case 190:
                return Convert.ToInt32(__getVar(30174) == 0);
            case 191:
                return Convert.ToInt32(__getVar(30015) == 0);
            case 192:
                return Convert.ToInt32(__getVar(30001) == 7);
            case 193:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 194:
                return Convert.ToInt32(__getVar(826) == 7);
            case 195:
                return Convert.ToInt32(__getVar(868) == 7);
            case 196:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 197:
                return Convert.ToInt32(__getVar(826) == 7);
            case 198:
                return Convert.ToInt32(__getVar(868) == 8);
            case 199:
                return Convert.ToInt32(__getVar(30015) == 0);
            // Two accepted values, 20 or 17. Id 204 needs 18, and id 216 needs 12 or 13.
            case 200:
                return Convert.ToInt32(__getVar(30001) == 20 || __getVar(30001) == 17);
            case 201:
                return Convert.ToInt32(__getVar(868) == 7);
            case 202:
                return Convert.ToInt32(__getVar(868) == 8);
            case 203:
                return Convert.ToInt32(__getVar(30015) == 0);
            case 204:
                return Convert.ToInt32(__getVar(30001) == 18);
            case 205:
                return Convert.ToInt32(__getVar(30015) == 0);
            case 206:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 207:
                return Convert.ToInt32(__getVar(826) == 7);
            case 208:
                return Convert.ToInt32(__getVar(868) == 7);
            case 209:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 210:
                return Convert.ToInt32(__getVar(826) == 7);
            case 211:
                return Convert.ToInt32(__getVar(868) == 8);
            case 212:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 213:
                return Convert.ToInt32(__getVar(826) == 8);
            case 214:
                return Convert.ToInt32(__getVar(30174) == 0);
            case 215:
                return Convert.ToInt32(__getVar(30015) == 0);
            case 216:
                return Convert.ToInt32(__getVar(30001) == 12 || __getVar(30001) == 13);
            case 217:
                return Convert.ToInt32(__getVar(868) == 7);
            case 218:
                return Convert.ToInt32(__getVar(868) == 8);
            case 219:
                return Convert.ToInt32(__getVar(30181) == 1);
            case 220:
                return Convert.ToInt32(1);
            case 221:
                return Convert.ToInt32(0);
            case 222:
                return Convert.ToInt32(0);
            case 223:
                return Convert.ToInt32(0);
            case 224:
                return Convert.ToInt32(__getVar(30186) == 1);
            // The only test against 501. Variable 30187 must match it exactly.
            case 225:
                return Convert.ToInt32(__getVar(30187) == 501);
            case 226:
                return Convert.ToInt32(__getVar(826) == 7);
            case 227:
                return Convert.ToInt32(__getVar(826) == 8);
            case 228:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 229:
                return Convert.ToInt32(__getVar(826) == 7);
            case 230:
                return Convert.ToInt32(__getVar(826) == 8);
            case 231:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 232:
                return Convert.ToInt32(1);
            case 233:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 234:
                return Convert.ToInt32(1);
            case 235:
                return Convert.ToInt32(0);
            case 236:
                return Convert.ToInt32(0);
            case 237:
                return Convert.ToInt32(0);
            case 238:
                return Convert.ToInt32(1);
            // From here to id 265, variables 831 to 842 are compared with 10. Variables 832, 835,
            // 836 and 839 are also compared with 11 and with 4, and those three ids can never all
            // be 1 together. The constants 11 and 4 placed between them read no state.
            case 239:
                return Convert.ToInt32(__getVar(831) == 10);
            case 240:
                return Convert.ToInt32(11);
            case 241:
                return Convert.ToInt32(__getVar(832) == 10);
            case 242:
                return Convert.ToInt32(__getVar(832) == 11);
            case 243:
                return Convert.ToInt32(__getVar(832) == 4);
            case 244:
                return Convert.ToInt32(4);
            case 245:
                return Convert.ToInt32(__getVar(833) == 10);
            case 246:
                return Convert.ToInt32(11);
            case 247:
                return Convert.ToInt32(__getVar(834) == 10);
            case 248:
                return Convert.ToInt32(11);
            case 249:
                return Convert.ToInt32(__getVar(835) == 10);
            case 250:
                return Convert.ToInt32(__getVar(835) == 11);
            case 251:
                return Convert.ToInt32(__getVar(835) == 4);
            case 252:
                return Convert.ToInt32(4);
            case 253:
                return Convert.ToInt32(__getVar(836) == 10);
            case 254:
                return Convert.ToInt32(__getVar(836) == 11);
            case 255:
                return Convert.ToInt32(__getVar(836) == 4);
            case 256:
                return Convert.ToInt32(4);
            case 257:
                return Convert.ToInt32(__getVar(837) == 10);
            case 258:
                return Convert.ToInt32(4);
            case 259:
                return Convert.ToInt32(__getVar(838) == 10);
            case 260:
                return Convert.ToInt32(4);
            case 261:
                return Convert.ToInt32(__getVar(839) == 10);
            case 262:
                return Convert.ToInt32(__getVar(839) == 11);
            case 263:
                return Convert.ToInt32(__getVar(839) == 4);
            case 264:
                return Convert.ToInt32(4);
            case 265:
                return Convert.ToInt32(__getVar(840) == 10);
            // A 848 == 7 test sits inside the 840-842 run. The other tests of 848 are at ids 37,
            // 41 and 157.
            case 266:
                return Convert.ToInt32(__getVar(848) == 7);
            case 267:
                return Convert.ToInt32(11);
            case 268:
                return Convert.ToInt32(__getVar(841) == 10);
            case 269:
                return Convert.ToInt32(11);
            case 270:
                return Convert.ToInt32(__getVar(842) == 10);
            case 271:
                return Convert.ToInt32(4);
            case 272:
                return Convert.ToInt32(10);
            case 273:
                return Convert.ToInt32(10);
            // Ids 274 to 281 form a pattern that repeats for 807 (282-289), 808 (290-297) and 809
            // (298-305). The pattern tests the variable for 11, tests 30182 for 0, returns 10,
            // returns 30166 plus one, tests the variable for 10, tests 30182 again, returns 11,
            // and returns 30166 minus one.
            case 274:
                return Convert.ToInt32(__getVar(806) == 11);
            case 275:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 276:
                return Convert.ToInt32(10);
            // Computes but does not store anything; this method only reads 30166. With 30166 = 3,
            // the result is 4.
            case 277:
                return Convert.ToInt32(__getVar(30166) + 1);
            case 278:
                return Convert.ToInt32(__getVar(806) == 10);
            case 279:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 280:
                return Convert.ToInt32(11);
            // The value is not clamped here, so 30166 = 0 returns -1, and 30166 = 5 returns 4.
            case 281:
                return Convert.ToInt32(__getVar(30166) - 1);
            case 282:
                return Convert.ToInt32(__getVar(807) == 11);
            case 283:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 284:
                return Convert.ToInt32(10);
            case 285:
                return Convert.ToInt32(__getVar(30166) + 1);
            case 286:
                return Convert.ToInt32(__getVar(807) == 10);
            case 287:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 288:
                return Convert.ToInt32(11);
            case 289:
                return Convert.ToInt32(__getVar(30166) - 1);
            case 290:
                return Convert.ToInt32(__getVar(808) == 11);
            case 291:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 292:
                return Convert.ToInt32(10);
            case 293:
                return Convert.ToInt32(__getVar(30166) + 1);
            case 294:
                return Convert.ToInt32(__getVar(808) == 10);
            case 295:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 296:
                return Convert.ToInt32(11);
            case 297:
                return Convert.ToInt32(__getVar(30166) - 1);
            case 298:
                return Convert.ToInt32(__getVar(809) == 11);
            case 299:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 300:
                return Convert.ToInt32(10);
            case 301:
                return Convert.ToInt32(__getVar(30166) + 1);
            case 302:
                return Convert.ToInt32(__getVar(809) == 10);
            case 303:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 304:
                return Convert.ToInt32(11);
            case 305:
                return Convert.ToInt32(__getVar(30166) - 1);
            // Ids 306 to 371 are mostly triples of 30182 == 0, 30184 == 0 and a constant 1. Ids
            // 324 and 325 both test 30182 == 0, so from 325 on the triples start one id later
            // (325, 328, 331 and so on).
            case 306:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 307:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 308:
                return Convert.ToInt32(1);
            case 309:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 310:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 311:
                return Convert.ToInt32(1);
            case 312:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 313:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 314:
                return Convert.ToInt32(1);
            case 315:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 316:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 317:
                return Convert.ToInt32(1);
            case 318:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 319:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 320:
                return Convert.ToInt32(1);
            case 321:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 322:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 323:
                return Convert.ToInt32(1);
            case 324:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 325:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 326:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 327:
                return Convert.ToInt32(1);
            case 328:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 329:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 330:
                return Convert.ToInt32(1);
            case 331:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 332:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 333:
                return Convert.ToInt32(1);
            case 334:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 335:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 336:
                return Convert.ToInt32(1);
            case 337:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 338:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 339:
                return Convert.ToInt32(1);
            case 340:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 341:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 342:
                return Convert.ToInt32(1);
            case 343:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 344:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 345:
                return Convert.ToInt32(1);
            case 346:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 347:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 348:
                return Convert.ToInt32(1);
            case 349:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 350:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 351:
                return Convert.ToInt32(1);
            case 352:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 353:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 354:
                return Convert.ToInt32(1);
            case 355:
                return Convert.ToInt32(1);
            // Ids 356 to 359 test four consecutive variables, 30027 to 30030, each for exactly 1.
            // They sit between two runs of triples.
            case 356:
                return Convert.ToInt32(__getVar(30027) == 1);
            case 357:
                return Convert.ToInt32(__getVar(30028) == 1);
            case 358:
                return Convert.ToInt32(__getVar(30029) == 1);
            case 359:
                return Convert.ToInt32(__getVar(30030) == 1);
            case 360:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 361:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 362:
                return Convert.ToInt32(1);
            case 363:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 364:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 365:
                return Convert.ToInt32(1);
            case 366:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 367:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 368:
                return Convert.ToInt32(1);
            case 369:
                return Convert.ToInt32(__getVar(30182) == 0);
            case 370:
                return Convert.ToInt32(__getVar(30184) == 0);
            case 371:
                return Convert.ToInt32(1);
            case 372:
                return Convert.ToInt32(0);
            case 373:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 374:
                return Convert.ToInt32(1);
            case 375:
                return Convert.ToInt32(__getVar(30174) == 1);
            // Variable 30180 is tested for 0 here and for 1 at ids 381, 396 and 407, so a value of
            // 2 fails both forms.
            case 376:
                return Convert.ToInt32(__getVar(30180) == 0);
            case 377:
                return Convert.ToInt32(1);
            case 378:
                return Convert.ToInt32(__getVar(30183) == 1);
            // Returns 1 if any of 30011, 30012 or 30013 is 1. For example, 0, 1, 0 gives 1, and 0,
            // 2, 0 gives 0.
            case 379:
                return Convert.ToInt32(__getVar(30011) == 1 || __getVar(30012) == 1 || __getVar(30013) == 1);
            // Returns 1 only when all three are nonzero, so 1, 2, 2 passes and 1, 0, 2 fails. This
            // is a looser rule than all three being 1, which is what id 405 reverses.
            case 380:
                return Convert.ToInt32(__getVar(30011) != 0 && __getVar(30012) != 0 && __getVar(30013) != 0);
            case 381:
                return Convert.ToInt32(__getVar(30180) == 1);
            case 382:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 383:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 384:
                return Convert.ToInt32(__getVar(826) == 8);
            case 385:
                return Convert.ToInt32(10);
            case 386:
                return Convert.ToInt32(7);
            case 387:
                return Convert.ToInt32(7);
            case 388:
                return Convert.ToInt32(10);
            // Both parts must hold: 30262 exactly 1 and 850 exactly 11. The same test appears at
            // ids 401, 410, 415, 424 and 433, and id 442 adds 30196 == 1.
            case 389:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 390:
                return Convert.ToInt32(1);
            case 391:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 392:
                return Convert.ToInt32(__getVar(30179) == 0);
            // Ids 393 to 395 test 30011, 30012 and 30013 for 2 one at a time. Id 406 returns 1
            // exactly when all three of these return 0.
            case 393:
                return Convert.ToInt32(__getVar(30011) == 2);
            case 394:
                return Convert.ToInt32(__getVar(30012) == 2);
            case 395:
                return Convert.ToInt32(__getVar(30013) == 2);
            case 396:
                return Convert.ToInt32(__getVar(30180) == 1);
            case 397:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 398:
                return Convert.ToInt32(__getVar(868) == 8);
            case 399:
                return Convert.ToInt32(10);
            case 400:
                return Convert.ToInt32(7);
            case 401:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 402:
                return Convert.ToInt32(1);
            case 403:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 404:
                return Convert.ToInt32(__getVar(30179) == 0);
            // Returns 0 only when 30011, 30012 and 30013 are all 1, and 1 otherwise, so 1, 1, 2
            // gives 1. The mixed != and !(==) forms mean the same thing.
            case 405:
                return Convert.ToInt32(__getVar(30011) != 1 || __getVar(30012) != 1 || !(__getVar(30013) == 1));
            // Returns 1 only when none of the three is 2. For example, 0, 1, 1 gives 1, and 0, 2,
            // 1 gives 0.
            case 406:
                return Convert.ToInt32(__getVar(30011) != 2 && __getVar(30012) != 2 && !(__getVar(30013) == 2));
            case 407:
                return Convert.ToInt32(__getVar(30180) == 1);
            case 408:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 409:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 410:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 411:
                return Convert.ToInt32(1);
            case 412:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 413:
                return Convert.ToInt32(__getVar(30179) == 0);
            case 414:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 415:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 416:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 417:
                return Convert.ToInt32(1);
            case 418:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 419:
                return Convert.ToInt32(__getVar(30179) == 0);
            case 420:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 421:
                return Convert.ToInt32(__getVar(30174) == 1);
            // Ids 422-430 and 431-439 are parallel runs that differ only in the value 30020 must
            // match, 844 versus 642. Each run then tests 30196 for 1, tests the 30262/850 pair,
            // tests 30183, returns 30179 plus one, tests 30179 for 2, and returns the constants 0
            // and 13.
            case 422:
                return Convert.ToInt32(__getVar(30020) == 844);
            case 423:
                return Convert.ToInt32(__getVar(30196) == 1);
            case 424:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 425:
                return Convert.ToInt32(__getVar(30183) == 1);
            // Only a computed value. With 30179 = 1 it returns 2, the value id 427 checks for, but
            // id 427 reads the stored variable, not this result.
            case 426:
                return Convert.ToInt32(__getVar(30179) + 1);
            case 427:
                return Convert.ToInt32(__getVar(30179) == 2);
            case 428:
                return Convert.ToInt32(0);
            case 429:
                return Convert.ToInt32(13);
            case 430:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 431:
                return Convert.ToInt32(__getVar(30020) == 642);
            case 432:
                return Convert.ToInt32(__getVar(30196) == 1);
            case 433:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11);
            case 434:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 435:
                return Convert.ToInt32(__getVar(30179) + 1);
            case 436:
                return Convert.ToInt32(__getVar(30179) == 2);
            case 437:
                return Convert.ToInt32(0);
            case 438:
                return Convert.ToInt32(13);
            case 439:
                return Convert.ToInt32(__getVar(30183) == 1);
            // Since && binds tighter than ||, this reads as: 30020 is neither 642 nor 844, or
            // 30262 is 0, or 30196 is 0. With 30020 = 642, 30262 = 1 and 30196 = 1 it gives 0, and
            // changing 30196 to 0 gives 1. With 30262 = 2 it also gives 0, even though id 433 is 0
            // as well.
            case 440:
                return Convert.ToInt32(__getVar(30020) != 642 && __getVar(30020) != 844 || __getVar(30262) == 0 || __getVar(30196) == 0);
            case 441:
                return Convert.ToInt32(__getVar(30183) == 1);
            // All three must hold: 30262 is 1, 850 is 11 and 30196 is 1. Any one failing gives 0.
            case 442:
                return Convert.ToInt32(__getVar(30262) == 1 && __getVar(850) == 11 && __getVar(30196) == 1);
            case 443:
                return Convert.ToInt32(__getVar(30183) == 1);
            case 444:
                return Convert.ToInt32(__getVar(30179) == 0);
            // Ids 445-448, 449-452 and 453-456 each test one of 873, 871 and 872 for 8, then test
            // 30174 for 1, then return two numbers. The first number is always 10, and the second
            // is 7, 24 and 7.
            case 445:
                return Convert.ToInt32(__getVar(873) == 8);
            case 446:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 447:
                return Convert.ToInt32(10);
            case 448:
                return Convert.ToInt32(7);
            case 449:
                return Convert.ToInt32(__getVar(871) == 8);
            case 450:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 451:
                return Convert.ToInt32(10);
            case 452:
                return Convert.ToInt32(24);
            case 453:
                return Convert.ToInt32(__getVar(872) == 8);
            case 454:
                return Convert.ToInt32(__getVar(30174) == 1);
            case 455:
                return Convert.ToInt32(10);
            case 456:
                return Convert.ToInt32(7);
            // Variable 30198 is tested only here, and only for 0.
            case 457:
                return Convert.ToInt32(__getVar(30198) == 0);
            case 458:
                return Convert.ToInt32(1);
            case 459:
                return Convert.ToInt32(0);
            // With 30195 = 9 this returns 10, the threshold id 461 checks. Id 461 reads the stored
            // value, not this result, so it stays 0 until 30195 itself reaches 10.
            case 460:
                return Convert.ToInt32(__getVar(30195) + 1);
            // Uses >= rather than ==, so 10, 11 and any larger value all return 1. Ids 471 and 472
            // repeat this pair.
            case 461:
                return Convert.ToInt32((__getVar(30195) >= 10));
            // The opposite value to ids 4, 26, 35, 151 and 153, which need 30199 to be 1. A stored
            // 2 fails both forms.
            case 462:
                return Convert.ToInt32(__getVar(30199) == 0);
            case 463:
                return Convert.ToInt32(1);
            case 464:
                return Convert.ToInt32(__getVar(803) == 7);
            case 465:
                return Convert.ToInt32(__getVar(30172) == 0);
            case 466:
                return Convert.ToInt32(1);
            case 467:
                return Convert.ToInt32(10);
            case 468:
                return Convert.ToInt32(10);
            case 469:
                return Convert.ToInt32(0);
            case 470:
                return Convert.ToInt32(__getVar(803) == 7);
            case 471:
                return Convert.ToInt32(__getVar(30195) + 1);
            case 472:
                return Convert.ToInt32((__getVar(30195) >= 10));
            // Every id outside 0 to 472, including negative ones, is passed to the base class
            // unchanged, and its result is returned as is.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
