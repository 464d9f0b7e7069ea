/*
 * After base waypoint operations, sets the scene's stand animation and activates cien.
 */
using UnityEngine;

public class CzajnikLabiryntEnterOperation : WayPointOperations
{
    public CzajnikScene scena;
    public GameObject cien;

    public override void ExecuteOperations()
    {
        base.ExecuteOperations();
        scena.SetCustomAnimToStand();

        cien.SetActive(true);
    }
}
