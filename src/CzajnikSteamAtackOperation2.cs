/*
 * A waypoint operation that starts the stairs fall-down. It is skipped only when variable 30151 is
 * 0 and 30150 is 1 together.
 */
using UnityEngine;

public class CzajnikSteamAtackOperation2 : WayPointOperations
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CzajnikSchody schody;



	///////////////////

	//FUNKCJE GRY

	////////////////////////



	public override void ExecuteOperations()
	{

		base.ExecuteOperations();

		if(!(AdventureManager.Instance.GetVariable(30151) == 0) | !(AdventureManager.Instance.GetVariable(30150) == 1)) {
			schody.SteamFallDownOn();
		}
	}


}
