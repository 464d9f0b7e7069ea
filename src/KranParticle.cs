/*
 * Starts or stops a set of particle systems together by toggling emission. Stopping only disables
 * emission, so particles already alive play out their lifetime.
 */
using UnityEngine;

public class KranParticle : MonoBehaviour {

	public ParticleSystem[] particle;

	public void StartParticle() {
		for (int i = 0; i < particle.Length; i++) {
			ParticleSystem.EmissionModule em = particle[i].emission;
			em.enabled = true;
			particle[i].Play();
		}
	}

	public void StopParticle() {
		for (int i = 0; i < particle.Length; i++) {
			ParticleSystem.EmissionModule em = particle[i].emission;
			em.enabled = false;
		}
	}
}
