/*
 * A stair trap. StairsGoUp moves the hero up curveUp under a custom animation while StepSpaces
 * toggles the mover's manualUpdate every stepSapce seconds. SteamStreamOn pulses steam emission
 * for 0.3 s. SteamFallDownOn stops the toggling, restores manualUpdate and sends the hero down
 * curve with another animation and a sound. ReachedNode waits for the last path end, then
 * BackToNormal runs 2.8 s later and drops the subscriptions.
 */
using UnityEngine;
using System.Collections;

public class CzajnikSchody : AdventureItem
{

	public ParticleSystem[] particle;

	public NPCController ctrl;

	public CurvePaths curve;
	public CurvePaths curveUp;

	CurvePathMover mover;

	int customAnimationId;
	int customAnimation;


	public float stepSapce;
	public bool startStep;
	bool prevState;

	void Start()
	{
		mover = ctrl.GetComponent<CurvePathMover>();
	}

	public void StairsGoUp(string a, int val)
	{
		// Moving the first waypoint to the hero makes the climb start where the hero stands.
		curveUp.waypoints[0].transform.position = ctrl.transform.position;

		mover.curvePaths.Add(curveUp);
		mover.looker.reverse = true;
		mover.looker.onlyY = true;

		// prevState lets SteamFallDownOn restore the mover's own setting; startStep sets the first
		// phase.
		prevState = mover.manualUpdate;
		mover.manualUpdate = startStep;



		// It is started by name so that SteamFallDownOn can stop it by name; otherwise it loops
		// forever.
		StartCoroutine("StepSpaces");

		ctrl.Reset();

		ctrl.DisableController();
		ctrl.AnimatorUpdated += OnAnimationUpdate;
		ctrl.ObjectUpdated += OnObjectUpdate;

		customAnimationId = Animator.StringToHash("CustomAnimation");
		customAnimation = 48;
		ctrl.Animator.SetInteger(customAnimationId, customAnimation);

	}


	IEnumerator StepSpaces()
	{
		float time = 0;
		while(true) {

			time += 1 * Time.deltaTime;

			// Example: with stepSapce 0.5, manualUpdate flips about every half second. Resetting
			// time to 0 drops any overshoot.
			if(time > stepSapce) {

				time = 0;

				if(mover.manualUpdate) {
					mover.manualUpdate = false;
				} else {
					mover.manualUpdate = true;
				}

			}

			yield return 0;

		}
	}





	public void SteamStreamOn()
	{

		for(int i = 0; i < particle.Length; i++) {
			ParticleSystem.EmissionModule em = particle[i].emission;
			em.enabled = true;
		}


		// Each call turns emission on and schedules it off 0.3 s later.
		Invoke("SteamStreamOff", 0.3f);


	}



	public void SteamFallDownOn()
	{


		mover.looker.reverse = false;
		mover.looker.onlyY = false;

		mover.curvePaths.Add(curve);
		// Removed again in BackToNormal.
		mover.Reached += ReachedNode;

		StopCoroutine("StepSpaces");
		mover.manualUpdate = prevState;


		customAnimationId = Animator.StringToHash("CustomAnimation");
		customAnimation = 46;
		ctrl.Animator.SetInteger(customAnimationId, customAnimation);

		GetComponent<SoundPlayer>().Play();
	}


	void SteamStreamOff()
	{

		for(int i = 0; i < particle.Length; i++) {
			ParticleSystem.EmissionModule em = particle[i].emission;
			em.enabled = false;
		}

	}

	public void ReachedNode()
	{
		// OnObjectUpdate applies 47 during the 2.8 s delay.
		if(mover.curvePath == null) {
			customAnimation = 47;
			Invoke("BackToNormal", 2.8f);
		}
	}

	public void BackToNormal()
	{
		ctrl.EnableController();
		ctrl.AnimatorUpdated -= OnAnimationUpdate;
		ctrl.ObjectUpdated -= OnObjectUpdate;
		mover.Reached -= ReachedNode;

	}

	public void OnAnimationUpdate()
	{
		mover.MakeMove();
	}

	void OnObjectUpdate()
	{
		// After the custom-tagged state is entered the value returns to 0, so the animation is not
		// triggered again.
		if(ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom")) {
			customAnimation = 0;
		}

		ctrl.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
