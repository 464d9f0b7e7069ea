/*
 * Drives a wake emitter from the ship's speed: while shipAnimation plays, the distance moved per
 * second sets particle energy, and emission stops below 0.01.
 */
using UnityEngine;

public class WyspaShipTrail : MonoBehaviour
{
    public Animation shipAnimation;
    public Transform shipTransform;
	public ParticleEmitter partEmiter;
	
	public float multiSpeed = 3f;
	public float minSpeed = 0.3f;
	
	Vector3 lastPosition;
	bool updated = false;
	
	
	void Start()
	{
		partEmiter.ClearParticles();
		partEmiter.minEnergy = 0f;
		partEmiter.maxEnergy = 0f;
	}
	
	void Update()
	{
		if(shipAnimation.isPlaying)
		{
			if(updated == false)
				lastPosition = shipAnimation.transform.position;
			float speed = Vector3.Distance(lastPosition, shipTransform.position) / Time.deltaTime;
			
			if(speed < 0.01f)
			{
				speed = 0f;
				partEmiter.emit = false;
			}
			else
			{
				partEmiter.emit = true;
				// Example: a speed of 0.1 is raised to minSpeed 0.3, giving energy 0.9 with
				// multiSpeed 3.
				if(speed < minSpeed)
					speed = minSpeed;
			}
			
			partEmiter.minEnergy = speed * multiSpeed;
			partEmiter.maxEnergy = partEmiter.minEnergy;
			lastPosition = shipTransform.position;
			updated = true;
		}
		else
		{
			updated = false;
		}
	}

}
