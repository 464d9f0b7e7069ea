/*
 * Runs the water-routing puzzle scene. On entry it rebuilds the taps and weights and the plugs
 * from saved game variables. It then works out which gutter the water reaches on each of three
 * levels and samples the finished water, particle and winch state without animating it. Later
 * changes from BudowaUchwyty or animation events call CalculateWaterFlow with the pipe that
 * changed; it clones kurtynaOrigin to animate the water hiding and showing. Update eases the winch
 * animation toward running or stopped from kolowrotekOn, and SetKolowrotek switches the lift on.
 * Camera displacement is saved after the base scene data.
 */
using UnityEngine;
using System.Collections;

public class BudowaScene : AdventureScene
{
	public BudowaKorki korki;
	public BudowaUchwyty uchwyty;
	public GameObject[] water;
	public float[] waterSpeed;
	public ParticleSystem[] kolowrotekParticle;
	public GameObject kolowrotek;
	/// <summary>
	/// Cached "Take 001" state of the winch; assigned in OnBeforeEnter and read by Update and
	/// SampleWater, so it must be set before either runs.
	/// </summary>
	public AnimationState kolowotekState;
	bool kolowrotekOn;
	public Transform rynna;
	public GameObject rynna_child;
	public GameObject[] waterRynna;
	public GameObject waterRura15;
	public GameObject waterWyplyw;
	public bool wyplywActive;
	public NPCController npcController;
	int changePoz;
	public GameObject kurtynaOrigin;
	bool canDragg;
	public bool IsWindaOn{
		get{
			return kolowrotekOn;
		}
	}
	public override int OnBeforeEnter(bool play)
	{
		waterFallSound.SetPlayerParams();
		korki.Init();
		uchwyty.Init();
		// Gives the component on kurtynaOrigin the scene's water objects, so the clones that
		// CalculateWaterFlow makes from kurtynaOrigin have them to work on.
		BudowaWaterCoroutine bw = kurtynaOrigin.GetComponent<BudowaWaterCoroutine>();
		bw.water = new GameObject[this.water.Length];
		for (int i = 0; i < this.water.Length; i++)
		{
			bw.water[i] = this.water[i];
		}

		bw.waterRynna = new GameObject[this.waterRynna.Length];
		for (int i = 0; i < this.waterRynna.Length; i++)
		{
			bw.waterRynna[i] = this.waterRynna[i];
		}

		// The clip is started looping with speed 0, so it sits still on its first frame until
		// Update eases the speed up.
		kolowotekState = kolowrotek.GetComponent<Animation>()["Take 001"];
		kolowotekState.wrapMode = WrapMode.Loop;
		kolowrotek.GetComponent<Animation>().Play("Take 001");
		kolowotekState.speed = 0.0f;

		// Restores the pipe camera view when game variable 30346 is 16.
		if(AdventureManager.Instance.GetVariable(30346) == 16)
		{
			SetCameraOnPipes(string.Empty, 2);
		}
		rynna_child.transform.parent = rynna;
		// Each stream plays at 1 / tiling_y, so a longer texture plays more slowly: tiling_y 2
		// gives speed 0.5.
		waterSpeed = new float[water.Length];
		for (int i = 0; i < water.Length; i++)
		{
			waterSpeed[i] = 1.0f / water[i].GetComponent<BudowaWaterDeactivator>().tiling_y;
			water[i].GetComponent<Animation>()["water_hide"].speed = waterSpeed[i];
			water[i].GetComponent<Animation>()["water_fall"].speed = waterSpeed[i];
			water[i].SetActive(false);
		}
		for (int holeId = 0; holeId < holeParticles.Length; holeId++)
		{
			holeParticles[holeId].Clear();
		}

		float waterWyplywSpeed = 1.0f / waterWyplyw.GetComponent<BudowaWaterDeactivator>().tiling_y;
		waterWyplyw.GetComponent<Animation>()["water_hide"].speed = waterWyplywSpeed;
		waterWyplyw.GetComponent<Animation>()["water_fall"].speed = waterWyplywSpeed;
		waterWyplyw.SetActive(false);
		// Passing 99 makes CalculateWaterFlow sample the end states instead of animating. This
		// needs the streams hidden and the winch state cached above first.
		CalculateWaterFlow(string.Empty, 99);

		for (int i = 0; i < kolowrotekParticle.Length; i++)
		{
			kolowrotekParticle[i].Clear();
		}

		waterFallEvent.onAnimationEvent += WaterFallEvent;

		holeParticleEvent[0].onAnimationEvent += OnHole_0_Event;
		holeParticleEvent[1].onAnimationEvent += OnHole_1_Event;
		holeParticleEvent[2].onAnimationEvent += OnHole_2_Event;
		holeParticleEvent[3].onAnimationEvent += OnHole_3_Event;
		holeParticleEvent[4].onAnimationEvent += OnHole_4_Event;
		holeParticleEvent[5].onAnimationEvent += OnHole_5_Event;

		// Returns -1 from the override.
		return -1;
	}

	public override bool CanPlayCutscene { 
		get { 
			// Cutscenes are allowed only when none is playing or the current one can be broken,
			// and the NPC is not in its Ladder state.
			return (cutsceneScript != null && (!cutsceneScript.IsPlaying || cutsceneScript.CanBreak) && AllowCutscene && npcController != null && npcController.state != NPCController.State.Ladder); 
		}
	}
	
	/// <summary>
	/// 1 allows saving and 0 forbids it; any other value leaves it as it was.
	/// </summary>
	public void AllowSaving(string s, int p){
		if(p == 1){
			AllowSaveGame = true;
		}
		if(p == 0){
			AllowSaveGame = false;
		}
	}
	public override void Update()
	{
		base.Update();
		// SmoothStep eases the speed toward 1 or 0. With deltaTime 0.02 the blend is 0.1, smoothed
		// to 0.028, so the wheel speeds up and slows down gradually.
		if(kolowrotekOn){
			kolowotekState.speed = Mathf.SmoothStep(kolowotekState.speed, 1f, Time.deltaTime * 5f);
		} else {
			kolowotekState.speed = Mathf.SmoothStep(kolowotekState.speed, 0f, Time.deltaTime * 3f);
		}
		// Once its hit animation has ended, the hammer drifts toward a fixed resting rotation.
		if(mlotek.gameObject.activeSelf && !mlotek.GetComponent<Animation>().isPlaying){
			mlotek.transform.rotation = Quaternion.Lerp(mlotek.transform.rotation, Quaternion.Euler(-80f, -40f, 90f), Time.deltaTime * 2.8f);
		}
	}

	/// <summary>
	/// id indexes the three gutter levels, 0 to 2.
	/// </summary>
	public void ActivateWater(int id, int p){
		activeWater[id] = p;
	}
	/// <summary>
	/// Gutter index reached on each of the three levels, or -1 when the water stops above that
	/// level.
	/// </summary>
	public int[] waterPoz = new int[3];
	/// <summary>
	/// Gutter index currently showing water on each level; CalculateWaterFlow and SampleWater
	/// compare it with waterPoz.
	/// </summary>
	public int[] activeWater = new int[3];

	/// <summary>
	/// Level one comes from PierwszaRynna unless game variable 2815 is 20. Level two is worked out
	/// only for a first gutter above 0, and level three only if level two was found. Example: the
	/// first gutter is 5, neither korekState entry is 4, so level two is 8. If kranState[9] is 8,
	/// level three is 15, the gutter that feeds the winch.
	/// </summary>
	public void CalculateWaterFlow(string s = "", int p = -1){
		if(AdventureManager.Instance.GetVariable(2815) == 20){
			waterPoz[0] = -1;
		} else {
			waterPoz[0] = PierwszaRynna();
		}
		if(waterPoz[0] > 0 && waterPoz[0] != -1){
			waterPoz[1] = DrugaRynna(waterPoz[0]);
            if (waterPoz[1] != -1) {
                waterPoz[2] = TrzeciaRynna(waterPoz[1]);
            }else {
                waterPoz[2] = -1;
            }
		} else {
			waterPoz[1] = -1;
			waterPoz[2] = -1;
		}
		if(p == 99){
			SampleWater();
		} else {

			changePoz = p;
			// Two clones of kurtynaOrigin animate the change: one hides and one shows the water at
			// the changed pipe.
			GameObject go1 = (GameObject)Instantiate(kurtynaOrigin);
			GameObject go2 = (GameObject)Instantiate(kurtynaOrigin);
			go1.transform.parent = kurtynaOrigin.transform.parent;
			go2.transform.parent = kurtynaOrigin.transform.parent;
			go2.GetComponent<BudowaWaterCoroutine>().Hide(changePoz);
			go1.GetComponent<BudowaWaterCoroutine>().Show(changePoz);
			// Clears the first level whose active gutter equals the changed pipe.
			for (int i = 0; i < 3; i++)
			{
				if(changePoz == activeWater[i]){
					activeWater[i] = -1;
					break;
				}

			}
		}

	}
	/// <summary>
	/// Sets every object to its end pose at once, as on scene entry. It also caches
	/// waterRynnaState, which RynnaMoved uses later.
	/// </summary>
	private void SampleWater(){
		waterRynnaState = waterRura15.GetComponent<Animation>()["Take 001"];
		int valindex = AdventureManager.Instance.GetVariable(2816);
		// When game variable 2816 is 21 the moving pipe is posed at the end of its clip, otherwise
		// at its start.
		if(valindex == 21)
		{
			waterRura15.GetComponent<Animation>()["Take 001"].clip.SampleAnimation(waterRura15, waterRura15.GetComponent<Animation>()["Take 001"].length);
		} else {
			waterRura15.GetComponent<Animation>()["Take 001"].clip.SampleAnimation(waterRura15, 0);
		}
		for (int i = 0; i < 3; i++)
		{
			if(waterPoz[i] != -1){
				water[waterPoz[i]].SetActive(true);
				water[waterPoz[i]].GetComponent<Animation>()["water_fall"].clip.SampleAnimation(water[waterPoz[i]], water[waterPoz[i]].GetComponent<Animation>()["water_fall"].length);
				SampleWaterParticles(waterPoz[i]);
				// Water reaching gutter 15 goes to waterRynna[0] and starts the winch when
				// variable 2816 is 21. Otherwise it goes to waterRynna[1] and the winch stays off.
				if(i == 2 && waterPoz[2] == 15){
					if(valindex == 21)
					{
						waterRynna[0].SetActive(true);
						waterRynna[1].SetActive(false);
						waterRynna[0].GetComponent<Animation>()["water_fall"].clip.SampleAnimation(waterRynna[0], waterRynna[0].GetComponent<Animation>()["water_fall"].length);

						kolowrotekOn = true;
						kolowotekState.speed = 1.0f;
						for (int j = 0; j < kolowrotekParticle.Length; j++)
						{
							ParticleSystem.EmissionModule emission = kolowrotekParticle[j].emission;
							emission.enabled = true;
						}
					} else {
						waterRynna[0].SetActive(false);
						waterRynna[1].SetActive(true);
						waterRynna[1].GetComponent<Animation>()["water_fall"].clip.SampleAnimation(waterRynna[1], waterRynna[1].GetComponent<Animation>()["water_fall"].length);
						kolowrotekOn = false;
						kolowotekState.speed = 0.0f;
						for (int j = 0; j < kolowrotekParticle.Length; j++)
						{
							ParticleSystem.EmissionModule emission = kolowrotekParticle[j].emission;
							emission.enabled = false;
						}
					}
				}
				if(i == 2 && waterPoz[2] != 15){
					waterRynna[0].SetActive(false);
					waterRynna[1].SetActive(false);
					kolowrotekOn = false;
					kolowotekState.speed = 0.0f;
					for (int j = 0; j < kolowrotekParticle.Length; j++)
					{
						ParticleSystem.EmissionModule emission = kolowrotekParticle[j].emission;
						emission.enabled = false;
					}
				}
			} else {
				// With no second level, a first gutter of 1, 3 or 5 shows the outflow stream.
				if(i == 2 && waterPoz[1] == -1){
					if(waterPoz[0] == 1 || waterPoz[0] == 3 || waterPoz[0] == 5){
						waterWyplyw.SetActive(true);
						waterWyplyw.GetComponent<Animation>()["water_fall"].clip.SampleAnimation(waterWyplyw, waterWyplyw.GetComponent<Animation>()["water_fall"].length);
						wyplywActive = true;
					}
				}
				waterRynna[0].SetActive(false);
				waterRynna[1].SetActive(false);
				kolowrotekOn = false;
				kolowotekState.speed = 0.0f;
				for (int j = 0; j < kolowrotekParticle.Length; j++)
				{
					ParticleSystem.EmissionModule emission = kolowrotekParticle[j].emission;
					emission.enabled = false;
				}
			}
			activeWater[i] = waterPoz[i];
		}
	}

	/// <summary>
	/// Maps gutter index to hole emitter: 1→0, 3→1, 5→2, 10→3, 8→4, 15→5; other gutters have none.
	/// Simulating 5 s makes the spray look as if it has been running.
	/// </summary>
	private void SampleWaterParticles(int id)
    {
		switch (id)
		{
			case 1:
			{
				holeParticles[0].Simulate(5f);
				break;
			}
			case 3:
			{
				holeParticles[1].Simulate(5f);
				break;
			}
			case 5:
			{
				holeParticles[2].Simulate(5f);
				break;
			}
			case 10:
			{
				holeParticles[3].Simulate(5f);
				break;
			}
			case 8:
			{
				holeParticles[4].Simulate(5f);
				break;
			}
			case 15:
			{
				holeParticles[5].Simulate(5f);
				break;
			}
		}
	}

	/// <summary>
	/// Checks the top-level gutters in order and returns the first match. Even indexes pass when
	/// that tap's kranState is 8. Odd indexes 1, 3 and 5 pass when neither korekState entry equals
	/// 0, 1 or 2 in turn. Returns -1 if none passes.
	/// </summary>
	private int PierwszaRynna(){
		if(uchwyty.kranState[0] == 8){
			return 0;
		}
		if(korki.korekState[0] != 0 && korki.korekState[1] != 0){
			return 1;
		}
		if(uchwyty.kranState[1] == 8){
			return 2;
		}
		if(korki.korekState[0] != 1 && korki.korekState[1] != 1){
			return 3;
		}
		if(uchwyty.kranState[2] == 8){
			return 4;
		}
		if(korki.korekState[0] != 2 && korki.korekState[1] != 2){
			return 5;
		}
		if(uchwyty.kranState[3] == 8){
			return 6;
		}
		return -1;
	}
	/// <summary>
	/// Only starts 1, 3 and 5 lead to a second level; a lower start skips the earlier checks. Start
	/// 3 tries gutters 10 and 11, and start 1 tries only 11.
	/// </summary>
	private int DrugaRynna(int startPoz){
        if (startPoz == 5) {
            if (korki.korekState[0] != 4 && korki.korekState[1] != 4) {
                return 8;
            }
            if (uchwyty.kranState[5] == 8) {
                return 9;
            }
            if (korki.korekState[0] != 5 && korki.korekState[1] != 5) {
                return 10;
            }
            if (uchwyty.kranState[6] == 8) {
                return 11;
            }
        }
        if (startPoz == 3) {
            if (korki.korekState[0] != 5 && korki.korekState[1] != 5) {
                return 10;
            }
            if (uchwyty.kranState[6] == 8) {
                return 11;
            }
        }
        if (startPoz == 1) {
            if (uchwyty.kranState[6] == 8) {
                return 11;
            }
        }
		return -1;
	}
	/// <summary>
	/// Only starts 10 and 8 lead on; 15 means tap 9 is up (kranState 8).
	/// </summary>
	private int TrzeciaRynna(int startPoz){
        if (startPoz == 10) {
            if (uchwyty.kranState[8] == 8) {
                return 13;
            }
            if (korki.korekState[0] != 7 && korki.korekState[1] != 7) {
                return 14;
            }
            if (uchwyty.kranState[9] == 8) {
                return 15;
            }
            if (korki.korekState[0] != 8 && korki.korekState[1] != 8) {
                return 16;
            }
        }
        if (startPoz == 8) {
            if (uchwyty.kranState[9] == 8) {
                return 15;
            }
            if (korki.korekState[0] != 8 && korki.korekState[1] != 8) {
                return 16;
            }
        }

		return -1;
	}
	/// <summary>
	/// The order must match Read: base data first, then the camera displacement Vector3.
	/// </summary>
	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
		writer.Write(adventureCamera.cameraDisplacement);
	}
	
	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		adventureCamera.cameraDisplacement = reader.ReadVector3();
	}
	public bool CanViolettDragg{
		get{
			return canDragg;
		}
	}
	/// <summary>
	/// Only 1 enables dragging; any other value disables it.
	/// </summary>
	public void CanDragg(string s, int _canDragg){
		if(_canDragg == 1){
			canDragg = true;
		} else {
			canDragg = false;
		}
	}
	bool onBike;
	public bool IsViolettOnBike{
		get{
			return onBike;
		}
	}
	public Transform[] cameraTarget;
	/// <summary>
	/// p 0 points the camera at the target for the current aspect ratio: 4:3→0, 3:2→1, 16:10→2,
	/// ASPECT_16_96→3, 16:9→4. p 1 goes back to the hero. p 2 follows the same targets at zoom -8.
	/// </summary>
	public void SetCameraOnPipes(string s, int p){
		if(p == 0){
			onBike = true;
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_4_3){
				adventureCamera.LookAt(cameraTarget[0], -8.0f, 0.35f);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_3_2){
				adventureCamera.LookAt(cameraTarget[1], -8.0f, 0.35f);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_10){
				adventureCamera.LookAt(cameraTarget[2], -8.0f, 0.35f);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_96){
				adventureCamera.LookAt(cameraTarget[3], -8.0f, 0.35f);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_9){
				adventureCamera.LookAt(cameraTarget[4], -8.0f, 0.35f);
			}
		}
		if(p == 1){
			onBike = false;
			adventureCamera.LookAt(currentHero.transform, 0.0f, 0.5f);
		}
		if(p == 2){
			onBike = true;
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_4_3){
				adventureCamera.SetFollowTarget(cameraTarget[0], true);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_3_2){
				adventureCamera.SetFollowTarget(cameraTarget[1], true);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_10){
				adventureCamera.SetFollowTarget(cameraTarget[2], true);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_96){
				adventureCamera.SetFollowTarget(cameraTarget[3], true);
			}
			if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_9){
				adventureCamera.SetFollowTarget(cameraTarget[4], true);
			}
			adventureCamera.ZoomValue = -8.0f;
		}
	}
	AnimationState waterRynnaState;
	public BudowaWinda elevator;
	/// <summary>
	/// p 0 plays the pipe clip forward at a third of normal speed. p 1 plays it backward from the
	/// end by starting at normalizedTime 1 with negative speed. Sample applies the first pose in
	/// the same frame. p 9 starts the water fall on the gutter that matches variable 2816.
	/// </summary>
	public void RynnaMoved(string s, int p){
		if(p == 0){
			waterRura15.GetComponent<Animation>().Play("Take 001");
			waterRynnaState.speed = 0.333f;
			waterRura15.GetComponent<Animation>().Sample();
			if(waterPoz[2] == 15){
				waterRynna[1].GetComponent<Animation>().Play("water_hide");
				waterRynna[1].GetComponent<Animation>()["water_hide"].speed = 1;
				waterRynna[1].GetComponent<Animation>().Sample();
			}
		}
		if(p == 1){
			waterRura15.GetComponent<Animation>().Play("Take 001");
			waterRynnaState.speed = -0.333f;
			waterRynnaState.normalizedTime = 1.0f;
			waterRura15.GetComponent<Animation>().Sample();
			if(waterPoz[2] == 15){
				waterRynna[0].GetComponent<Animation>().Play("water_hide");
				waterRynna[0].GetComponent<Animation>()["water_hide"].speed = 3;
				waterRynna[0].GetComponent<Animation>().Sample();
				// Started by name, so the string must match the coroutine's name.
				StartCoroutine("SetKolowrotek", false);
			}
		}
		if(p == 9){
			if(waterPoz[2] == 15){
				if(AdventureManager.Instance.GetVariable(2816) == 21)
				{
					waterRynna[0].SetActive(true);
					waterRynna[0].GetComponent<Animation>().Play("water_fall");
					waterRynna[0].GetComponent<Animation>()["water_fall"].speed = 3;
					waterRynna[0].GetComponent<Animation>().Sample();
					StartCoroutine("SetKolowrotek", true);
				} else {
					waterRynna[1].SetActive(true);
					waterRynna[1].GetComponent<Animation>().Play("water_fall");
					waterRynna[1].GetComponent<Animation>()["water_fall"].speed = 1;
					waterRynna[1].GetComponent<Animation>().Sample();
				}
			}
		}

	}
	/// <summary>
	/// After 0.3 s it plays cutscene 17, stores the winch state in variable 30351, and on true
	/// powers the lift. Setting kolowrotekOn then lets Update ramp the wheel.
	/// </summary>
	IEnumerator SetKolowrotek(bool state){
		yield return new WaitForSeconds(0.3f);
		CutsceneManager.Instance.PlayCutsceneChecked(17, true);
		if(state){
			AdventureManager.Instance.SetVariable(30351, 1);
			elevator.SetWindaState(1);
		} else {
			AdventureManager.Instance.SetVariable(30351, 0);
		}
		kolowrotekOn = state;
		for (int i = 0; i < kolowrotekParticle.Length; i++)
		{
			ParticleSystem.EmissionModule emission = kolowrotekParticle[i].emission;
			emission.enabled = state;
		}

	}
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputBegan){
			ViolettNiePaczy();
		}
		base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputBegan){
			ViolettNiePaczy();
		}
		base.OnSurfaceInput(inputPhase, broadcastCollider);
	}
	private void ViolettNiePaczy(){
		CutsceneManager.Instance.PlayCutsceneChecked(73, true);
	}
	
	public override void OnNPCControllerWalking()
	{
		ViolettNiePaczy(); 
	}
	public CurvePathMover mlotek;
	public GameObject[] deski;
	public void SetMlotekOnPosition(string s, int p){
		if(p == 0){
			mlotek.gameObject.SetActive(true);
			mlotek.curvePaths[0].waypoints[0].transform.position = mlotek.transform.position;
			mlotek.curvePaths[0].waypoints[1].operations.ExecuteOperation += MlotekHit;
		}
	}
	private void MlotekHit(){
		mlotek.GetComponent<Animation>().Play();
		for (int i = 0; i < deski.Length; i++)
		{
			deski[i].GetComponent<Animation>().Play();
			deski[i].GetComponent<Animation>()[deski[i].GetComponent<Animation>().clip.name].speed = 0.25f;
			deski[i].GetComponent<Animation>().Sample();
		}
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/upad deski");
	}

	/// <summary>
	/// Animation event: param 1 starts emission, any other value stops it.
	/// </summary>
	public void WaterFallEvent(int param)
    {
		if(param == 1)
		{
			waterFallParticles.Emit(true);
        } else
		{
			waterFallParticles.Emit(false);
		}
    }

	public SoundPlayer waterFallSound; 
	public WaterParticleSystem waterFallParticles;
	public OnAnimationEvent waterFallEvent;

	public SoundPlayer pedalowanieSound; 
	/// <summary>
	/// 0 and 10 start the sound, and 10 also prewarms the particles by 5 s. 1 and 11 stop it, and
	/// 11 also clears the particles. Other values do nothing.
	/// </summary>
	public void WaterFall(string s, int p){
		if(p == 0 || p == 10){
			waterFallSound.Play();

			if(p == 10)
            {
				waterFallParticles.Simulate(5f);
			}
		} else if(p == 1 || p == 11){
			if (p == 11)
			{
				waterFallParticles.Clear();
			}
			waterFallSound.Stop(true);
		}
	}
	public void PlayPedalowanieSound(string s, int p){
		if(p == 0){
			pedalowanieSound.Stop(true);
		}
		if(p == 1){
			pedalowanieSound.Play();
		}
	}
	/// <summary>
	/// Queues cutscene 61 plus variable 30353, so index 2 gives 63; a negative index queues
	/// nothing.
	/// </summary>
	public void ViolettNaRynne(string s, int p){
		int index = AdventureManager.Instance.GetVariable(30353);
		if(index > -1){
			CutsceneManager.Instance.QueueCutscene(61 + index);
		}
	}

	public OnAnimationEvent[] holeParticleEvent;

	public WaterParticleSystem[] holeParticles;
	/// <summary>
	/// Hole animation events; id 1 turns that hole's spray on and anything else turns it off.
	/// </summary>
	public void OnHole_0_Event(int id)
    {
		ChangeHoleParticlesState(0, (id == 1));
	}
	public void OnHole_1_Event(int id)
	{
		ChangeHoleParticlesState(1, (id == 1));
	}
	public void OnHole_2_Event(int id)
	{
		ChangeHoleParticlesState(2, (id == 1));
	}
	public void OnHole_3_Event(int id)
	{
		ChangeHoleParticlesState(3, (id == 1));
	}
	public void OnHole_4_Event(int id)
	{
		ChangeHoleParticlesState(4, (id == 1));
	}
	public void OnHole_5_Event(int id)
	{
		ChangeHoleParticlesState(5, (id == 1));
	}

	public void ChangeHoleParticlesState(int id, bool state)
    {
		holeParticles[id].Emit(state);
	}

}
