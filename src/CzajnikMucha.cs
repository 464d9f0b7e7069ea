/*
 * Drives a fly that starts stuck to the lep object and, once freed, flies between randomly chosen
 * nodes, lands, waits and walks to the landed node's child nodes. Update runs a per-frame state
 * machine over MuchaState. Nodes call Execute back on arrival and may replace the nodes list and
 * state, which is how the bottle sequences reroute the fly. GetNewFly picks the next landing index
 * and disables the collider until the fly lands again.
 */
using UnityEngine;
using System.Collections.Generic;


using UnityEngine.UI;
using System.Linq;

public class CzajnikMucha : AdventureItem
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public Transform parent;
	/// <summary>
	/// The transform that is moved and rotated; distance checks in GetNewFly and in the stay state
	/// use this component's own transform instead.
	/// </summary>
	public Transform fly;
	public ButtonBase button;


	/// <summary>
	/// Up vector MoveTo falls back to when the target node's Up is zero.
	/// </summary>
	public Vector3 up;

	public GameObject lep;



	public AnimationClip clipFight;
	public AnimationClip clipWalk;
	public AnimationClip clipFly;
	public AnimationClip clipStay;

	public AudioClip audiofly;
	public AudioClip audioflyBootle;



	/// <summary>
	/// landIndex indexes this list, so code that clears and refills it calls GetNewFly afterwards
	/// to redraw landIndex from the new entries.
	/// </summary>
	public List<CzajnikFlyNode> nodes;

	public CzajnikOko eye;

	public CzajnikFlyNode fly_Bootle_Escape_Path;



	//////////////////

	//Nowe zmienne

	/////////////////

	int landIndex;
	/// <summary>
	/// Index into the current landing node's Childs, drawn in the stay state.
	/// </summary>
	int walkIndex =- 1;
	/// <summary>
	/// Frame counter for the stay state, reset on landing and before each walk.
	/// </summary>
	int onex;
	/// <summary>
	/// Drawn with the integer Random.Range overload, so it is 1, 2, 3 or 4.
	/// </summary>
	float rnd;


	/// <summary>
	/// Within this distance of the target, MoveTo turns three times faster while the forward speed
	/// stays the same.
	/// </summary>
	public float antiBlockDist = 0.3f;

	public Transform violett;

	public float runAwayDist;

	public CzajnikKropla kropla;

	///////////////////


	//////////////////////////////



	public enum MuchaState
	{
		pulling,
		glue,
		fly,
		walk,
		stay

	}

	public MuchaState state;


	///////////////////

	//FUNKCJE GRY

	////////////////////////

	public override void OnInitialize()
	{

		base.OnInitialize();

		button.OnClick += Click;

		state = MuchaState.glue;

		fly.parent = parent;


	}



	public override void Update()
	{


		base.Update();



		// Volume is reapplied every frame, so it follows master times sfx volume and drops to 0
		// while paused.
		if(AdventureScene.Instance.gameUI.pause.IsPaused)
			GetComponent<AudioSource>().volume = 0f;
		else
			GetComponent<AudioSource>().volume = SoundSystem.Instance.MasterVolume*SoundSystem.Instance.SfxVolume;





		switch(state) {

		// Repeats the fight clip with its buzz until the lep animation finishes, then goes back to
		// glue.
		case MuchaState.pulling:

			if(!GetComponent<Animation>().GetComponent<Animation>().isPlaying) {

				if(!GetComponent<AudioSource>().isPlaying)
					PlayFlyAudio(audiofly);

				GetComponent<Animation>().Play(clipFight.name);
			}

			if(!lep.GetComponent<Animation>().GetComponent<Animation>().isPlaying) {

				StopFlyAudio();
				state = MuchaState.glue;
			}

			break;

		case MuchaState.glue:

			if(!lep.GetComponent<Animation>().isPlaying)
				lep.GetComponent<Animation>().Play("LepIdle2");

			// About one frame in 100 plays a short struggle whose buzz PlayFlyAudio stops after
			// 0.3 s.
			if(Random.Range(0,100) == 0) {
				PlayFlyAudio(audiofly, 0.3f);
				GetComponent<Animation>().Play(clipFight.name);
				lep.GetComponent<Animation>().Play("LepIdle1");
			}
			break;

		case MuchaState.fly:


			// Execute runs first and may change nodes or state; only then is the collider
			// re-enabled, and the fly waits if the node has children or else takes off again.
			if(Vector3.Distance(fly.transform.position, nodes[landIndex].transform.position) < 0.03f) {


				nodes[landIndex].Execute(this);

				GetComponent<Collider>().enabled = true;

				if(nodes[landIndex].Childs.Length > 0) {
					
					rnd = Random.Range(1, 5);

					state = MuchaState.stay;

					onex = 0;

				} else {
					GetNewFly();
				}
				
			}

			else {

				if(!GetComponent<AudioSource>().isPlaying) {
					// The bottle buzz plays only while variable 30150 is 1 and 30155 is 0.
					if(AdventureManager.Instance.GetVariable(30150) == 1 && AdventureManager.Instance.GetVariable(30155) == 0)
						PlayFlyAudio(audioflyBootle);
					else
						PlayFlyAudio(audiofly);
				}
				GetComponent<Animation>().Play(clipFly.name);
				MoveTo(nodes[landIndex], 1f, 10f);
			}
			break;


		case MuchaState.stay:

			if(GetComponent<AudioSource>().isPlaying)
				StopFlyAudio();

			GetComponent<Animation>().Play(clipStay.name);


			// The fly runs off only if violett is within runAwayDist and the hero's controller is
			// not Idle.
			if(Vector3.Distance(violett.position, transform.position) < runAwayDist & AdventureScene.Instance.CurrentHero.NPCController.state != NPCController.State.Idle) {

				GetNewFly();

				state = MuchaState.fly;
			}

			else {



				// Example: with rnd 3 at 60 fps each frame adds about 0.0167, so the walk starts
				// after about 180 frames, near 3 s.
				if(onex*Time.deltaTime > rnd) {

					walkIndex = Random.Range(0, nodes[landIndex].Childs.Length);

					state = MuchaState.walk;	

					onex = 0;
				}

				onex += 1;
			}

			break;


		case MuchaState.walk:


			// Stay is set before Execute, so a child node's Execute can override it.
			if(Vector3.Distance(fly.transform.position, nodes[landIndex].Childs[walkIndex].transform.position) < 0.03f) {

				state = MuchaState.stay;

				nodes[landIndex].Childs[walkIndex].Execute(this);

			} else {

				GetComponent<Animation>().Play(clipWalk.name);

				MoveTo(nodes[landIndex].Childs[walkIndex], 0.5f, 25f);
			}	


			break;


		}


	}



	/// <summary>
	/// Slerps the fly toward facing the node, then always moves it forward along its own facing at
	/// a fixed speed.
	/// </summary>
	void MoveTo(CzajnikBasicNode d, float m_speed, float r_speed)
	{


		Quaternion targetRotation;

		if(d.Up == Vector3.zero)
			targetRotation = Quaternion.LookRotation(d.transform.position - fly.transform.position, up);
		else
			targetRotation = Quaternion.LookRotation(d.transform.position - fly.transform.position, d.Up);

		if(Vector3.Distance(d.transform.position, fly.transform.position) < antiBlockDist)
			fly.transform.rotation = Quaternion.Slerp(fly.transform.rotation, targetRotation, Time.deltaTime * r_speed * 3);
		else
			fly.transform.rotation = Quaternion.Slerp(fly.transform.rotation, targetRotation, Time.deltaTime * r_speed);
		// pow. rotacji, ruchu

		fly.transform.Translate(Vector3.forward * Time.deltaTime * m_speed);

	}


	/// <summary>
	/// On press, takeoff is scheduled 0.8 s later unless the fly is already flying.
	/// </summary>
	public void Click(InputPhase inputPhase, ButtonBase button)
	{

		if(inputPhase == InputPhase.InputBegan) {

			if(state != MuchaState.fly)
				Invoke("TouchFlyInvoke", 0.8f);

			button.OnFocusOff();
		}

		if(inputPhase == InputPhase.InputEnded)
			button.OnFocusOff();

	}


	void TouchFlyInvoke()
	{
		
		GetNewFly();

		state = MuchaState.fly;

	}

	/// <summary>
	/// Draws landIndex and disables the collider until landing. With two or more nodes, a
	/// one-in-three draw picks kropla.additionalFlyPath if it is listed and is not the current
	/// node; otherwise it redraws until the node is at least 0.1 units from this object. With fewer
	/// nodes, landIndex is 0.
	/// </summary>
	public void GetNewFly()
	{

		GetComponent<Collider>().enabled = false;

		if(nodes.Count > 1) {


			int ind = landIndex; 

			if(nodes.Contains(kropla.additionalFlyPath) & ind != nodes.IndexOf(kropla.additionalFlyPath) && Random.Range(0,3) == 0) {
				landIndex = nodes.IndexOf(kropla.additionalFlyPath);
			} else {
				do {

					landIndex = Random.Range(0, nodes.Count);

				}  while(Vector3.Distance(nodes[landIndex].transform.position, transform.position) < 0.1f);

			}
		} else {
			landIndex = 0;
		}

	}




	////////////////////////////////////////




	#region - SEKWENCJE Z ZARZĄDZANIA GRY - 




	////////////////////////////////////////



	public void PullLep(string a, int w)
	{


		// Acts only from glue, so repeated calls do nothing.
		if(state == MuchaState.glue) {

			lep.GetComponent<Animation>().CrossFade("Lep_Pull");

			state = MuchaState.pulling;
		}
	}


	public void PlaceMuchaInBottle(string abc, int w)
	{

		// Mode 1 removes Violett from the eye's targets, lets the in-bottle node refill nodes and
		// start the flight, then moves this object to the first in-bottle path.
		if(w == 1) {

			CzajnikOko o = (CzajnikOko)FindObjectOfType(typeof(CzajnikOko));
			o.RemoveTargetViolett("", 0);

			CzajnikNodeWButelce n = (CzajnikNodeWButelce)FindObjectOfType(typeof(CzajnikNodeWButelce));
			n.Execute(this);


			transform.parent = n.additionalFlyPaths[0].transform.parent.parent;
			transform.position = n.additionalFlyPaths[0].transform.position;
		}



		// Mode 2 detaches the fly from its parent, resets its scale, adds it to the eye's targets
		// and starts the first flight.
		if(w == 2) {

			eye.targets.Add(fly.transform);

			fly.parent = null;
			fly.localScale = Vector3.one;

			GetNewFly();

			state = MuchaState.fly;


		}
	}



	public void PlayFlyAudio(AudioClip clip, float stopTime = -1)
	{

		GetComponent<AudioSource>().clip = clip;
		// A random start point in the clip makes repeated plays sound different.
		GetComponent<AudioSource>().time = Random.Range(0f, GetComponent<AudioSource>().clip.length);
		GetComponent<AudioSource>().Play();


		if(stopTime > 0)
			Invoke("StopFlyAudio", stopTime);
	}

	public void StopFlyAudio()
	{
		GetComponent<AudioSource>().Stop();
	}

	#endregion

}
