/// <summary>
/// Maps an integer expression number to an int for this scene, reading current values through
/// __getVar on every call and keeping no state of its own. Most entries compare one variable with a
/// constant or test one bit of the value read for 30025. System.Convert.ToInt32 then turns the bool
/// into 1 or 0. Other entries return a fixed number, or a variable plus one without storing the
/// sum. Ids from 0 to 332 are answered here, and every other id goes to
/// BaseSceneEvaluator.EvaluateExpression, so this override adds or replaces entries on top of the
/// base table.
/// </summary>
public class TermityEvaluator : BaseSceneEvaluator {
    /// <summary>
    /// The constructor does nothing. The class declares no fields, so every result depends only on
    /// the expression number and on what __getVar returns at the moment of the call.
    /// </summary>
    public TermityEvaluator() {
    }
    /// <summary>
    /// Returns 1 or 0 for a condition, or a plain number for a value entry. Both come back as int,
    /// so a caller cannot tell a fixed 1 from a test that held; the id alone decides what the
    /// number means. Ids are never checked for range here, because anything unmatched falls to the
    /// default branch.
    /// </summary>
    public override int EvaluateExpression(int expressionId) {
        // Every id has its own case even where bodies match exactly: 0, 4, 10, 63, 80, 91, 160,
        // 171, 187, 198, 266, 315 and 325 all test the same bit. Editing one case therefore never
        // changes another, and changing a case label changes which expressionId reaches that body.
        switch (expressionId) {
            case 0: {
                // Bit test: (v & 64) keeps only bit 6, and the ! around == 0 turns "bit clear"
                // into "bit set". For example, v = 576 (512 + 64) leaves 64, which is not 0, so
                // the result is 1; v = 512 leaves 0, so the result is 0.
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 1: {
                // ToInt32 on a bool gives 1 for true and 0 for false, so this returns 1 only when
                // 3013 reads exactly 10. A value of 9 or 11 gives 0. Cases 8 and 34 repeat this
                // exact test.
                return System.Convert.ToInt32((__getVar(3013) == 10));
            }
            case 2: {
                // Fixed value: ToInt32 on an int returns it unchanged, so 4 comes back in every
                // state. It is a number, not a truth value, even though it is nonzero.
                return System.Convert.ToInt32(4);
            }
            case 3: {
                // Reads the same variable 3013 as case 1. One value cannot equal both 10 and 11,
                // so cases 1 and 3 never both return 1, though both return 0 for any other value.
                return System.Convert.ToInt32((__getVar(3013) == 11));
            }
            case 4: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 5: {
                // || stops at the first true operand, so when 30008 reads 16, 30011 is not read at
                // all. Example: 30008 = 5 and 30011 = 2 give 1 through the second operand.
                return System.Convert.ToInt32(((__getVar(30008) == 16) || (__getVar(30011) == 2)));
            }
            case 6: {
                return System.Convert.ToInt32(10);
            }
            case 7: {
                // Cannot return 1 when case 5 does. A 1 here needs 30008 = 17, which is not 16,
                // and 30011 not equal to 2, which makes both halves of case 5 false. Both cases
                // return 0 for, say, 30008 = 5 and 30011 = 0.
                return System.Convert.ToInt32(((__getVar(30008) == 17) && (!(__getVar(30011) == 2))));
            }
            case 8: {
                return System.Convert.ToInt32((__getVar(3013) == 10));
            }
            case 9: {
                // Tests 3023 for exactly 1; case 33 repeats it. Any other value, including 0 or 2,
                // gives 0.
                return System.Convert.ToInt32((__getVar(3023) == 1));
            }
            case 10: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 11: {
                // Bit 8 (256). The shape matches case 0 but the bit differs, so the two are
                // independent: v = 320 (256 + 64) makes both return 1.
                return System.Convert.ToInt32((!((__getVar(30025) & 256) == 0)));
            }
            case 12: {
                return System.Convert.ToInt32((__getVar(3037) == 1));
            }
            case 13: {
                return System.Convert.ToInt32(4);
            }
            case 14: {
                return System.Convert.ToInt32(4);
            }
            case 15: {
                // Fixed 0, the same value a failed test produces, so a caller sees no difference
                // between this entry and a condition that did not hold. Cases 24, 28, 62 and
                // others do the same.
                return System.Convert.ToInt32(0);
            }
            case 16: {
                // Bit 9 (512). Cases 69, 147, 149, 311 and 324 repeat it, and cases 303 and 322
                // are its exact negation.
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 17: {
                return System.Convert.ToInt32((__getVar(3059) == 1));
            }
            case 18: {
                // Reads 3021, a separate id from 30021, which cases 30 and 52 to 57 read. 3021 is
                // also tested for 0, 1 and 2 in cases 155 to 166.
                return System.Convert.ToInt32((__getVar(3021) == 2));
            }
            case 19: {
                return System.Convert.ToInt32(1);
            }
            case 20: {
                return System.Convert.ToInt32(4);
            }
            case 21: {
                return System.Convert.ToInt32(2);
            }
            case 22: {
                return System.Convert.ToInt32((__getVar(3014) == 1));
            }
            case 23: {
                // Compares 3043 with 22, while case 27 compares 3042 with 22. Cases 264 and 265
                // test the same two variables against 4, so 22 makes 264 return 1 and 265 return
                // 0.
                return System.Convert.ToInt32((__getVar(3043) == 22));
            }
            case 24: {
                return System.Convert.ToInt32(0);
            }
            case 25: {
                return System.Convert.ToInt32(4);
            }
            case 26: {
                return System.Convert.ToInt32((__getVar(3014) == 1));
            }
            case 27: {
                return System.Convert.ToInt32((__getVar(3042) == 22));
            }
            case 28: {
                return System.Convert.ToInt32(0);
            }
            case 29: {
                return System.Convert.ToInt32(4);
            }
            case 30: {
                // Equality with 10. Case 52 is its exact negation (!(x == 10)), so for one state
                // the two always add up to 1. Cases 102 and 112 repeat this test.
                return System.Convert.ToInt32((__getVar(30021) == 10));
            }
            case 31: {
                // Bit 11 (2048), and case 32 tests bit 12 (4096). No other case reads these bits,
                // so setting them changes only these two results among the cases shown.
                return System.Convert.ToInt32((!((__getVar(30025) & 2048) == 0)));
            }
            case 32: {
                return System.Convert.ToInt32((!((__getVar(30025) & 4096) == 0)));
            }
            case 33: {
                return System.Convert.ToInt32((__getVar(3023) == 1));
            }
            case 34: {
                return System.Convert.ToInt32((__getVar(3013) == 10));
            }
            case 35: {
                return System.Convert.ToInt32((__getVar(3013) == 11));
            }
            case 36: {
                return System.Convert.ToInt32((__getVar(3037) == 1));
            }
            case 37: {
                return System.Convert.ToInt32((__getVar(3037) == 4));
            }
            case 38: {
                return System.Convert.ToInt32((__getVar(3037) == 12));
            }
            case 39: {
                return System.Convert.ToInt32((__getVar(3047) == 16));
            }
            case 40: {
                return System.Convert.ToInt32((__getVar(3045) == 16));
            }
            case 41: {
                return System.Convert.ToInt32((__getVar(3046) == 16));
            }
            case 42: {
                // 30015 == 0 recurs in cases 44 and 46, and case 47 tests == 1. A value of 2 or
                // more, or a negative one, makes all four return 0.
                return System.Convert.ToInt32((__getVar(30015) == 0));
            }
            case 43: {
                // Three reads of 30001 joined by || run left to right and stop at the first match.
                // A value of 13 returns after one read, 255 after two, and 0 after three. Any
                // other value, such as 16, which case 45 tests, gives 0.
                return System.Convert.ToInt32((((__getVar(30001) == 13) || (__getVar(30001) == 255)) || (__getVar(30001) == 0)));
            }
            case 44: {
                return System.Convert.ToInt32((__getVar(30015) == 0));
            }
            case 45: {
                return System.Convert.ToInt32((__getVar(30001) == 16));
            }
            case 46: {
                return System.Convert.ToInt32((__getVar(30015) == 0));
            }
            case 47: {
                return System.Convert.ToInt32((__getVar(30015) == 1));
            }
            case 48: {
                return System.Convert.ToInt32(1);
            }
            case 49: {
                return System.Convert.ToInt32(1);
            }
            case 50: {
                // 30369 == 0 also appears in cases 59, 61, 66, 68, 84, 89, 96 and 99, each placed
                // right after a fixed 1 entry. Any nonzero value, positive or negative, gives 0.
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 51: {
                return System.Convert.ToInt32((__getVar(30363) == 1));
            }
            case 52: {
                // Negation of case 30: 1 for every value of 30021 except 10, including 0, which
                // case 53 tests separately.
                return System.Convert.ToInt32((!(__getVar(30021) == 10)));
            }
            case 53: {
                return System.Convert.ToInt32((__getVar(30021) == 0));
            }
            case 54: {
                return System.Convert.ToInt32((__getVar(30021) == 9));
            }
            case 55: {
                return System.Convert.ToInt32((__getVar(30021) == 3));
            }
            case 56: {
                return System.Convert.ToInt32((__getVar(30372) == 1));
            }
            case 57: {
                // Negation of case 53, repeated at case 312. It returns 1 for any nonzero 30021,
                // so 10, 9, 3 and negatives all give 1.
                return System.Convert.ToInt32((!(__getVar(30021) == 0)));
            }
            case 58: {
                return System.Convert.ToInt32(1);
            }
            case 59: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 60: {
                return System.Convert.ToInt32(1);
            }
            case 61: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 62: {
                return System.Convert.ToInt32(0);
            }
            case 63: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 64: {
                return System.Convert.ToInt32((__getVar(30021) == 0));
            }
            case 65: {
                return System.Convert.ToInt32(1);
            }
            case 66: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 67: {
                return System.Convert.ToInt32(1);
            }
            case 68: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 69: {
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 70: {
                return System.Convert.ToInt32((__getVar(30021) == 0));
            }
            case 71: {
                return System.Convert.ToInt32(1);
            }
            case 72: {
                return System.Convert.ToInt32(0);
            }
            case 73: {
                return System.Convert.ToInt32(0);
            }
            case 74: {
                return System.Convert.ToInt32(0);
            }
            case 75: {
                return System.Convert.ToInt32(4);
            }
            case 76: {
                return System.Convert.ToInt32(4);
            }
            case 77: {
                return System.Convert.ToInt32(4);
            }
            case 78: {
                return System.Convert.ToInt32(16);
            }
            case 79: {
                // Compares 30020 with 2843, 3418 and 3419, the same numbers that cases 267 and 268
                // pass to __getVar as variable ids. Only equality is checked here, and the chain
                // stops at the first match.
                return System.Convert.ToInt32(((__getVar(30020) == 2843) || ((__getVar(30020) == 3418) || (__getVar(30020) == 3419))));
            }
            case 80: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 81: {
                // Tests 3017 for 13. Case 97 is its negation, and case 85 tests 4, so 3017 = 4
                // makes 85 and 97 return 1 and this case return 0.
                return System.Convert.ToInt32((__getVar(3017) == 13));
            }
            case 82: {
                return System.Convert.ToInt32(1);
            }
            case 83: {
                return System.Convert.ToInt32(1);
            }
            case 84: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 85: {
                return System.Convert.ToInt32((__getVar(3017) == 4));
            }
            case 86: {
                // Fixed 13, the same number case 81 compares 3017 with. It is returned in every
                // state, as is case 93.
                return System.Convert.ToInt32(13);
            }
            case 87: {
                return System.Convert.ToInt32(1);
            }
            case 88: {
                return System.Convert.ToInt32(1);
            }
            case 89: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 90: {
                return System.Convert.ToInt32((__getVar(3014) == 1));
            }
            case 91: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 92: {
                // Equality between 30020 and 3017, a number that cases 81, 85, 97 and 103 also use
                // as a variable id. Case 150 does the same with 3037.
                return System.Convert.ToInt32((__getVar(30020) == 3017));
            }
            case 93: {
                return System.Convert.ToInt32(13);
            }
            case 94: {
                return System.Convert.ToInt32(1);
            }
            case 95: {
                return System.Convert.ToInt32(1);
            }
            case 96: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 97: {
                // Negation of case 81. For 3017 = 1 this returns 1 while case 103 (!(3017 == 1))
                // returns 0; for 3017 = 13 the results are reversed.
                return System.Convert.ToInt32((!(__getVar(3017) == 13)));
            }
            case 98: {
                return System.Convert.ToInt32(1);
            }
            case 99: {
                return System.Convert.ToInt32((__getVar(30369) == 0));
            }
            case 100: {
                return System.Convert.ToInt32(0);
            }
            case 101: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 102: {
                return System.Convert.ToInt32((__getVar(30021) == 10));
            }
            case 103: {
                // 1 for every value of 3017 except 1, so 13 and 4, the values cases 81 and 85
                // test, both make this return 1.
                return System.Convert.ToInt32((!(__getVar(3017) == 1)));
            }
            case 104: {
                return System.Convert.ToInt32((__getVar(30380) == 1));
            }
            case 105: {
                return System.Convert.ToInt32(0);
            }
            case 106: {
                return System.Convert.ToInt32(4);
            }
            case 107: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 108: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 109: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 110: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 111: {
                return System.Convert.ToInt32((__getVar(30364) == 1));
            }
            case 112: {
                return System.Convert.ToInt32((__getVar(30021) == 10));
            }
            case 113: {
                // Starts a run over ids 3025 to 3036, each compared with 10. Only 3025, 3028 and
                // 3029 also get tests for 11 and 4; the others are followed by a fixed 11 (3026,
                // 3027, 3030 to 3034) or a fixed 4.
                return System.Convert.ToInt32((__getVar(3025) == 10));
            }
            case 114: {
                return System.Convert.ToInt32((__getVar(3025) == 11));
            }
            case 115: {
                return System.Convert.ToInt32((__getVar(3025) == 4));
            }
            case 116: {
                return System.Convert.ToInt32(4);
            }
            case 117: {
                return System.Convert.ToInt32((__getVar(3026) == 10));
            }
            case 118: {
                return System.Convert.ToInt32(11);
            }
            case 119: {
                return System.Convert.ToInt32((__getVar(3027) == 10));
            }
            case 120: {
                return System.Convert.ToInt32(11);
            }
            case 121: {
                return System.Convert.ToInt32((__getVar(3028) == 10));
            }
            case 122: {
                return System.Convert.ToInt32((__getVar(3028) == 11));
            }
            case 123: {
                return System.Convert.ToInt32((__getVar(3028) == 4));
            }
            case 124: {
                return System.Convert.ToInt32(4);
            }
            case 125: {
                return System.Convert.ToInt32((__getVar(3029) == 10));
            }
            case 126: {
                return System.Convert.ToInt32((__getVar(3029) == 11));
            }
            case 127: {
                return System.Convert.ToInt32((__getVar(3029) == 4));
            }
            case 128: {
                return System.Convert.ToInt32(4);
            }
            case 129: {
                return System.Convert.ToInt32((__getVar(3030) == 10));
            }
            case 130: {
                return System.Convert.ToInt32(11);
            }
            case 131: {
                return System.Convert.ToInt32((__getVar(3031) == 10));
            }
            case 132: {
                return System.Convert.ToInt32(11);
            }
            case 133: {
                return System.Convert.ToInt32((__getVar(3032) == 10));
            }
            case 134: {
                return System.Convert.ToInt32(11);
            }
            case 135: {
                return System.Convert.ToInt32((__getVar(3033) == 10));
            }
            case 136: {
                return System.Convert.ToInt32(11);
            }
            case 137: {
                return System.Convert.ToInt32((__getVar(3034) == 10));
            }
            case 138: {
                return System.Convert.ToInt32(11);
            }
            case 139: {
                return System.Convert.ToInt32((__getVar(3035) == 10));
            }
            case 140: {
                return System.Convert.ToInt32(4);
            }
            case 141: {
                return System.Convert.ToInt32((__getVar(3036) == 10));
            }
            case 142: {
                return System.Convert.ToInt32(4);
            }
            case 143: {
                // 3018 and 3019 each get tests for two adjacent values (2 and 3, then 3 and 4),
                // which cannot both be 1 for one state. Case 148 repeats case 146 word for word.
                return System.Convert.ToInt32((__getVar(3018) == 2));
            }
            case 144: {
                return System.Convert.ToInt32((__getVar(3018) == 3));
            }
            case 145: {
                return System.Convert.ToInt32((__getVar(3019) == 3));
            }
            case 146: {
                return System.Convert.ToInt32((__getVar(3019) == 4));
            }
            case 147: {
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 148: {
                return System.Convert.ToInt32((__getVar(3019) == 4));
            }
            case 149: {
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 150: {
                // Compares 30020 with 3037, which is also the id read by cases 12, 36, 37, 38 and
                // 202. Case 151 then returns a fixed 12, the value case 38 tests 3037 against.
                return System.Convert.ToInt32((__getVar(30020) == 3037));
            }
            case 151: {
                return System.Convert.ToInt32(12);
            }
            case 152: {
                return System.Convert.ToInt32(3);
            }
            case 153: {
                return System.Convert.ToInt32((__getVar(3020) == 8));
            }
            case 154: {
                return System.Convert.ToInt32((__getVar(3020) == 4));
            }
            case 155: {
                // Cases 155 to 158 cover 0, 1 and 2 for 3021, and case 158 repeats case 156. A
                // value of 3 or more, or below 0, makes every one of them 0.
                return System.Convert.ToInt32((__getVar(3021) == 0));
            }
            case 156: {
                return System.Convert.ToInt32((__getVar(3021) == 1));
            }
            case 157: {
                return System.Convert.ToInt32((__getVar(3021) == 2));
            }
            case 158: {
                return System.Convert.ToInt32((__getVar(3021) == 1));
            }
            case 159: {
                // 30370 is tested for 2 here and for 1 at case 167. 30371 gets the same pair at
                // 178/186 and 194/203, so a value of 0 makes all of them 0.
                return System.Convert.ToInt32((__getVar(30370) == 2));
            }
            case 160: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 161: {
                return System.Convert.ToInt32(0);
            }
            case 162: {
                return System.Convert.ToInt32(0);
            }
            case 163: {
                // Bit 7 (128). v = 192 (128 + 64) makes this case and the bit 6 cases return 1,
                // while v = 64 makes this case return 0. The test repeats at 168, 179, 190, 195
                // and 207.
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 164: {
                return System.Convert.ToInt32(0);
            }
            case 165: {
                return System.Convert.ToInt32(0);
            }
            case 166: {
                return System.Convert.ToInt32((__getVar(3021) == 0));
            }
            case 167: {
                return System.Convert.ToInt32((__getVar(30370) == 1));
            }
            case 168: {
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 169: {
                return System.Convert.ToInt32(1);
            }
            case 170: {
                return System.Convert.ToInt32(0);
            }
            case 171: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 172: {
                return System.Convert.ToInt32(1);
            }
            case 173: {
                return System.Convert.ToInt32(0);
            }
            case 174: {
                // 3022 is checked for 0, 1 and 2 across cases 174 to 201. Cases 176 and 177 are
                // the same test, and both return 1 only when the value is 2.
                return System.Convert.ToInt32((__getVar(3022) == 0));
            }
            case 175: {
                return System.Convert.ToInt32((__getVar(3022) == 1));
            }
            case 176: {
                return System.Convert.ToInt32((__getVar(3022) == 2));
            }
            case 177: {
                return System.Convert.ToInt32((__getVar(3022) == 2));
            }
            case 178: {
                return System.Convert.ToInt32((__getVar(30371) == 2));
            }
            case 179: {
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 180: {
                return System.Convert.ToInt32(1);
            }
            case 181: {
                return System.Convert.ToInt32(0);
            }
            case 182: {
                return System.Convert.ToInt32((!((__getVar(30025) & 256) == 0)));
            }
            case 183: {
                return System.Convert.ToInt32(1);
            }
            case 184: {
                return System.Convert.ToInt32(0);
            }
            case 185: {
                return System.Convert.ToInt32((__getVar(3022) == 1));
            }
            case 186: {
                return System.Convert.ToInt32((__getVar(30371) == 2));
            }
            case 187: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 188: {
                return System.Convert.ToInt32(0);
            }
            case 189: {
                return System.Convert.ToInt32(0);
            }
            case 190: {
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 191: {
                return System.Convert.ToInt32(0);
            }
            case 192: {
                return System.Convert.ToInt32(0);
            }
            case 193: {
                return System.Convert.ToInt32((__getVar(3022) == 0));
            }
            case 194: {
                return System.Convert.ToInt32((__getVar(30371) == 1));
            }
            case 195: {
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 196: {
                return System.Convert.ToInt32(1);
            }
            case 197: {
                return System.Convert.ToInt32(0);
            }
            case 198: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 199: {
                return System.Convert.ToInt32(1);
            }
            case 200: {
                return System.Convert.ToInt32(0);
            }
            case 201: {
                return System.Convert.ToInt32((__getVar(3022) == 1));
            }
            case 202: {
                // Negation of cases 12 and 36. It returns 1 for any 3037 other than 1, including
                // the 4 and 12 that cases 37 and 38 test.
                return System.Convert.ToInt32((!(__getVar(3037) == 1)));
            }
            case 203: {
                return System.Convert.ToInt32((__getVar(30371) == 1));
            }
            case 204: {
                return System.Convert.ToInt32((!((__getVar(30025) & 256) == 0)));
            }
            case 205: {
                return System.Convert.ToInt32(2);
            }
            case 206: {
                return System.Convert.ToInt32(0);
            }
            case 207: {
                return System.Convert.ToInt32((!((__getVar(30025) & 128) == 0)));
            }
            case 208: {
                return System.Convert.ToInt32(2);
            }
            case 209: {
                return System.Convert.ToInt32(0);
            }
            case 210: {
                return System.Convert.ToInt32(1);
            }
            case 211: {
                // Returns the variable plus one, not a truth value. Nothing is written back, so a
                // later call still reads the old value unless something else stores this result.
                // Example: for 30368 = 4 this gives 5, while case 212 still reads 4 and returns 0.
                return System.Convert.ToInt32((__getVar(30368) + 1));
            }
            case 212: {
                // Matches exactly 5 only. 30368 = 6 gives 0 here, unlike the >= 5 test of case
                // 283, which would give 1 for the same number.
                return System.Convert.ToInt32((__getVar(30368) == 5));
            }
            case 213: {
                return System.Convert.ToInt32(1);
            }
            case 214: {
                // The pattern of plus one, == 5, a fixed 1, then == 1 tests on 30027 to 30030
                // starts at ids 211, 220, 228, 236 and 245 with identical bodies. Each copy reads
                // the same variables, so all copies agree for one state.
                return System.Convert.ToInt32((__getVar(30027) == 1));
            }
            case 215: {
                return System.Convert.ToInt32((__getVar(30028) == 1));
            }
            case 216: {
                return System.Convert.ToInt32((__getVar(30029) == 1));
            }
            case 217: {
                return System.Convert.ToInt32((__getVar(30030) == 1));
            }
            case 218: {
                return System.Convert.ToInt32(1);
            }
            case 219: {
                // Fixed 22, returned again at case 244, which sits between the repeated blocks; it
                // matches the value cases 23 and 27 compare with.
                return System.Convert.ToInt32(22);
            }
            case 220: {
                return System.Convert.ToInt32((__getVar(30368) + 1));
            }
            case 221: {
                return System.Convert.ToInt32((__getVar(30368) == 5));
            }
            case 222: {
                return System.Convert.ToInt32(1);
            }
            case 223: {
                return System.Convert.ToInt32((__getVar(30027) == 1));
            }
            case 224: {
                return System.Convert.ToInt32((__getVar(30028) == 1));
            }
            case 225: {
                return System.Convert.ToInt32((__getVar(30029) == 1));
            }
            case 226: {
                return System.Convert.ToInt32((__getVar(30030) == 1));
            }
            case 227: {
                return System.Convert.ToInt32(1);
            }
            case 228: {
                return System.Convert.ToInt32((__getVar(30368) + 1));
            }
            case 229: {
                return System.Convert.ToInt32((__getVar(30368) == 5));
            }
            case 230: {
                return System.Convert.ToInt32(1);
            }
            case 231: {
                return System.Convert.ToInt32((__getVar(30027) == 1));
            }
            case 232: {
                return System.Convert.ToInt32((__getVar(30028) == 1));
            }
            case 233: {
                return System.Convert.ToInt32((__getVar(30029) == 1));
            }
            case 234: {
                return System.Convert.ToInt32((__getVar(30030) == 1));
            }
            case 235: {
                return System.Convert.ToInt32(1);
            }
            case 236: {
                return System.Convert.ToInt32((__getVar(30368) + 1));
            }
            case 237: {
                return System.Convert.ToInt32((__getVar(30368) == 5));
            }
            case 238: {
                return System.Convert.ToInt32(1);
            }
            case 239: {
                return System.Convert.ToInt32((__getVar(30027) == 1));
            }
            case 240: {
                return System.Convert.ToInt32((__getVar(30028) == 1));
            }
            case 241: {
                return System.Convert.ToInt32((__getVar(30029) == 1));
            }
            case 242: {
                return System.Convert.ToInt32((__getVar(30030) == 1));
            }
            case 243: {
                return System.Convert.ToInt32(1);
            }
            case 244: {
                return System.Convert.ToInt32(22);
            }
            case 245: {
                return System.Convert.ToInt32((__getVar(30368) + 1));
            }
            case 246: {
                return System.Convert.ToInt32((__getVar(30368) == 5));
            }
            case 247: {
                return System.Convert.ToInt32(1);
            }
            case 248: {
                return System.Convert.ToInt32((__getVar(30027) == 1));
            }
            case 249: {
                return System.Convert.ToInt32((__getVar(30028) == 1));
            }
            case 250: {
                return System.Convert.ToInt32((__getVar(30029) == 1));
            }
            case 251: {
                return System.Convert.ToInt32((__getVar(30030) == 1));
            }
            case 252: {
                // Each of 30358 to 30362 gets a == 0 case and a == 1 case. These are not
                // complements, so a value of 2 or -1 makes both cases of a pair return 0.
                return System.Convert.ToInt32((__getVar(30358) == 0));
            }
            case 253: {
                return System.Convert.ToInt32((__getVar(30358) == 1));
            }
            case 254: {
                return System.Convert.ToInt32((__getVar(30359) == 0));
            }
            case 255: {
                return System.Convert.ToInt32((__getVar(30359) == 1));
            }
            case 256: {
                // Cases 256 and 257 are exact complements on 3042 == 4, so exactly one of them
                // returns 1. Cases 264 and 265 do the same for 3043.
                return System.Convert.ToInt32((!(__getVar(3042) == 4)));
            }
            case 257: {
                return System.Convert.ToInt32((__getVar(3042) == 4));
            }
            case 258: {
                return System.Convert.ToInt32((__getVar(30360) == 0));
            }
            case 259: {
                return System.Convert.ToInt32((__getVar(30360) == 1));
            }
            case 260: {
                return System.Convert.ToInt32((__getVar(30361) == 0));
            }
            case 261: {
                return System.Convert.ToInt32((__getVar(30361) == 1));
            }
            case 262: {
                return System.Convert.ToInt32((__getVar(30362) == 0));
            }
            case 263: {
                return System.Convert.ToInt32((__getVar(30362) == 1));
            }
            case 264: {
                return System.Convert.ToInt32((!(__getVar(3043) == 4)));
            }
            case 265: {
                return System.Convert.ToInt32((__getVar(3043) == 4));
            }
            case 266: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 267: {
                // || over two variables, repeated at case 277. Case 279 applies De Morgan to the
                // same tests (!(a == 1) && !(b == 1)), so for one state 267 and 279 always add up
                // to 1. Example: 3418 = 0 and 3419 = 1 give 1 here and 0 there.
                return System.Convert.ToInt32(((__getVar(3418) == 1) || (__getVar(3419) == 1)));
            }
            case 268: {
                // Cases 270, 276, 280 and 284 are its negation, and case 278 repeats it, so 2843 =
                // 1 makes this group return 1 and those four return 0.
                return System.Convert.ToInt32((__getVar(2843) == 1));
            }
            case 269: {
                return System.Convert.ToInt32((__getVar(30021) == 0));
            }
            case 270: {
                return System.Convert.ToInt32((!(__getVar(2843) == 1)));
            }
            case 271: {
                return System.Convert.ToInt32(17);
            }
            case 272: {
                return System.Convert.ToInt32((!(__getVar(3418) == 1)));
            }
            case 273: {
                return System.Convert.ToInt32((!(__getVar(3419) == 1)));
            }
            case 274: {
                return System.Convert.ToInt32(17);
            }
            case 275: {
                return System.Convert.ToInt32(16);
            }
            case 276: {
                return System.Convert.ToInt32((!(__getVar(2843) == 1)));
            }
            case 277: {
                return System.Convert.ToInt32(((__getVar(3418) == 1) || (__getVar(3419) == 1)));
            }
            case 278: {
                return System.Convert.ToInt32((__getVar(2843) == 1));
            }
            case 279: {
                // Returns 1 only when neither 3418 nor 3419 is 1. Cases 281 and 286 repeat it, and
                // cases 272 and 273 test each half alone.
                return System.Convert.ToInt32((!(__getVar(3418) == 1) && !(__getVar(3419) == 1)));
            }
            case 280: {
                return System.Convert.ToInt32((!(__getVar(2843) == 1)));
            }
            case 281: {
                return System.Convert.ToInt32((!(__getVar(3418) == 1) && !(__getVar(3419) == 1)));
            }
            case 282: {
                // Like case 211 but on 30031, and case 289 repeats it. Nothing is stored, so case
                // 283 keeps reading the old value.
                return System.Convert.ToInt32((__getVar(30031) + 1));
            }
            case 283: {
                // Uses >= 5 rather than == 5, so any value from 5 up, such as 7, still gives 1. A
                // value of 4 gives 0 even though case 282 returns 5 for it. Case 290 repeats this
                // test.
                return System.Convert.ToInt32(((__getVar(30031) >= 5)));
            }
            case 284: {
                return System.Convert.ToInt32((!(__getVar(2843) == 1)));
            }
            case 285: {
                return System.Convert.ToInt32(16);
            }
            case 286: {
                return System.Convert.ToInt32((!(__getVar(3418) == 1) && !(__getVar(3419) == 1)));
            }
            case 287: {
                return System.Convert.ToInt32(16);
            }
            case 288: {
                return System.Convert.ToInt32(17);
            }
            case 289: {
                return System.Convert.ToInt32((__getVar(30031) + 1));
            }
            case 290: {
                return System.Convert.ToInt32(((__getVar(30031) >= 5)));
            }
            case 291: {
                return System.Convert.ToInt32((__getVar(3055) == 1));
            }
            case 292: {
                return System.Convert.ToInt32((__getVar(3055) == 1));
            }
            case 293: {
                return System.Convert.ToInt32(10);
            }
            case 294: {
                return System.Convert.ToInt32(24);
            }
            case 295: {
                return System.Convert.ToInt32((__getVar(3057) == 1));
            }
            case 296: {
                return System.Convert.ToInt32((__getVar(3057) == 1));
            }
            case 297: {
                return System.Convert.ToInt32(11);
            }
            case 298: {
                return System.Convert.ToInt32(10);
            }
            case 299: {
                return System.Convert.ToInt32((__getVar(3058) == 1));
            }
            case 300: {
                // Same variable 3058 as the == 1 cases at 299, 301, 305 and 309. A value of 25
                // makes this case return 1 and those four return 0. A fixed 25 is returned by
                // cases 307, 313, 316 and 326.
                return System.Convert.ToInt32((__getVar(3058) == 25));
            }
            case 301: {
                return System.Convert.ToInt32((__getVar(3058) == 1));
            }
            case 302: {
                // Bit-clear test with no outer !: 1 when bit 6 is 0, the exact opposite of case 0.
                // v = 0 gives 1 here and v = 64 gives 0; case 321 repeats it.
                return System.Convert.ToInt32(((__getVar(30025) & 64) == 0));
            }
            case 303: {
                // Bit 9 clear, the opposite of cases 16, 311 and 324. Case 304 tests bit 4 (16)
                // the same way, and no other case examines that bit.
                return System.Convert.ToInt32(((__getVar(30025) & 512) == 0));
            }
            case 304: {
                return System.Convert.ToInt32(((__getVar(30025) & 16) == 0));
            }
            case 305: {
                return System.Convert.ToInt32((__getVar(3058) == 1));
            }
            case 306: {
                return System.Convert.ToInt32((__getVar(3014) == 1));
            }
            case 307: {
                return System.Convert.ToInt32(25);
            }
            case 308: {
                return System.Convert.ToInt32(10);
            }
            case 309: {
                return System.Convert.ToInt32((__getVar(3058) == 1));
            }
            case 310: {
                // Tests 3014 for 0, while cases 22, 26, 90, 306 and 329 test 1. A value of 2 makes
                // all of them return 0.
                return System.Convert.ToInt32((__getVar(3014) == 0));
            }
            case 311: {
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 312: {
                return System.Convert.ToInt32((!(__getVar(30021) == 0)));
            }
            case 313: {
                return System.Convert.ToInt32(25);
            }
            case 314: {
                return System.Convert.ToInt32(10);
            }
            case 315: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 316: {
                return System.Convert.ToInt32(25);
            }
            case 317: {
                return System.Convert.ToInt32(10);
            }
            case 318: {
                // 3054 repeats the 3058 pattern: == 1 at cases 318, 320 and 323, == 25 at case
                // 319, and bit-clear tests at cases 321 and 322 between them.
                return System.Convert.ToInt32((__getVar(3054) == 1));
            }
            case 319: {
                return System.Convert.ToInt32((__getVar(3054) == 25));
            }
            case 320: {
                return System.Convert.ToInt32((__getVar(3054) == 1));
            }
            case 321: {
                return System.Convert.ToInt32(((__getVar(30025) & 64) == 0));
            }
            case 322: {
                return System.Convert.ToInt32(((__getVar(30025) & 512) == 0));
            }
            case 323: {
                return System.Convert.ToInt32((__getVar(3054) == 1));
            }
            case 324: {
                return System.Convert.ToInt32((!((__getVar(30025) & 512) == 0)));
            }
            case 325: {
                return System.Convert.ToInt32((!((__getVar(30025) & 64) == 0)));
            }
            case 326: {
                return System.Convert.ToInt32(25);
            }
            case 327: {
                return System.Convert.ToInt32(10);
            }
            case 328: {
                // Tests 3056 for 8. Case 330 has the identical expression, so the two always
                // agree.
                return System.Convert.ToInt32((__getVar(3056) == 8));
            }
            case 329: {
                return System.Convert.ToInt32((__getVar(3014) == 1));
            }
            case 330: {
                return System.Convert.ToInt32((__getVar(3056) == 8));
            }
            case 331: {
                return System.Convert.ToInt32(10);
            }
            case 332: {
                // Last explicit entry, returning a fixed 7. Every id from 333 up reaches the
                // default branch.
                return System.Convert.ToInt32(7);
            }
            default: {
                // Unmatched ids, including any negative id, go to the base class's
                // EvaluateExpression. What they return therefore depends on that implementation,
                // not on anything in this switch.
                return base.EvaluateExpression(expressionId);
            }
        }
    }
}
