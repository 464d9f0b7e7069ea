/*
 * Hooks the rowing boat's position clips to the rowing animation, bow particles and
 * WyspaController. Every path clip calls OnPathStarted at its first frame. At its end,
 * CLIP_IDLE_WINDA calls OnPathToWindaFinished, CLIP_IDLE_KARTKA calls OnPathToNutkiFinished, and
 * all others call OnPathFinished. Each finish handler stops rowing, sets the rowing pose to its
 * last frame, tells the controller which ride ended and turns the particles off.
 */
using UnityEngine;

public class SmallBoatPositionAnimations : AnimationHandler
{
	private const string CLIP_WINDA_IDLE = "Lodka_poz_winda_idle";
	private const string CLIP_IDLE_WINDA = "Lodka_poz_idle_winda";
	private const string CLIP_IDLE_KARTKA = "Lodka_poz_idle_kartka";
	private const string CLIP_IDLE_GORA_IDLE = "Lodka_poz_idle_gora_idle";
	private const string CLIP_IDLE_DOL_IDLE = "Lodka_poz_idle_dol_idle";
	private const string CLIP_IDLE_LABEDZIE_IDLE = "Lodka_poz_idle_labedzie_idle";
	private const string CLIP_IDLE_WYSEPKA = "Lodka_poz_idle_wysepka";
	private const string CLIP_WYSEPKA_IDLE = "Lodka_poz_wysepka_idle";
	private const string CLIP_KARTKA_IDLE = "Lodka_poz_kartka_idle";
	/// <summary>
	/// Legacy Animation holding the LudkaWioslowanie state that every start and finish handler
	/// drives.
	/// </summary>
	public Animation Wioslowanie;
	public WyspaController controller;
	public GameObject[] KliwaterParticles;
	
	public SmallBoatPositionAnimations()
	{
	}

	public override void Awake()
	{
		base.Awake();
		// Start events sit at time 0, so rowing and particles begin with the boat's movement.
		BuildOnStartedEvent("Lodka_poz_winda_idle", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_winda", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_kartka", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_gora_idle", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_dol_idle", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_labedzie_idle", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_idle_wysepka", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_wysepka_idle", "OnPathStarted", 0f);
		BuildOnStartedEvent("Lodka_poz_kartka_idle", "OnPathStarted", 0f);
		BuildOnFinishedEvent("Lodka_poz_winda_idle", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_idle_winda", "OnPathToWindaFinished", 1f);
		// Only these two destinations have their own finish handlers. Every other clip, including
		// the return rides, ends in OnPathFinished.
		BuildOnFinishedEvent("Lodka_poz_idle_kartka", "OnPathToNutkiFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_idle_gora_idle", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_idle_dol_idle", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_idle_labedzie_idle", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_idle_wysepka", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_wysepka_idle", "OnPathFinished", 1f);
		BuildOnFinishedEvent("Lodka_poz_kartka_idle", "OnPathFinished", 1f);
	}

	private void OnRowingFinished()
	{
		if (!WyspaScene.IsLowEnd)
		{
			// Every emitter in KliwaterParticles is switched, and an empty array switches none.
			// Low-end mode skips this.
			for (int i = 0; i < KliwaterParticles.Length; i++)
			{
				ParticleEmitter l_ParticleEmitter = KliwaterParticles[i].GetComponent<ParticleEmitter>();
				l_ParticleEmitter.emit = false;
			}
		}
	}
	
	private void OnRowingStarted()
	{
		if (!WyspaScene.IsLowEnd)
		{
			for (int i = 0; i < KliwaterParticles.Length; i++)
			{
				ParticleEmitter l_ParticleEmitter = KliwaterParticles[i].GetComponent<ParticleEmitter>();
				l_ParticleEmitter.emit = true;
			}
		}
	}

	public void OnPathFinished()
	{
		Wioslowanie.Stop("LudkaWioslowanie");
		// Sampling at the clip length after Stop sets the rowing pose to the clip's last frame,
		// wherever playback was.
		Wioslowanie["LudkaWioslowanie"].clip.SampleAnimation(Wioslowanie.gameObject, Wioslowanie["LudkaWioslowanie"].length);
		controller.OnSmallBoatPathFinished();
		OnRowingFinished();
	}

	public void OnPathStarted()
	{
		// Sampled at 0 before Play so rowing starts from the clip's first pose.
		Wioslowanie["LudkaWioslowanie"].clip.SampleAnimation(Wioslowanie.gameObject, 0f);
		Wioslowanie.Play("LudkaWioslowanie");
		controller.OnSmallBoatPathStarted();
		OnRowingStarted();
	}

	public void OnPathToNutkiFinished()
	{
		Wioslowanie.Stop("LudkaWioslowanie");
		Wioslowanie["LudkaWioslowanie"].clip.SampleAnimation(Wioslowanie.gameObject, Wioslowanie["LudkaWioslowanie"].length);
		controller.OnSmallBoatPathToNutkiFinished();
		OnRowingFinished();
	}

	public void OnPathToWindaFinished()
	{
		Debug.Log("OnPathToWindaFinished");
		Wioslowanie.Stop("LudkaWioslowanie");
		Wioslowanie["LudkaWioslowanie"].clip.SampleAnimation(Wioslowanie.gameObject, Wioslowanie["LudkaWioslowanie"].length);
		controller.OnSmallBoatRideToElevatorFinished();
		OnRowingFinished();
	}
}
