/*
 * Turns a numbered script expression into an integer for the library scene. Most branches read a
 * stored game variable with __getVar, compare it with a fixed value and convert the bool with
 * Convert.ToInt32, giving 1 for true and 0 for false. Others return a fixed number, and ids 16,
 * 29, 33 and 163 return a variable's value plus one. A few branches combine tests with || or &&,
 * or negate one with !. The class holds no fields, so each call reads the variables afresh. Ids 0
 * to 347 are all covered, which leaves only negative or larger ids for the base evaluator.
 */
using UnityEngine;
using System;

public class BibliotekaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Empty because there are no fields to initialize.
    /// </summary>
    public BibliotekaEvaluator()
    {
    }

    /// <summary>
    /// The result is a 0/1 flag for comparison branches but an arbitrary integer for constant and
    /// plus-one branches. The caller has to know which kind an id yields, because nothing here
    /// marks the difference.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            case 0:
                // Variable 30212 is tested for 0, 1, 2, 3 and 9 across many ids. Because each test
                // is an exact equality, at most one of those values gives 1 for any stored value.
                // Example: a stored 1 makes this id 1 and id 3 0.
                return Convert.ToInt32(__getVar(30212) == 1);
            case 1:
                // Constant 1 regardless of state.
                return Convert.ToInt32(1);
            case 2:
                return Convert.ToInt32(0);
            case 3:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 4:
                return Convert.ToInt32(1);
            case 5:
                return Convert.ToInt32(0);
            case 6:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 7:
                return Convert.ToInt32(1);
            case 8:
                return Convert.ToInt32(0);
            case 9:
                return Convert.ToInt32(1);
            case 10:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 11:
                return Convert.ToInt32(1);
            case 12:
                return Convert.ToInt32(0);
            case 13:
                return Convert.ToInt32(1);
            case 14:
                return Convert.ToInt32(__getVar(1248) == 8);
            case 15:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 16:
                // Not a flag: this returns the stored value plus one, so 2 gives 3 and 0 gives 1.
                // The variable itself is not changed here.
                return Convert.ToInt32(__getVar(30231) + 1);
            case 17:
                // Tests the same variable that id 16 reads, for exactly 3. Example: a stored 2
                // gives 0 here, while id 16 returns 3.
                return Convert.ToInt32(__getVar(30231) == 3);
            case 18:
                return Convert.ToInt32(0);
            case 19:
                return Convert.ToInt32(1);
            case 20:
                return Convert.ToInt32(__getVar(30210) == 0);
            case 21:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 22:
                return Convert.ToInt32(1);
            case 23:
                return Convert.ToInt32(7);
            case 24:
                return Convert.ToInt32(0);
            case 25:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 26:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 27:
                return Convert.ToInt32(__getVar(1209) == 1);
            case 28:
                // Convert.ToInt32(double) rounds to the nearest integer, so 0.6 yields 1. At exact
                // halves it rounds to the even neighbour, so 0.5 would give 0 and 1.5 would give
                // 2.
                return Convert.ToInt32(0.6);
            case 29:
                // Plus-one value of variable 30248. Id 30 tests the same variable for 3, so a
                // stored 2 gives 3 here and 0 there.
                return Convert.ToInt32(__getVar(30248) + 1);
            case 30:
                return Convert.ToInt32(__getVar(30248) == 3);
            case 31:
                return Convert.ToInt32(4);
            case 32:
                return Convert.ToInt32(10);
            case 33:
                // Plus-one value of variable 30227; for example, a stored 0 returns 1.
                return Convert.ToInt32(__getVar(30227) + 1);
            case 34:
                return Convert.ToInt32(__getVar(30221) == 1);
            case 35:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 36:
                return Convert.ToInt32(1);
            case 37:
                return Convert.ToInt32(4);
            case 38:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 39:
                return Convert.ToInt32(1);
            case 40:
                return Convert.ToInt32(4);
            case 41:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 42:
                return Convert.ToInt32(1);
            case 43:
                return Convert.ToInt32(4);
            case 44:
                return Convert.ToInt32(__getVar(1206) == 8);
            case 45:
                return Convert.ToInt32(__getVar(30211) == 2);
            case 46:
                // Exact match on 1233. Ids 201 and later match the same variable on 1232, so no
                // stored value can make both kinds of test 1 together.
                return Convert.ToInt32(__getVar(30020) == 1233);
            case 47:
                return Convert.ToInt32(__getVar(30213) == 1);
            case 48:
                return Convert.ToInt32(7);
            case 49:
                return Convert.ToInt32(__getVar(30209) == 0);
            case 50:
                return Convert.ToInt32(1);
            case 51:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 52:
                return Convert.ToInt32(1);
            case 53:
                return Convert.ToInt32(__getVar(30208) == 1);
            case 54:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 55:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 56:
                return Convert.ToInt32(1);
            case 57:
                return Convert.ToInt32(4);
            case 58:
                return Convert.ToInt32(__getVar(30011) == 1);
            case 59:
                return Convert.ToInt32(__getVar(30012) == 1);
            case 60:
                return Convert.ToInt32(__getVar(30013) == 1);
            case 61:
                return Convert.ToInt32(__getVar(30209) == 0);
            case 62:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 63:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 64:
                // Ids 64 to 72 come in triples. Each triple holds a check of 30212 for 1, a check
                // of 1238 for 0, 1 or 2, and a constant that counts up 1, 2, 3.
                return Convert.ToInt32(__getVar(30212) == 1);
            case 65:
                return Convert.ToInt32(__getVar(1238) == 0);
            case 66:
                return Convert.ToInt32(1);
            case 67:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 68:
                return Convert.ToInt32(__getVar(1238) == 1);
            case 69:
                return Convert.ToInt32(2);
            case 70:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 71:
                return Convert.ToInt32(__getVar(1238) == 2);
            case 72:
                return Convert.ToInt32(3);
            case 73:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 74:
                return Convert.ToInt32(__getVar(1243) == 2);
            case 75:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 76:
                return Convert.ToInt32(4);
            case 77:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 78:
                return Convert.ToInt32(__getVar(1245) == 8);
            case 79:
                return Convert.ToInt32(7);
            case 80:
                return Convert.ToInt32(__getVar(1230) == 1);
            case 81:
                return Convert.ToInt32(22);
            case 82:
                return Convert.ToInt32(8);
            case 83:
                return Convert.ToInt32(__getVar(1230) == 22);
            case 84:
                return Convert.ToInt32(1);
            case 85:
                // Short-circuit OR: the result is 1 when 30212 is 0, 2 or 9, and 0 for other
                // values such as 1 or 3. For a stored 0 only the first test runs, so __getVar is
                // called between one and three times.
                return Convert.ToInt32(__getVar(30212) == 0 || __getVar(30212) == 2 || __getVar(30212) == 9);
            case 86:
                // Yields 1 whenever variable 1228 differs from 10. Id 264 tests the same variable
                // for 10, so the two always give opposite results for the same state.
                return Convert.ToInt32(!(__getVar(1228) == 10));
            case 87:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 88:
                return Convert.ToInt32(__getVar(30212) == 9);
            case 89:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 90:
                return Convert.ToInt32(__getVar(1246) == 8);
            case 91:
                return Convert.ToInt32(7);
            case 92:
                return Convert.ToInt32(__getVar(1228) == 11);
            case 93:
                return Convert.ToInt32(10);
            case 94:
                return Convert.ToInt32(8);
            case 95:
                // Yields 1 when 30212 holds 3, 2 or 9 and 0 otherwise, so a stored 0 gives 0 here
                // but 1 in id 85.
                return Convert.ToInt32(__getVar(30212) == 3 || __getVar(30212) == 2 || __getVar(30212) == 9);
            case 96:
                // Yields 1 for every value of 30212 except 0, including values such as 4 that no
                // other id tests.
                return Convert.ToInt32(!(__getVar(30212) == 0));
            case 97:
                // Same shape as id 86, but for variable 1221. It is the opposite of id 249, which
                // tests 1221 for 10.
                return Convert.ToInt32(!(__getVar(1221) == 10));
            case 98:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 99:
                return Convert.ToInt32(__getVar(30212) == 9);
            case 100:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 101:
                return Convert.ToInt32(__getVar(1247) == 8);
            case 102:
                return Convert.ToInt32(7);
            case 103:
                return Convert.ToInt32(__getVar(1221) == 11);
            case 104:
                return Convert.ToInt32(10);
            case 105:
                return Convert.ToInt32(8);
            case 106:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 107:
                return Convert.ToInt32(__getVar(1248) == 8);
            case 108:
                return Convert.ToInt32(__getVar(1206) == 7);
            case 109:
                return Convert.ToInt32(__getVar(1206) == 8);
            case 110:
                return Convert.ToInt32(__getVar(1209) == 4);
            case 111:
                // Ids 108 to 135 each test a single variable against one small value, with several
                // variables checked more than once. For example, 1230 is tested for 22, 1 and 4,
                // and each test is an independent exact equality.
                return Convert.ToInt32(__getVar(1229) == 1);
            case 112:
                return Convert.ToInt32(__getVar(1229) == 4);
            case 113:
                return Convert.ToInt32(__getVar(1230) == 22);
            case 114:
                return Convert.ToInt32(__getVar(1230) == 1);
            case 115:
                return Convert.ToInt32(__getVar(1230) == 4);
            case 116:
                return Convert.ToInt32(__getVar(1231) == 1);
            case 117:
                return Convert.ToInt32(__getVar(1231) == 10);
            case 118:
                return Convert.ToInt32(__getVar(1231) == 4);
            case 119:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 120:
                return Convert.ToInt32(__getVar(30209) == 0);
            case 121:
                return Convert.ToInt32(__getVar(30208) == 1);
            case 122:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 123:
                return Convert.ToInt32(__getVar(1236) == 1);
            case 124:
                return Convert.ToInt32(__getVar(1236) == 4);
            case 125:
                return Convert.ToInt32(__getVar(1238) == 0);
            case 126:
                return Convert.ToInt32(__getVar(1238) == 1);
            case 127:
                return Convert.ToInt32(__getVar(1238) == 2);
            case 128:
                return Convert.ToInt32(__getVar(1238) == 3);
            case 129:
                return Convert.ToInt32(__getVar(1243) == 0);
            case 130:
                return Convert.ToInt32(__getVar(1243) == 1);
            case 131:
                return Convert.ToInt32(__getVar(1243) == 2);
            case 132:
                return Convert.ToInt32(__getVar(1243) == 4);
            case 133:
                return Convert.ToInt32(__getVar(1245) == 7);
            case 134:
                return Convert.ToInt32(__getVar(1246) == 7);
            case 135:
                return Convert.ToInt32(__getVar(1247) == 7);
            case 136:
                // Ids 136 and 138 test 30015 for 0 and for 1. Any other stored value gives 0 in
                // both.
                return Convert.ToInt32(__getVar(30015) == 0);
            case 137:
                return Convert.ToInt32(1);
            case 138:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 139:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 140:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 141:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 142:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 143:
                return Convert.ToInt32(__getVar(30224) == 0);
            case 144:
                return Convert.ToInt32(__getVar(30219) == 1);
            case 145:
                return Convert.ToInt32(1);
            case 146:
                return Convert.ToInt32(1);
            case 147:
                return Convert.ToInt32(1);
            case 148:
                return Convert.ToInt32(1);
            case 149:
                return Convert.ToInt32(0);
            case 150:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 151:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 152:
                return Convert.ToInt32(__getVar(30228) == 0);
            case 153:
                return Convert.ToInt32(1);
            case 154:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 155:
                return Convert.ToInt32(__getVar(30228) == 0);
            case 156:
                return Convert.ToInt32(1);
            case 157:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 158:
                return Convert.ToInt32(0);
            case 159:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 160:
                return Convert.ToInt32(0);
            case 161:
                // Ids 161 and 162 split variable 30211 at 2. A stored 2 gives 1 here and 0 in id
                // 162, and a stored 3 gives the reverse, so exactly one of them is 1.
                return Convert.ToInt32(__getVar(30211) <= 2);
            case 162:
                return Convert.ToInt32(__getVar(30211) > 2);
            case 163:
                // Ids 163 and 164 repeat ids 16 and 17 exactly, giving identical results for the
                // same state.
                return Convert.ToInt32(__getVar(30231) + 1);
            case 164:
                return Convert.ToInt32(__getVar(30231) == 3);
            case 165:
                return Convert.ToInt32(0);
            case 166:
                return Convert.ToInt32(1);
            case 167:
                return Convert.ToInt32(__getVar(30210) == 0);
            case 168:
                // Yields 1 only when 30211 is 3 and 30218 is not 2. When 30211 differs from 3, the
                // && stops and 30218 is not read. Example: 3 and 1 gives 1, while 3 and 2 gives 0.
                return Convert.ToInt32(__getVar(30211) == 3 && !(__getVar(30218) == 2));
            case 169:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 170:
                // Ids 170 to 176 alternate negated checks of 30218, 30216 and 30217 against 2 with
                // the constant 1.
                return Convert.ToInt32(!(__getVar(30218) == 2));
            case 171:
                return Convert.ToInt32(!(__getVar(30216) == 2));
            case 172:
                return Convert.ToInt32(1);
            case 173:
                return Convert.ToInt32(!(__getVar(30217) == 2));
            case 174:
                return Convert.ToInt32(1);
            case 175:
                return Convert.ToInt32(!(__getVar(30218) == 2));
            case 176:
                return Convert.ToInt32(1);
            case 177:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 178:
                return Convert.ToInt32(__getVar(30210) == 0);
            case 179:
                // Same shape as id 168, but guarded by 30217. Ids 178 to 187 repeat the pattern of
                // ids 167 to 176 with this variable in the && test.
                return Convert.ToInt32(__getVar(30211) == 3 && !(__getVar(30217) == 2));
            case 180:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 181:
                return Convert.ToInt32(!(__getVar(30217) == 2));
            case 182:
                return Convert.ToInt32(!(__getVar(30216) == 2));
            case 183:
                return Convert.ToInt32(1);
            case 184:
                return Convert.ToInt32(!(__getVar(30217) == 2));
            case 185:
                return Convert.ToInt32(1);
            case 186:
                return Convert.ToInt32(!(__getVar(30218) == 2));
            case 187:
                return Convert.ToInt32(1);
            case 188:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 189:
                return Convert.ToInt32(__getVar(30210) == 0);
            case 190:
                // Third copy of the pattern, this time guarded by 30216. Ids 192 and 193 both run
                // the same negated test.
                return Convert.ToInt32(__getVar(30211) == 3 && !(__getVar(30216) == 2));
            case 191:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 192:
                return Convert.ToInt32(!(__getVar(30216) == 2));
            case 193:
                return Convert.ToInt32(!(__getVar(30216) == 2));
            case 194:
                return Convert.ToInt32(1);
            case 195:
                return Convert.ToInt32(!(__getVar(30217) == 2));
            case 196:
                return Convert.ToInt32(1);
            case 197:
                return Convert.ToInt32(!(__getVar(30218) == 2));
            case 198:
                return Convert.ToInt32(1);
            case 199:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 200:
                // Ids 200 to 223 repeat one block three times, once for each of 30216, 30217 and
                // 30218. Each block checks 30211 for 3, matches 30020 on 1232, checks the chosen
                // variable for 1, returns the constant 1, checks 1249 for 0 and returns the
                // constant 2. It then runs the 30020 and chosen-variable checks again.
                return Convert.ToInt32(__getVar(30211) == 3);
            case 201:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 202:
                return Convert.ToInt32(__getVar(30216) == 1);
            case 203:
                return Convert.ToInt32(1);
            case 204:
                return Convert.ToInt32(__getVar(1249) == 0);
            case 205:
                return Convert.ToInt32(2);
            case 206:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 207:
                return Convert.ToInt32(__getVar(30216) == 1);
            case 208:
                return Convert.ToInt32(__getVar(30211) == 3);
            case 209:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 210:
                return Convert.ToInt32(__getVar(30217) == 1);
            case 211:
                return Convert.ToInt32(1);
            case 212:
                return Convert.ToInt32(__getVar(1249) == 0);
            case 213:
                return Convert.ToInt32(2);
            case 214:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 215:
                return Convert.ToInt32(__getVar(30217) == 1);
            case 216:
                return Convert.ToInt32(__getVar(30211) == 3);
            case 217:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 218:
                return Convert.ToInt32(__getVar(30218) == 1);
            case 219:
                return Convert.ToInt32(1);
            case 220:
                return Convert.ToInt32(__getVar(1249) == 0);
            case 221:
                return Convert.ToInt32(2);
            case 222:
                return Convert.ToInt32(__getVar(30020) == 1232);
            case 223:
                return Convert.ToInt32(__getVar(30218) == 1);
            case 224:
                return Convert.ToInt32(__getVar(1202) == 1);
            case 225:
                return Convert.ToInt32(__getVar(1202) == 13);
            case 226:
                return Convert.ToInt32(__getVar(1202) == 12);
            case 227:
                // Strict less-than. Ids 227, 228 and 162 cover below 2, exactly 2 and above 2, so
                // for any stored value exactly one of them yields 1. Example: a stored 1 gives 1
                // here.
                return Convert.ToInt32(__getVar(30211) < 2);
            case 228:
                return Convert.ToInt32(__getVar(30211) == 2);
            case 229:
                return Convert.ToInt32(__getVar(30213) == 0);
            case 230:
                return Convert.ToInt32(0);
            case 231:
                return Convert.ToInt32(1);
            case 232:
                return Convert.ToInt32(__getVar(30211) == 2);
            case 233:
                return Convert.ToInt32(__getVar(30213) == 1);
            case 234:
                return Convert.ToInt32(__getVar(1203) == 3);
            case 235:
                return Convert.ToInt32(__getVar(1204) == 3);
            case 236:
                return Convert.ToInt32(__getVar(1205) == 3);
            case 237:
                // Same test as id 227.
                return Convert.ToInt32(__getVar(30211) < 2);
            case 238:
                return Convert.ToInt32(2);
            case 239:
                return Convert.ToInt32(13);
            case 240:
                // From id 240 to id 264 most ids alternate a check of a variable against 10 with
                // the constant 11. Ids 250 and 265 return 4 instead, and ids 241 and 262 insert
                // checks of 1238 for 1 and 1239 for 9.
                return Convert.ToInt32(__getVar(1219) == 10);
            case 241:
                return Convert.ToInt32(__getVar(1238) == 1);
            case 242:
                return Convert.ToInt32(11);
            case 243:
                return Convert.ToInt32(__getVar(1218) == 10);
            case 244:
                return Convert.ToInt32(11);
            case 245:
                return Convert.ToInt32(__getVar(1217) == 10);
            case 246:
                return Convert.ToInt32(11);
            case 247:
                return Convert.ToInt32(__getVar(1220) == 10);
            case 248:
                return Convert.ToInt32(11);
            case 249:
                return Convert.ToInt32(__getVar(1221) == 10);
            case 250:
                return Convert.ToInt32(4);
            case 251:
                return Convert.ToInt32(__getVar(1222) == 10);
            case 252:
                return Convert.ToInt32(11);
            case 253:
                return Convert.ToInt32(__getVar(1223) == 10);
            case 254:
                return Convert.ToInt32(11);
            case 255:
                return Convert.ToInt32(__getVar(1224) == 10);
            case 256:
                return Convert.ToInt32(11);
            case 257:
                return Convert.ToInt32(__getVar(1225) == 10);
            case 258:
                return Convert.ToInt32(11);
            case 259:
                return Convert.ToInt32(__getVar(1226) == 10);
            case 260:
                return Convert.ToInt32(11);
            case 261:
                return Convert.ToInt32(__getVar(1227) == 10);
            case 262:
                return Convert.ToInt32(__getVar(1239) == 9);
            case 263:
                return Convert.ToInt32(11);
            case 264:
                return Convert.ToInt32(__getVar(1228) == 10);
            case 265:
                return Convert.ToInt32(4);
            case 266:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 267:
                return Convert.ToInt32(__getVar(30210) == 1);
            case 268:
                return Convert.ToInt32(0);
            case 269:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 270:
                return Convert.ToInt32(1);
            case 271:
                return Convert.ToInt32(__getVar(30212) == 0);
            case 272:
                return Convert.ToInt32(1);
            case 273:
                return Convert.ToInt32(__getVar(1206) == 7);
            case 274:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 275:
                return Convert.ToInt32(__getVar(30226) == 3);
            case 276:
                return Convert.ToInt32(__getVar(30226) == 0);
            case 277:
                // Yields 1 only when 30226 lies strictly between 0 and 3, which for whole numbers
                // means 1 or 2. With id 275 (equal to 3) and id 276 (equal to 0), exactly one of
                // the three is 1 for stored values 0 to 3. All three are 0 for negative values or
                // values above 3.
                return Convert.ToInt32(__getVar(30226) > 0 && __getVar(30226) < 3);
            case 278:
                return Convert.ToInt32(2);
            case 279:
                return Convert.ToInt32(__getVar(1206) == 8);
            case 280:
                return Convert.ToInt32(__getVar(30212) == 1);
            case 281:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 282:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 283:
                return Convert.ToInt32(__getVar(30226) == 3);
            case 284:
                return Convert.ToInt32(1);
            case 285:
                return Convert.ToInt32(__getVar(30229) == 0);
            case 286:
                return Convert.ToInt32(9);
            case 287:
                return Convert.ToInt32(1);
            case 288:
                // Yields 1 for any positive value, so it is 1 whenever id 277 or id 275 is 1, and
                // also for values above 3.
                return Convert.ToInt32(__getVar(30226) > 0);
            case 289:
                return Convert.ToInt32(__getVar(30212) == 9);
            case 290:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 291:
                return Convert.ToInt32(1);
            case 292:
                return Convert.ToInt32(__getVar(30229) == 0);
            case 293:
                return Convert.ToInt32(2);
            case 294:
                return Convert.ToInt32(1);
            case 295:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 296:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 297:
                return Convert.ToInt32(1);
            case 298:
                return Convert.ToInt32(__getVar(30230) == 0);
            case 299:
                return Convert.ToInt32(9);
            case 300:
                return Convert.ToInt32(1);
            case 301:
                return Convert.ToInt32(__getVar(30220) == 1);
            case 302:
                return Convert.ToInt32(0);
            case 303:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 304:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 305:
                return Convert.ToInt32(__getVar(30226) == 0);
            case 306:
                return Convert.ToInt32(__getVar(30226) > 0);
            case 307:
                // Also yields 1 for 0 and for negative values. Ids 306 and 307 are therefore both
                // 1 only for a stored whole number 1 or 2.
                return Convert.ToInt32(__getVar(30226) < 3);
            case 308:
                return Convert.ToInt32(__getVar(30226) == 3);
            case 309:
                return Convert.ToInt32(1);
            case 310:
                return Convert.ToInt32(__getVar(30229) == 0);
            case 311:
                return Convert.ToInt32(1);
            case 312:
                return Convert.ToInt32(__getVar(30230) == 0);
            case 313:
                return Convert.ToInt32(3);
            case 314:
                return Convert.ToInt32(1);
            case 315:
                // Ids 315 to 320 test 30209 and 30208 for 0 or 1 in a fixed order, and ids 327 to
                // 332 repeat the same six tests. Each test reads the variables when called, so the
                // repeats agree for the same state.
                return Convert.ToInt32(__getVar(30209) == 0);
            case 316:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 317:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 318:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 319:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 320:
                return Convert.ToInt32(__getVar(30208) == 1);
            case 321:
                // Ids 321 to 326 mirror ids 295 to 300, with 30212 tested for 9 instead of 3. The
                // only other difference is that id 325 returns 3 where id 299 returns 9.
                return Convert.ToInt32(__getVar(30212) == 9);
            case 322:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 323:
                return Convert.ToInt32(1);
            case 324:
                return Convert.ToInt32(__getVar(30230) == 0);
            case 325:
                return Convert.ToInt32(3);
            case 326:
                return Convert.ToInt32(1);
            case 327:
                return Convert.ToInt32(__getVar(30209) == 0);
            case 328:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 329:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 330:
                return Convert.ToInt32(__getVar(30208) == 0);
            case 331:
                return Convert.ToInt32(__getVar(30209) == 1);
            case 332:
                return Convert.ToInt32(__getVar(30208) == 1);
            case 333:
                return Convert.ToInt32(__getVar(30212) == 3);
            case 334:
                return Convert.ToInt32(__getVar(30220) == 0);
            case 335:
                return Convert.ToInt32(1);
            case 336:
                return Convert.ToInt32(__getVar(30230) == 0);
            case 337:
                return Convert.ToInt32(1);
            case 338:
                return Convert.ToInt32(__getVar(30229) == 0);
            case 339:
                return Convert.ToInt32(2);
            case 340:
                return Convert.ToInt32(1);
            case 341:
                // Yields 1 only for a stored 1. Ids 334 and 341 give 1 for 30220 values 0 and 1
                // respectively, and both are 0 for any other value.
                return Convert.ToInt32(__getVar(30220) == 1);
            case 342:
                return Convert.ToInt32(0);
            case 343:
                return Convert.ToInt32(__getVar(30212) == 2);
            case 344:
                return Convert.ToInt32(__getVar(30211) == 2);
            case 345:
                // Constant 12, independent of any variable.
                return Convert.ToInt32(12);
            case 346:
                return Convert.ToInt32(3);
            case 347:
                return Convert.ToInt32(1);
            default:
                // Reached only for ids below 0 or above 347, and the base result is returned
                // unchanged.
                return base.EvaluateExpression(expressionId);
        }
    }
}
