/*
 * A waypoint operation that pulses the stairs steam twice, 0.4 s apart. It is skipped only when
 * variable 30151 is 0 and 30150 is 1 together.
 */
using UnityEngine;

public class CzajnikSteamAtackOperation : WayPointOperations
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
			schody.SteamStreamOn();
			// The second pulse comes 0.1 s after the first one's 0.3 s off call.
			Invoke("SteamStreamOn", 0.4f);
		}
	}

	void SteamStreamOn()
	{

		schody.SteamStreamOn();
	}

}
