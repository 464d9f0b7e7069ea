/*
 * A waypoint operation that runs the base operations, then disables the mover's looker and hides
 * cien.
 */
using UnityEngine;


public class CzajnikStartOperation : WayPointOperations
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CurvePathMover mover;

	public GameObject cien;



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void ExecuteOperations()
	{

		base.ExecuteOperations();

		mover.looker.enabled = false;

		cien.SetActive(false);

	}

}
