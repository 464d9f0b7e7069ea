/*
 * Emitter that slides linearly between two marker transforms; SetPositionProc(0.5) places it
 * halfway between procZero and procOneHundret. Start must run before SetEmition.
 */
using UnityEngine;

public class GuiBarParticle : MonoBehaviour
{
	public Transform procZero;
	public Transform procOneHundret;

	private ParticleSystem particle;


	void Start()
	{
		particle = GetComponent<ParticleSystem>();

	}

	public void SetEmition(bool state)
	{
		ParticleSystem.EmissionModule em = particle.emission;
		em.enabled = state;
	}

	public void SetPositionProc(float proc)
	{
		transform.localPosition = procZero.localPosition + (procOneHundret.localPosition - procZero.localPosition) * proc;
	}
}
