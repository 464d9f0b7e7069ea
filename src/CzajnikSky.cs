/*
 * Spins this object about Y, keeping X and Z; at speed 0.1 the Y angle is 10 degrees after 100 s.
 */
using UnityEngine;

public class CzajnikSky : MonoBehaviour
{   
	public float speed = 0.1f;

	//Sky rotation
	void Update()
	{
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, Time.time*speed, transform.eulerAngles.z);
	}
}
