/*
 * Looks up the scene's BawialniaGoldbergMachine once at Start for subclasses; the parameterless
 * ExecuteOperations is emptied so its event is not raised.
 */
using UnityEngine;

public class WayPointOperationsMachine:WayPointOperations 
{

	protected BawialniaGoldbergMachine machine;
	
	public override void Start()
	{
		base.Start();
		machine = (BawialniaGoldbergMachine)GameObject.FindObjectOfType(typeof(BawialniaGoldbergMachine));
	}
	public override void ExecuteOperations(){}
}
