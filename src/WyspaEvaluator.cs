/*
 * Returns, for each expression number of one scene, an int built from values read through the
 * inherited __getVar. The result is either a comparison turned into 1 or 0, a fixed number, or a
 * computed value such as a reading plus one or the sum of two readings. Nothing here writes a
 * variable or keeps state, so each call reflects current readings and evaluation order never
 * changes a result. Many numbers run the same check; for example, 30308 equal to 3 appears under
 * cases 5, 11, 17, 193, 196 and 270, so changing one copy leaves the others as they were. Unknown
 * numbers fall through to the base class.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WyspaEvaluator : BaseSceneEvaluator
{
    public WyspaEvaluator () : base()
    {
    }

    /// <summary>
    /// A single switch picks one return per number. Convert.ToInt32 maps a true comparison to 1 and
    /// a false one to 0, and passes plain ints through unchanged, so flags and numbers share one
    /// int result.
    /// </summary>
    public override int EvaluateExpression (int expressionId)
    {
        switch (expressionId)
        {
            // Cases 0 and 1 test 30015 with opposite operators, so for any reading exactly one of
            // them gives 1. A reading of 1 gives 0 and 1; a reading of 0 or 2 gives 1 and 0.
            case 0:
                return Convert.ToInt32 (__getVar (30015) != 1);
            case 1:
                return Convert.ToInt32 (__getVar (30015) == 1);
            // Either comparison passing gives 1, so 30308 reading 3 or 4 gives 1 and a reading of
            // 0, 1 or 2 gives 0. Cases 5, 10, 11 and 12 test 3 and 4 one at a time, so for a
            // reading of 3, cases 2 and 5 both give 1 while case 10 gives 0.
            case 2:
                return Convert.ToInt32 (__getVar (30308) == 3 || __getVar (30308) == 4);
            case 3:
                return Convert.ToInt32 (__getVar (30308) == 0);
            case 4:
                return Convert.ToInt32 (__getVar (30330) == 1);
            case 5:
                return Convert.ToInt32 (__getVar (30308) == 3);
            // 30010 is matched against 16, the same number case 23 returns as a constant. A
            // reading of 15 or 17 gives 0.
            case 6:
                return Convert.ToInt32 (__getVar (30010) == 16);
            case 7:
                return Convert.ToInt32 (1);
            case 8:
                return Convert.ToInt32 (4);
            // Gives 1 only for a reading of exactly 0 on 30441; the identical test recurs under
            // cases 16 and 274.
            case 9:
                return Convert.ToInt32 (__getVar (30441) == 0);
            case 10:
                return Convert.ToInt32 (__getVar (30308) == 4);
            case 11:
                return Convert.ToInt32 (__getVar (30308) == 3);
            case 12:
                return Convert.ToInt32 (__getVar (30308) == 4);
            case 13:
                return Convert.ToInt32 (__getVar (30010) == 16);
            case 14:
                return Convert.ToInt32 (1);
            case 15:
                return Convert.ToInt32 (3);
            case 16:
                return Convert.ToInt32 (__getVar (30441) == 0);
            case 17:
                return Convert.ToInt32 (__getVar (30308) == 3);
            case 18:
                return Convert.ToInt32 (1);
            case 19:
                return Convert.ToInt32 (0);
            case 20:
                return Convert.ToInt32 (0);
            // Cases 21 and 25 are complements on 30307. A reading of 1 gives 1 here and 0 there,
            // and any other reading gives the reverse.
            case 21:
                return Convert.ToInt32 (__getVar (30307) == 1);
            case 22:
                return Convert.ToInt32 (__getVar (30032) == 0);
            case 23:
                return Convert.ToInt32 (16);
            case 24:
                return Convert.ToInt32 (4);
            case 25:
                return Convert.ToInt32 (__getVar (30307) != 1);
            // Cases 26 to 28 each test 2425 against one value: 7, 8 or 4. At most one of them can
            // give 1 for a single reading, and a reading such as 0 gives 0 for all three.
            case 26:
                return Convert.ToInt32 (__getVar (2425) == 7);
            case 27:
                return Convert.ToInt32 (__getVar (2425) == 8);
            case 28:
                return Convert.ToInt32 (__getVar (2425) == 4);
            case 29:
                return Convert.ToInt32 (__getVar (30314) == 1);
            // Cases 30, 35 and 59 read 30316 three ways: below 4, the reading plus one, and above
            // 0. A reading of 3 gives 1, 4 and 1; a reading of 4 gives 0, 5 and 1; a reading of 0
            // gives 1, 1 and 0.
            case 30:
                return Convert.ToInt32 (__getVar (30316) < 4);
            // Cases 31 and 32 split 30311 into readings of 0 and 1; any other reading makes both
            // give 0.
            case 31:
                return Convert.ToInt32 (__getVar (30311) == 0);
            case 32:
                return Convert.ToInt32 (__getVar (30311) == 1);
            case 33:
                return Convert.ToInt32 (__getVar (30314) == 1);
            // Compares 30020 for equality with 2406. Case 250 runs the same test against 2423, so
            // at most one of the two gives 1 for a single reading.
            case 34:
                return Convert.ToInt32 (__getVar (30020) == 2406);
            case 35:
                return Convert.ToInt32 (__getVar (30316) + 1);
            case 36:
                return Convert.ToInt32 (0);
            // Cases 37 to 56 repeat one five-case block for 2407, 2410, 2409 and 2408, in that
            // order. Each block tests the variable for 4, tests 30319 for 0, then returns the
            // constants 1, 3 and 1. The 30319 test is identical under cases 38, 43, 48 and 53, so
            // all four give the same result for one reading.
            case 37:
                return Convert.ToInt32 (__getVar (2407) == 4);
            case 38:
                return Convert.ToInt32 (__getVar (30319) == 0);
            case 39:
                return Convert.ToInt32 (1);
            case 40:
                return Convert.ToInt32 (3);
            case 41:
                return Convert.ToInt32 (1);
            case 42:
                return Convert.ToInt32 (__getVar (2410) == 4);
            case 43:
                return Convert.ToInt32 (__getVar (30319) == 0);
            case 44:
                return Convert.ToInt32 (1);
            case 45:
                return Convert.ToInt32 (3);
            case 46:
                return Convert.ToInt32 (1);
            case 47:
                return Convert.ToInt32 (__getVar (2409) == 4);
            case 48:
                return Convert.ToInt32 (__getVar (30319) == 0);
            case 49:
                return Convert.ToInt32 (1);
            case 50:
                return Convert.ToInt32 (3);
            case 51:
                return Convert.ToInt32 (1);
            case 52:
                return Convert.ToInt32 (__getVar (2408) == 4);
            case 53:
                return Convert.ToInt32 (__getVar (30319) == 0);
            case 54:
                return Convert.ToInt32 (1);
            case 55:
                return Convert.ToInt32 (3);
            case 56:
                return Convert.ToInt32 (1);
            case 57:
                return Convert.ToInt32 (7);
            case 58:
                return Convert.ToInt32 (__getVar (30314) == 1);
            case 59:
                return Convert.ToInt32 (__getVar (30316) > 0);
            // Cases 60 to 64 test 30317 against each of 0 to 4. Exactly one gives 1 when the
            // reading lies in 0 to 4, and none does for a reading such as 5 or -1.
            case 60:
                return Convert.ToInt32 (__getVar (30317) == 0);
            case 61:
                return Convert.ToInt32 (__getVar (30317) == 1);
            case 62:
                return Convert.ToInt32 (__getVar (30317) == 2);
            case 63:
                return Convert.ToInt32 (__getVar (30317) == 3);
            case 64:
                return Convert.ToInt32 (__getVar (30317) == 4);
            // From here to case 179, 2404 and 2405 are each tested against 10 or 11, one variable
            // per case, in all four pairings of those values. Each pairing is followed by
            // constants drawn from 0 or 1, 8 and 7. Between these groups, 2419, 2418, 2417, 2416,
            // 2415 and 2414 are each tested against 7 and then against 8.
            case 65:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 66:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 67:
                return Convert.ToInt32 (0);
            case 68:
                return Convert.ToInt32 (8);
            case 69:
                return Convert.ToInt32 (7);
            case 70:
                return Convert.ToInt32 (7);
            // Cases 71 and 72 test 2419 against 7 and 8. A reading of 7 gives 1 and 0, a reading
            // of 8 gives 0 and 1, and any other reading gives 0 and 0.
            case 71:
                return Convert.ToInt32 (__getVar (2419) == 7);
            case 72:
                return Convert.ToInt32 (__getVar (2419) == 8);
            // With 2404 reading 10 and 2405 reading 11, this pair gives 1 and 1, cases 79 and 80
            // give 0 and 0, and cases 85 and 86 give 0 and 1. A reading other than 10 or 11 on
            // either variable makes every test on that variable give 0.
            case 73:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 74:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 75:
                return Convert.ToInt32 (0);
            case 76:
                return Convert.ToInt32 (1);
            case 77:
                return Convert.ToInt32 (8);
            case 78:
                return Convert.ToInt32 (7);
            case 79:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 80:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 81:
                return Convert.ToInt32 (0);
            case 82:
                return Convert.ToInt32 (8);
            case 83:
                return Convert.ToInt32 (7);
            case 84:
                return Convert.ToInt32 (7);
            case 85:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 86:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 87:
                return Convert.ToInt32 (0);
            case 88:
                return Convert.ToInt32 (8);
            case 89:
                return Convert.ToInt32 (7);
            case 90:
                return Convert.ToInt32 (7);
            case 91:
                return Convert.ToInt32 (__getVar (2418) == 7);
            case 92:
                return Convert.ToInt32 (__getVar (2418) == 8);
            case 93:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 94:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 95:
                return Convert.ToInt32 (1);
            case 96:
                return Convert.ToInt32 (8);
            case 97:
                return Convert.ToInt32 (7);
            case 98:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 99:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 100:
                return Convert.ToInt32 (8);
            case 101:
                return Convert.ToInt32 (7);
            case 102:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 103:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 104:
                return Convert.ToInt32 (1);
            case 105:
                return Convert.ToInt32 (8);
            case 106:
                return Convert.ToInt32 (7);
            case 107:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 108:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 109:
                return Convert.ToInt32 (1);
            case 110:
                return Convert.ToInt32 (8);
            case 111:
                return Convert.ToInt32 (7);
            case 112:
                return Convert.ToInt32 (__getVar (2417) == 7);
            case 113:
                return Convert.ToInt32 (__getVar (2417) == 8);
            case 114:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 115:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 116:
                return Convert.ToInt32 (8);
            case 117:
                return Convert.ToInt32 (7);
            case 118:
                return Convert.ToInt32 (7);
            case 119:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 120:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 121:
                return Convert.ToInt32 (8);
            case 122:
                return Convert.ToInt32 (7);
            case 123:
                return Convert.ToInt32 (1);
            case 124:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 125:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 126:
                return Convert.ToInt32 (1);
            case 127:
                return Convert.ToInt32 (8);
            case 128:
                return Convert.ToInt32 (7);
            case 129:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 130:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 131:
                return Convert.ToInt32 (8);
            case 132:
                return Convert.ToInt32 (7);
            case 133:
                return Convert.ToInt32 (7);
            case 134:
                return Convert.ToInt32 (__getVar (2416) == 7);
            case 135:
                return Convert.ToInt32 (__getVar (2416) == 8);
            case 136:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 137:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 138:
                return Convert.ToInt32 (0);
            case 139:
                return Convert.ToInt32 (8);
            case 140:
                return Convert.ToInt32 (7);
            case 141:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 142:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 143:
                return Convert.ToInt32 (0);
            case 144:
                return Convert.ToInt32 (8);
            case 145:
                return Convert.ToInt32 (7);
            case 146:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 147:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 148:
                return Convert.ToInt32 (0);
            case 149:
                return Convert.ToInt32 (8);
            case 150:
                return Convert.ToInt32 (7);
            case 151:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 152:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 153:
                return Convert.ToInt32 (0);
            case 154:
                return Convert.ToInt32 (8);
            case 155:
                return Convert.ToInt32 (7);
            case 156:
                return Convert.ToInt32 (__getVar (2415) == 7);
            case 157:
                return Convert.ToInt32 (__getVar (2415) == 8);
            case 158:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 159:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 160:
                return Convert.ToInt32 (8);
            case 161:
                return Convert.ToInt32 (8);
            case 162:
                return Convert.ToInt32 (7);
            case 163:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 164:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 165:
                return Convert.ToInt32 (1);
            case 166:
                return Convert.ToInt32 (8);
            case 167:
                return Convert.ToInt32 (8);
            case 168:
                return Convert.ToInt32 (7);
            case 169:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 170:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 171:
                return Convert.ToInt32 (8);
            case 172:
                return Convert.ToInt32 (8);
            case 173:
                return Convert.ToInt32 (7);
            case 174:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 175:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 176:
                return Convert.ToInt32 (1);
            case 177:
                return Convert.ToInt32 (8);
            case 178:
                return Convert.ToInt32 (8);
            case 179:
                return Convert.ToInt32 (7);
            case 180:
                return Convert.ToInt32 (__getVar (2414) == 7);
            // This is the same test as case 1, placed between the two 2414 checks, so it gives 1
            // exactly when case 1 does.
            case 181:
                return Convert.ToInt32 (__getVar (30015) == 1);
            case 182:
                return Convert.ToInt32 (__getVar (2414) == 8);
            // Cases 183 to 198 test 2404 and 2405 singly rather than in pairs. They are
            // interleaved with 30312 equal to 1, 30308 equal to 3, and the constants 10 and 11. If
            // 2404 reads 11, cases 184 and 186 give 1 while cases 183 and 189 give 0.
            case 183:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 184:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 185:
                return Convert.ToInt32 (__getVar (30312) == 1);
            case 186:
                return Convert.ToInt32 (__getVar (2404) == 11);
            case 187:
                return Convert.ToInt32 (10);
            case 188:
                return Convert.ToInt32 (__getVar (30312) == 1);
            case 189:
                return Convert.ToInt32 (__getVar (2404) == 10);
            case 190:
                return Convert.ToInt32 (11);
            case 191:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 192:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 193:
                return Convert.ToInt32 (__getVar (30308) == 3);
            case 194:
                return Convert.ToInt32 (__getVar (2405) == 11);
            case 195:
                return Convert.ToInt32 (10);
            case 196:
                return Convert.ToInt32 (__getVar (30308) == 3);
            case 197:
                return Convert.ToInt32 (__getVar (2405) == 10);
            case 198:
                return Convert.ToInt32 (11);
            case 199:
                return Convert.ToInt32 (1);
            case 200:
                return Convert.ToInt32 (4);
            // Cases 201 to 218 give each of 2407, 2408, 2409 and 2410 two tests, equal to 1 and
            // equal to 3 or 4, with nearby cases returning the constants 1 and 4. The two tests
            // never both give 1: a reading of 3 or 4 gives 0 and 1, a reading of 1 gives 1 and 0,
            // and a reading of 0 or 2 gives 0 and 0.
            case 201:
                return Convert.ToInt32 (__getVar (2407) == 1);
            case 202:
                return Convert.ToInt32 (__getVar (2407) == 4 || __getVar (2407) == 3);
            case 203:
                return Convert.ToInt32 (__getVar (30315) == 1);
            case 204:
                return Convert.ToInt32 (1);
            case 205:
                return Convert.ToInt32 (4);
            case 206:
                return Convert.ToInt32 (__getVar (30314) == 1);
            case 207:
                return Convert.ToInt32 (__getVar (2408) == 1);
            case 208:
                return Convert.ToInt32 (__getVar (2408) == 4 || __getVar (2408) == 3);
            // Cases 209 and 210 test 30308 for 1 and 30309 for 0. The same pair recurs at cases
            // 279 and 280, four times across cases 310 to 317, and at cases 321 and 322, and every
            // copy gives the same result for the same readings.
            case 209:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 210:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 211:
                return Convert.ToInt32 (1);
            case 212:
                return Convert.ToInt32 (4);
            case 213:
                return Convert.ToInt32 (__getVar (2409) == 1);
            case 214:
                return Convert.ToInt32 (__getVar (2409) == 4 || __getVar (2409) == 3);
            case 215:
                return Convert.ToInt32 (1);
            case 216:
                return Convert.ToInt32 (4);
            case 217:
                return Convert.ToInt32 (__getVar (2410) == 1);
            case 218:
                return Convert.ToInt32 (__getVar (2410) == 4 || __getVar (2410) == 3);
            // Case 219 tests 30303 for 1, a reading that case 261 also accepts and case 258
            // rejects.
            case 219:
                return Convert.ToInt32 (__getVar (30303) == 1);
            case 220:
                return Convert.ToInt32 (24);
            // Cases 220 to 249 repeat one block for each of 2420, 2421 and 2422. Each block holds
            // the constant 24, two tests of 30300 below 3, the variable equal to 1 and then to 24,
            // the constants 1 and 4, 30300 plus one, and 30300 at least 3. With 30300 reading 2,
            // the two below-3 tests, the plus-one and the at-least-3 test give 1, 1, 3 and 0. A
            // reading of 3 gives 0, 0, 4 and 1, since below 3 and at least 3 always split every
            // reading.
            case 221:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 222:
                return Convert.ToInt32 (__getVar (2420) == 1);
            case 223:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 224:
                return Convert.ToInt32 (__getVar (2420) == 24);
            case 225:
                return Convert.ToInt32 (1);
            case 226:
                return Convert.ToInt32 (4);
            case 227:
                return Convert.ToInt32 (__getVar (30300) + 1);
            case 228:
                return Convert.ToInt32 (__getVar (30300) >= 3);
            // Cases 229 to 231 test each of 2420, 2421 and 2422 for 24 separately, so any number
            // of them, up to all three, can give 1 at once.
            case 229:
                return Convert.ToInt32 (__getVar (2420) == 24);
            case 230:
                return Convert.ToInt32 (__getVar (2421) == 24);
            case 231:
                return Convert.ToInt32 (__getVar (2422) == 24);
            case 232:
                return Convert.ToInt32 (24);
            case 233:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 234:
                return Convert.ToInt32 (__getVar (2421) == 1);
            case 235:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 236:
                return Convert.ToInt32 (__getVar (2421) == 24);
            case 237:
                return Convert.ToInt32 (1);
            case 238:
                return Convert.ToInt32 (4);
            case 239:
                return Convert.ToInt32 (__getVar (30300) + 1);
            case 240:
                return Convert.ToInt32 (__getVar (30300) >= 3);
            case 241:
                return Convert.ToInt32 (24);
            case 242:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 243:
                return Convert.ToInt32 (__getVar (2422) == 1);
            case 244:
                return Convert.ToInt32 (__getVar (30300) < 3);
            case 245:
                return Convert.ToInt32 (__getVar (2422) == 24);
            case 246:
                return Convert.ToInt32 (1);
            case 247:
                return Convert.ToInt32 (4);
            case 248:
                return Convert.ToInt32 (__getVar (30300) + 1);
            case 249:
                return Convert.ToInt32 (__getVar (30300) >= 3);
            case 250:
                return Convert.ToInt32 (__getVar (30020) == 2423);
            // Returns a sum of two readings rather than a flag: 30299 reading 1 and 30300 reading
            // 2 give 3, and both reading 0 give 0.
            case 251:
                return Convert.ToInt32 (__getVar (30299) + __getVar (30300));
            case 252:
                return Convert.ToInt32 (0);
            // Cases 253 to 259 test 30299 for below 3, for each of 2, 1, 0 and 3, and for at least
            // 3. Cases 253 and 259 are complements, so a reading of 2 gives 1 and 0 for them while
            // a reading of 3 gives 0 and 1.
            case 253:
                return Convert.ToInt32 (__getVar (30299) < 3);
            case 254:
                return Convert.ToInt32 (__getVar (30299) == 2);
            case 255:
                return Convert.ToInt32 (__getVar (30299) == 1);
            case 256:
                return Convert.ToInt32 (__getVar (30299) == 0);
            case 257:
                return Convert.ToInt32 (__getVar (30299) == 3);
            // Cases 258 and 261 split 30303 into 2 to 4 and 0 to 1; a reading of 5 or one below 0
            // makes both give 0.
            case 258:
                return Convert.ToInt32 (__getVar (30303) == 2 || __getVar (30303) == 3 || __getVar (30303) == 4);
            case 259:
                return Convert.ToInt32 (__getVar (30299) >= 3);
            // Cases 260 and 285 test 30302 for 0 and for 1, so a reading of 2 gives 0 for both.
            case 260:
                return Convert.ToInt32 (__getVar (30302) == 0);
            case 261:
                return Convert.ToInt32 (__getVar (30303) == 0 || __getVar (30303) == 1);
            // Cases 262 to 267 return the fixed run 2, 18, 11, 1, 1, 0, repeated at cases 298 to
            // 303. The run 2, 19, 10, 0 appears at cases 288 to 291 and again at 306 to 309.
            case 262:
                return Convert.ToInt32 (2);
            case 263:
                return Convert.ToInt32 (18);
            case 264:
                return Convert.ToInt32 (11);
            case 265:
                return Convert.ToInt32 (1);
            case 266:
                return Convert.ToInt32 (1);
            case 267:
                return Convert.ToInt32 (0);
            case 268:
                return Convert.ToInt32 (__getVar (30308) == 4);
            case 269:
                return Convert.ToInt32 (4);
            // Cases 270 to 274 run the same sequence as cases 5 to 9, so for the same readings
            // each gives the same value as its counterpart.
            case 270:
                return Convert.ToInt32 (__getVar (30308) == 3);
            case 271:
                return Convert.ToInt32 (__getVar (30010) == 16);
            case 272:
                return Convert.ToInt32 (1);
            case 273:
                return Convert.ToInt32 (4);
            case 274:
                return Convert.ToInt32 (__getVar (30441) == 0);
            case 275:
                return Convert.ToInt32 (4);
            // Cases 276 and 277 test 2431 for 1 and for 4; a reading of any other value makes both
            // give 0.
            case 276:
                return Convert.ToInt32 (__getVar (2431) == 1);
            case 277:
                return Convert.ToInt32 (__getVar (2431) == 4);
            // 30310 is tested for 0 by cases 278, 283 and 318 in identical form, and for 1 by
            // cases 284 and 323. A reading of 2 makes all of them give 0.
            case 278:
                return Convert.ToInt32 (__getVar (30310) == 0);
            case 279:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 280:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 281:
                return Convert.ToInt32 (1);
            case 282:
                return Convert.ToInt32 (0);
            case 283:
                return Convert.ToInt32 (__getVar (30310) == 0);
            case 284:
                return Convert.ToInt32 (__getVar (30310) == 1);
            case 285:
                return Convert.ToInt32 (__getVar (30302) == 1);
            case 286:
                return Convert.ToInt32 (1);
            case 287:
                return Convert.ToInt32 (3);
            case 288:
                return Convert.ToInt32 (2);
            case 289:
                return Convert.ToInt32 (19);
            case 290:
                return Convert.ToInt32 (10);
            case 291:
                return Convert.ToInt32 (0);
            // Cases 292 to 305 pair the same 30015 equal to 1 test with 2424 equal to 10, 11, 18
            // and 19 in turn. At most one of the 2424 tests gives 1 for a single reading.
            case 292:
                return Convert.ToInt32 (__getVar (30015) == 1);
            case 293:
                return Convert.ToInt32 (__getVar (2424) == 10);
            case 294:
                return Convert.ToInt32 (__getVar (30015) == 1);
            case 295:
                return Convert.ToInt32 (__getVar (2424) == 11);
            case 296:
                return Convert.ToInt32 (__getVar (30015) == 1);
            case 297:
                return Convert.ToInt32 (__getVar (2424) == 18);
            case 298:
                return Convert.ToInt32 (2);
            case 299:
                return Convert.ToInt32 (18);
            case 300:
                return Convert.ToInt32 (11);
            case 301:
                return Convert.ToInt32 (1);
            case 302:
                return Convert.ToInt32 (1);
            case 303:
                return Convert.ToInt32 (0);
            case 304:
                return Convert.ToInt32 (__getVar (30015) == 1);
            case 305:
                return Convert.ToInt32 (__getVar (2424) == 19);
            case 306:
                return Convert.ToInt32 (2);
            case 307:
                return Convert.ToInt32 (19);
            case 308:
                return Convert.ToInt32 (10);
            case 309:
                return Convert.ToInt32 (0);
            case 310:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 311:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 312:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 313:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 314:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 315:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 316:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 317:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 318:
                return Convert.ToInt32 (__getVar (30310) == 0);
            case 319:
                return Convert.ToInt32 (1);
            case 320:
                return Convert.ToInt32 (0);
            case 321:
                return Convert.ToInt32 (__getVar (30308) == 1);
            case 322:
                return Convert.ToInt32 (__getVar (30309) == 0);
            case 323:
                return Convert.ToInt32 (__getVar (30310) == 1);
            case 324:
                return Convert.ToInt32 (1);
            case 325:
                return Convert.ToInt32 (3);
            case 326:
                return Convert.ToInt32 (1);
            // Cases 327 to 349 test each of 2447 to 2457 for 10, each followed by the constant 11.
            // Case 346 sits between the 2456 test and its 11, and tests 2460 against 8.
            case 327:
                return Convert.ToInt32 (__getVar (2447) == 10);
            case 328:
                return Convert.ToInt32 (11);
            case 329:
                return Convert.ToInt32 (__getVar (2448) == 10);
            case 330:
                return Convert.ToInt32 (11);
            case 331:
                return Convert.ToInt32 (__getVar (2449) == 10);
            case 332:
                return Convert.ToInt32 (11);
            case 333:
                return Convert.ToInt32 (__getVar (2450) == 10);
            case 334:
                return Convert.ToInt32 (11);
            case 335:
                return Convert.ToInt32 (__getVar (2451) == 10);
            case 336:
                return Convert.ToInt32 (11);
            case 337:
                return Convert.ToInt32 (__getVar (2452) == 10);
            case 338:
                return Convert.ToInt32 (11);
            case 339:
                return Convert.ToInt32 (__getVar (2453) == 10);
            case 340:
                return Convert.ToInt32 (11);
            case 341:
                return Convert.ToInt32 (__getVar (2454) == 10);
            case 342:
                return Convert.ToInt32 (11);
            case 343:
                return Convert.ToInt32 (__getVar (2455) == 10);
            case 344:
                return Convert.ToInt32 (11);
            case 345:
                return Convert.ToInt32 (__getVar (2456) == 10);
            case 346:
                return Convert.ToInt32 (__getVar (2460) == 8);
            case 347:
                return Convert.ToInt32 (11);
            case 348:
                return Convert.ToInt32 (__getVar (2457) == 10);
            case 349:
                return Convert.ToInt32 (11);
            // The 30314 test here also appears under cases 29, 33, 58 and 206. It is followed by
            // the constant 7 and by tests of 2458, 2459 and 2460 for 7, so 2460 reading 7 gives 1
            // for case 356 and 0 for case 346.
            case 350:
                return Convert.ToInt32 (__getVar (30314) == 1);
            case 351:
                return Convert.ToInt32 (7);
            case 352:
                return Convert.ToInt32 (__getVar (2458) == 7);
            case 353:
                return Convert.ToInt32 (7);
            case 354:
                return Convert.ToInt32 (__getVar (2459) == 7);
            case 355:
                return Convert.ToInt32 (7);
            case 356:
                return Convert.ToInt32 (__getVar (2460) == 7);
            // Cases 357 to 368 return only constants, so their values never depend on any reading.
            case 357:
                return Convert.ToInt32 (3);
            case 358:
                return Convert.ToInt32 (0);
            case 359:
                return Convert.ToInt32 (0);
            case 360:
                return Convert.ToInt32 (10);
            case 361:
                return Convert.ToInt32 (11);
            case 362:
                return Convert.ToInt32 (10);
            case 363:
                return Convert.ToInt32 (11);
            case 364:
                return Convert.ToInt32 (3);
            case 365:
                return Convert.ToInt32 (1);
            case 366:
                return Convert.ToInt32 (0);
            case 367:
                return Convert.ToInt32 (0);
            case 368:
                return Convert.ToInt32 (16);
            // Numbers above 368 or below 0 go unchanged to the base class, which decides their
            // result.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
