/*
 * Passes any trigger entry by an object tagged Player on to its bird's OnTrigger.
 */
using UnityEngine;

public class SamolotMewaDetector : MonoBehaviour 
{
    public SamolotMewa mewa;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			mewa.OnTrigger();
		}
	}
}
