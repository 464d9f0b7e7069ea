/*
 * Answers numbered expression ids through a switch that reads values with the inherited __getVar
 * and returns 1 or 0 for each comparison, a read value plus one, or a fixed number. The class
 * holds no fields, so each answer depends only on the id and the current reads. Ids with no case
 * here go on to BaseSceneEvaluator.EvaluateExpression.
 */
using System;
using UnityEngine;
[Serializable]
public class CzajnikEvaluator : BaseSceneEvaluator
{
	public CzajnikEvaluator()
	{

	}
	public override int EvaluateExpression(int expressionId)
	{
		switch(expressionId)
		{
		case 0:
			{
				return Convert.ToInt32(__getVar(30015) == 0);
				break;
			}
		case 1:
			{
				return Convert.ToInt32(__getVar(30154) == 0);
				break;
			}
		case 2:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}
		case 3:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}
		case 4:
			{
				// Cases 4, 6 and 8 work on the same value, 30156. Case 4 yields 1 below 5, case 6
				// returns the value plus one, and case 8 yields 1 only at exactly 5. For example,
				// 4 gives 1, 5 and 0, while 5 gives 0, 6 and 1. A value above 5 fails both tests.
				return Convert.ToInt32(__getVar(30156) < 5);
				break;
			}
		case 5:
			{
				return Convert.ToInt32(!(__getVar(30150) == 1));
				break;
			}
		case 6:
			{
				return Convert.ToInt32(__getVar(30156) + 1);
				break;
			}
		case 7:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}
		case 8:
			{
				return Convert.ToInt32(__getVar(30156) == 5);
				break;
			}
		case 9:
			{
				return Convert.ToInt32(!(__getVar(30150) == 1));
				break;
			}
		case 10:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 11:
			{
				// Cases 11, 17, 19, 20, 22 and 23 test ids 411, 412 and 414 against 7 or 8, and
				// cases 18, 21 and 24 return the constant 7.
				return Convert.ToInt32(__getVar(411) == 7);
				break;
			}
		case 12:
			{
				return Convert.ToInt32(__getVar(416) == 4);
				break;
			}
		case 13:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 14:
			{
				// Returns 30248 plus one without storing it. Case 15 checks for exactly 3, so a
				// value of 2 yields 3 here and 0 there.
				return Convert.ToInt32(__getVar(30248) + 1);
				break;
			}
		case 15:
			{
				return Convert.ToInt32(__getVar(30248) == 3);
				break;
			}
		case 16:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 17:
			{
				return Convert.ToInt32(__getVar(411) == 8);
				break;
			}
		case 18:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 19:
			{
				return Convert.ToInt32(__getVar(412) == 7);
				break;
			}
		case 20:
			{
				return Convert.ToInt32(__getVar(412) == 8);
				break;
			}
		case 21:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 22:
			{
				return Convert.ToInt32(__getVar(414) == 7);
				break;
			}
		case 23:
			{
				return Convert.ToInt32(__getVar(414) == 8);
				break;
			}
		case 24:
			{
				return Convert.ToInt32(7);
				break;
			}
		case 25:
			{
				return Convert.ToInt32(__getVar(30151) == 1);
				break;
			}
		case 26:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}
		case 27:
			{
				return Convert.ToInt32(__getVar(402) == 4);
				break;
			}
		case 28:
			{
				return Convert.ToInt32(__getVar(30152) == 1);
				break;
			}
		case 29:
			{
				return Convert.ToInt32(!(__getVar(30150) == 1));
				break;
			}
		case 30:
			{
				// Cases 30 to 32 test 30150 against 0, 1 and 2, so at most one of them yields 1.
				// Cases 5, 9 and 29 yield 1 for any value except 1, so a value of 2 passes both
				// case 32 and those cases.
				return Convert.ToInt32(__getVar(30150) == 0);
				break;
			}
		case 31:
			{
				return Convert.ToInt32(__getVar(30150) == 1);
				break;
			}
		case 32:
			{
				return Convert.ToInt32(__getVar(30150) == 2);
				break;
			}
		case 33:
			{
				return Convert.ToInt32(__getVar(30153) == 1);
				break;
			}
		case 34:
			{
				return Convert.ToInt32(__getVar(30150) == 0);
				break;
			}
		case 35:
			{
				return Convert.ToInt32(__getVar(30153) == 1);
				break;
			}
		case 36:
			{
				// For 417, case 36 checks == 1 and case 41 checks < 1, which also holds for
				// negative values. Cases 37 and 42 return the value plus one. A value of 0 gives 1
				// in case 41 and 1 in case 42.
				return Convert.ToInt32(__getVar(417) == 1);
				break;
			}
		case 37:
			{
				return Convert.ToInt32(__getVar(417) + 1);
				break;
			}
		case 38:
			{
				return Convert.ToInt32(2);
				break;
			}
		case 39:
			{
				return Convert.ToInt32(__getVar(30150) == 0);
				break;
			}
		case 40:
			{
				return Convert.ToInt32(__getVar(30153) == 1);
				break;
			}
		case 41:
			{
				return Convert.ToInt32(__getVar(417) < 1);
				break;
			}
		case 42:
			{
				return Convert.ToInt32(__getVar(417) + 1);
				break;
			}
		case 43:
			{
				return Convert.ToInt32(__getVar(30150) == 2);
				break;
			}
		case 44:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 45:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 46:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 47:
			{
				return Convert.ToInt32(1);
				break;
			}
		case 48:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 49:
			{
				return Convert.ToInt32(__getVar(30148) == 0);
				break;
			}
		case 50:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}
		case 51:
			{
				return Convert.ToInt32(__getVar(402) == 12);
				break;
			}
		case 52:
			{
				return Convert.ToInt32(__getVar(30150) == 1);
				break;
			}
		case 53:
			{
				// The && binds tighter than ||, so this reads as 30150 == 2, or else 30150 == 1
				// together with either 402 == 4 or 30151 == 1. For example, 30150 = 1 with 402 = 4
				// gives 1, while 30150 = 0 with 402 = 4 gives 0. Case 54 repeats this test.
				return Convert.ToInt32(__getVar(30150) == 2 || __getVar(30150) == 1 && (__getVar(402) == 4 || __getVar(30151) == 1));
				break;
			}
		case 54:
			{
				return Convert.ToInt32(__getVar(30150) == 2 || __getVar(30150) == 1 && (__getVar(402) == 4 || __getVar(30151) == 1));
				break;
			}
		case 55:
			{
				return Convert.ToInt32(!(__getVar(408) == 1));
				break;
			}
		case 56:
			{
				return Convert.ToInt32(__getVar(408) == 1);
				break;
			}
		case 57:
			{
				return Convert.ToInt32(__getVar(30153) == 1);
				break;
			}
		case 58:
			{
				return Convert.ToInt32(12);
				break;
			}
		case 59:
			{
				return Convert.ToInt32(__getVar(409) == 1);
				break;
			}
		case 60:
			{
				return Convert.ToInt32(__getVar(409) == 1);
				break;
			}
		case 61:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 62:
			{
				return Convert.ToInt32(__getVar(30149) == 1);
				break;
			}
		case 63:
			{
				return Convert.ToInt32(__getVar(402) == 12);
				break;
			}
		case 64:
			{
				return Convert.ToInt32(__getVar(30151) == 1);
				break;
			}
		case 65:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 66:
			{
				return Convert.ToInt32(4);
				break;
			}
		case 67:
			{
				return Convert.ToInt32(0);
				break;
			}
		case 68:
			{
				return Convert.ToInt32(__getVar(30020) == 402);
				break;
			}
		case 69:
			{
				return Convert.ToInt32(__getVar(402) == 4);
				break;
			}
		case 70:
			{
				return Convert.ToInt32(__getVar(30155) == 0);
				break;
			}
		case 71:
			{
				return Convert.ToInt32(__getVar(30151) == 1);
				break;
			}
		case 72:
			{
				return Convert.ToInt32(12);
				break;
			}
		case 73:
			{
				// Cases 73 to 90 pair a test against 10 with the constant 11. Case 89 also
				// requires 409 == 4, so 423 = 10 with 409 = 1 gives 0.
				return Convert.ToInt32(__getVar(418) == 10);
				break;
			}
		case 74:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 75:
			{
				return Convert.ToInt32(__getVar(419) == 10);
				break;
			}
		case 76:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 77:
			{
				return Convert.ToInt32(__getVar(420) == 10);
				break;
			}
		case 78:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 79:
			{
				return Convert.ToInt32(__getVar(424) == 10);
				break;
			}
		case 80:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 81:
			{
				return Convert.ToInt32(__getVar(425) == 10);
				break;
			}
		case 82:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 83:
			{
				return Convert.ToInt32(__getVar(426) == 10);
				break;
			}
		case 84:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 85:
			{
				return Convert.ToInt32(__getVar(421) == 10);
				break;
			}
		case 86:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 87:
			{
				return Convert.ToInt32(__getVar(422) == 10);
				break;
			}
		case 88:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 89:
			{
				return Convert.ToInt32(__getVar(423) == 10 && __getVar(409) == 4);
				break;
			}
		case 90:
			{
				return Convert.ToInt32(11);
				break;
			}
		case 91:
			{
				return Convert.ToInt32(__getVar(30151) == 0);
				break;
			}

		}
		// Ids outside 0 to 91 reach this call, and its result is returned unchanged.
		return base.EvaluateExpression(expressionId);

	}
}
