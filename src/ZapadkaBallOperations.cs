/*
 * Flags that the ball waits at zapadka, so the trap's next Activate queues path for it.
 */
using UnityEngine;
public class ZapadkaBallOperations : WayPointOperationsMachine {

	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		machine.zapadka.ballwaits=true;
	}
}
