/*
 * Switches a group of particle systems together to start, prefill or stop a water stream.
 */
using UnityEngine;



[System.Serializable]

public class WaterParticleSystem
{
	public ParticleSystem[] particles;

	public void Emit(bool state)
	{
		for(int i = 0; i< particles.Length; i++){
			ParticleSystem.EmissionModule emission = particles[i].emission;
			emission.enabled = state;
		}
	}

	public void Simulate(float time = 5f)
	{
		for(int i = 0; i< particles.Length; i++){
			ParticleSystem.EmissionModule emission = particles[i].emission;
			emission.enabled = true;
			// Simulating ahead before Play makes a stream appear already flowing, 5 seconds in by
			// default.
			particles[i].Simulate(time);
			particles[i].Play();
		}
	}

	public void Clear()
	{
		for(int i = 0; i< particles.Length; i++){
			// Clear also removes particles already in the air, unlike Emit(false).
			particles[i].Play();
			ParticleSystem.EmissionModule emission = particles[i].emission;
			emission.enabled = false;
			particles[i].Clear();
		}
	}
}
