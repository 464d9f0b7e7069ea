/*
 * A creature that grabs and drops the bottle. Grab seizes the bottle when its time is at least
 * 0.65, plays cutscenes when it is at most 0.5, and drops the bottle if already holding. Holding
 * mirrors variable 30151 and is restored from it on initialize. A drop unsticks the bottle with a
 * force and re-enables its collider. When the fly is marked in the bottle, a drop either awards an
 * achievement or, once variable 30155 clears, sends the fly down its escape path. Delayed calls
 * swap the render queue and the korek and szyjka objects to match the clips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

public class CzajnikZaparzacz : AdventureItem
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public MaterialRenderQueue materialQueue;
	public CzajnikButla butelka;

	public CzajnikMucha fly;
	public CzajnikOko oko;


	public bool Holding;

	public AnimationClip clipChomp;
	public AnimationClip clipChompGrab;
	public AnimationClip clipChompDrop;

	public AnimationClip[] Idles;

	public MaterialRenderQueue matRenderQ;



	/// <summary>
	/// CzajnikNodeDrinking sets this to true.
	/// </summary>
	public bool dropBlock;


	//////////////////

	//Nowe zmienne

	/////////////////

	public GameObject korek;
	public GameObject szyjka;

	public CzajnikButla czajnikButla;

	/// <summary>
	/// Applied to the bottle's force on every drop.
	/// </summary>
	public float butelkaUnStuckForce = 0.009f;

	///////////////////


	//////////////////////////////



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void OnInitialize()
	{
		base.OnInitialize();

		if(AdventureManager.Instance.GetVariable(30151) == 1)
			Holding = true;
		else
			Holding = false;


	}


	public override void Update()
	{
		base.Update();

		// While not holding, a random idle is cross-faded in whenever no clip is playing, so idles
		// follow one another.
		if(!Holding && !Graphics[0].GetComponent<Animation>().isPlaying)
			Graphics[0].GetComponent<Animation>().CrossFade(Idles[Random.Range(0, Idles.Length)].name, 0.3f);

	}


	public void Grab(string s, int i)
	{

		if(!Holding) {

			// For a bottle time strictly between 0.5 and 0.65 neither branch runs, and Grab does
			// nothing.
			if(butelka.time >= 0.65f) {				

				CutsceneManager.Instance.PlayCutsceneChecked(5, true);		

				Invoke("SoundGrab", 0.4f);
				Graphics[0].GetComponent<Animation>().Play(clipChompGrab.name);
				Invoke("SetRenderQFront", 0.3f);


				Holding = true;
				AdventureManager.Instance.SetVariable(30151, 1);

				czajnikButla.ChangeColliderState(false);

				oko.AddTargetViolett("", 0);
			}

			if(butelka.time <= 0.5f) {

				CutsceneManager.Instance.PlayCutsceneChecked(6, true);
				CutsceneManager.Instance.QueueCutscene(7);

				// Cutscene 8 is queued one second after 7 rather than together with it.
				Invoke("HelperCut", 1f);


			}
		} else
			DropFunction();

	}


	void HelperCut()
	{
		CutsceneManager.Instance.QueueCutscene(8);
	}



	void SoundGrab()
	{
		AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "2/podw butel lyzka");
	}


	void DropFunction()
	{



		Graphics[0].GetComponent<Animation>().Play(clipChompDrop.name);


		Invoke("SetRenderQBack", 0.6f);

		butelka.force = butelkaUnStuckForce;
		Holding = false;
		AdventureManager.Instance.SetVariable(30151, 0);

		czajnikButla.ChangeColliderState(true);

		// The fly leaves only when variable 402 is not 12. With 402 at 12, Violett is removed from
		// the eye and an achievement is set instead.
		if(AdventureManager.Instance.GetVariable(30150) == 1) {

			if(AdventureManager.Instance.GetVariable(402) == 12) {
				oko.RemoveTargetViolett("", 0);
				AdventureScene.Instance.SetAchievement("", (int)AchievementType.MuchaUwieziona);
			} else {
				
				AdventureManager.Instance.SetVariable(30150, 2);

				// Restarting keeps only one DelayOfLeave waiting.
				StopCoroutine("DelayOfLeave");
				StartCoroutine("DelayOfLeave");
			}

		} else
			oko.AddTargetViolett("", 0);

	}



	IEnumerator DelayOfLeave()
	{

		// Polls each frame, so the escape starts only after variable 30155 leaves 1;
		// CzajnikNodeWButelce sets it to 0.
		while(AdventureManager.Instance.GetVariable(30155) == 1)
			yield return 0;


		fly.nodes.Clear();
		fly.nodes.Add(fly.fly_Bootle_Escape_Path);
		fly.GetNewFly();
		fly.state = CzajnikMucha.MuchaState.fly;

		oko.AddTargetViolett("", 0);
	}


	/// <summary>
	/// Runs 0.3 s into the grab clip; queue 24 is set together with korek and szyjka shown, and
	/// input hints are turned off.
	/// </summary>
	void SetRenderQFront()
	{
		matRenderQ.ChangeRenderQueue(24);
		korek.SetActive(true);
		szyjka.SetActive(true);

		allowInputHint = false;
	}

	/// <summary>
	/// Runs 0.6 s into the drop clip and reverses SetRenderQFront.
	/// </summary>
	void SetRenderQBack()
	{
		matRenderQ.ChangeRenderQueue(18);
		korek.SetActive(false);
		szyjka.SetActive(false);

		allowInputHint = true;
	}


	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public void SetHolding(string s, int i)
	{
		// Values 0 and 1 apply the drop or hold visuals and collider at once, without touching
		// Holding or variable 30151; any other value does nothing.
		if(i == 0) {

			czajnikButla.ChangeColliderState(true);
			SetRenderQBack();
		}

		if(i == 1) {
			czajnikButla.ChangeColliderState(false);
			SetRenderQFront();
		}
	}

}
