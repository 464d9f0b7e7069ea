/*
 * A waypoint operation that hides cien; unlike the other operations here, it does not call the
 * base ExecuteOperations.
 */
using UnityEngine;


public class CzajnikShadowOffOperation : WayPointOperations
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public GameObject cien;



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void ExecuteOperations()
	{
		
		cien.SetActive(false);

	}

}
