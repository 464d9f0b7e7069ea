/*
 * Turns a candle flame smoothly toward a target and makes its light flicker.
 */
using UnityEngine;

public class BudowaFlame : MonoBehaviour
{
	public Transform target; 
	Quaternion targetRotation;
	public float speed;
	
	public Light candleLight;
	
	private float frame;
	
	void Start()
	{
		
	}

	public void Update()
	{		
		targetRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 10);
		
		frame += speed*Time.deltaTime;			
		// Cos ranges from -1 to 1, so the intensity swings between 0.5 and 2.5, with the phase
		// advancing speed radians per second.
		candleLight.intensity = Mathf.Cos(frame)+1.5f;
		
	}
}
