/*
 * When an object named "ROOT" enters the trigger, the camera looks at violett.
 */
using UnityEngine;

public class BudowaCamOut : MonoBehaviour
{
	public AdventureCamera adventureCamera;
	public Transform violett;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "ROOT")
		{
			adventureCamera.LookAt(violett, 0, 0.5f, false);
		}
	}
}
