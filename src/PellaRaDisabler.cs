/*
 * Turns off this object's collider and BroadcastCollider when the "SplashPellaRa" scene can be
 * loaded.
 */
using UnityEngine;

public class PellaRaDisabler : MonoBehaviour {
	
	void Start()
	{
		if(Application.CanStreamedLevelBeLoaded("SplashPellaRa") == true)
		{
			GetComponent<Collider>().enabled = false;
			GetComponent<BroadcastCollider>().enabled = false;
		}
	}
}
