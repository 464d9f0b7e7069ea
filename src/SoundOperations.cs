using UnityEngine;


/// <summary>
/// Plays this waypoint's own SoundPlayer in the operation call that takes no mover.
/// </summary>
public class SoundOperations : WayPointOperations
{

	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		
		GetComponent<SoundPlayer>().Play();

	}
}
