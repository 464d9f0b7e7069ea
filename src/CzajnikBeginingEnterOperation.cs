/*
 * After base waypoint operations, sets the scene's roll-back stand animation.
 */
using UnityEngine;

public class CzajnikBeginingEnterOperation : WayPointOperations
{
    public CzajnikScene scena;

    public override void ExecuteOperations()
    {
        base.ExecuteOperations();
        scena.SetCustomAnimToRollBackStand();

    }
}
