/*
 * A waypoint operation that, when executed, gives control back to the hero through
 * OgrodScene.EnableController.
 */
using UnityEngine;

public class OgrodMostek_Waypoint : WayPointOperations {

    public OgrodScene scene;
	public override void ExecuteOperations() {
		scene.EnableController();														//przywróć obsługę violetty w scenie
	}
}
