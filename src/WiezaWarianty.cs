/*
 * Maps the seven lever states, written as a string of digits, to an index into the elevator's
 * range table, and picks a fallback index when a combination is not listed.
 */
using UnityEngine;

public class WiezaWarianty : MonoBehaviour
{
    /// <summary>
    /// The string is parsed as a number, so a leading '0' drops out: "0100110" parses to 100110 and
    /// returns 1. Unlisted combinations return -1, and a string that is not all digits makes
    /// int.Parse throw.
    /// </summary>
    public int GetRangeId(string wariantString)
    {
        switch (int.Parse(wariantString))
        {
            case 100110:
                return 1;
            case 1100110:
                return 3;
            case 1000110:
                return 0;
            case 1010110:
                return 5;
            case 1111110:
                return 1;
            case 1011110:
                return 1;
            case 1111100:
                return 1;
            case 1011100:
                return 1;
            case 1111010:
                return 2;
            case 1011010:
                return 2;
            case 1111000:
                return 4;
            case 1110110:
                return 5;
            case 1110000:
                return 4;
            case 1110010:
                return 1;
            case 1010010:
                return 1;
            case 1100010:
                return 1;
            case 1101010:
                return 5;
        }
        return -1;
    }

    /// <summary>
    /// Fallback chosen by the lever just changed: lever 6 gives 6 if it is now '1', else 2; levers
    /// 0 and 1 give 3, lever 2 gives 4, levers 3 to 5 give 5 and any other id gives 4.
    /// </summary>
    public int GetAnother(string wariantString, int id)
    {
        if (id == 6)
        {
            if(wariantString[id] == '1')
            {
                return 6;
            }
            else
            {
                return 2;
            }
        }
        if(id == 0 || id == 1)
        {
            return 3;
        }
        if (id == 2)
        {
            return 4;
        }
        if (id == 3 || id == 4 || id == 5)
        {
            return 5;
        }
        return 4;
    }
}
