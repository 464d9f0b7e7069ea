/*
 * Runs the paper-clip circuit puzzle, keeping the clip's socket in game variable 30137 and a copy
 * in spinaczPos. OnBeforeEnter rebuilds bulbs, clip pose, matches and input hints from saved
 * variables. The other public methods are callbacks taking a string and an int id; they play bulb
 * animations, sounds, spark pairs and character reactions. SetFire marks variable 30138 and starts
 * the fire cutscene.
 */
using System.Collections;
using UnityEngine;

public class PoczatekManager : AdventureItem
{
	public Tutorial tutorial;

	public GameObject[] zarowka;

	public Light[] zarowkaLight;

	public Transform[] spinaczPosition;

	public GameObject spinacz;

	public GameObject[] sparks;

	public GameObject[] fire;

	public GameObject[] zapalki;

	public GameObject szyna;

	public ViolettCage violett;

	public FairyCage fairy;

	public GameObject follow;

	public ParticleSystem particle;

	/// <summary>
	/// The code handles -1 and 0 to 4 here; it is refreshed from variable 30137 on entry and in
	/// SpinaczOnPosition.
	/// </summary>
	private int spinaczPos;

	public AdventureItem spinaczItem;

	public int SpinaczPos
	{
		get
		{
			return spinaczPos;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < fire.Length; i++)
		{
			fire[i].SetActive(false);
		}
		for (int j = 0; j < sparks.Length; j++)
		{
			sparks[j].SetActive(false);
		}
		// Queue 4000 draws the particles after the standard transparent queue (3000); reading
		// material gives this renderer its own instance.
		particle.GetComponent<Renderer>().material.renderQueue = 4000;
	}

	public override int OnBeforeEnter(bool play)
	{
		spinaczPos = AdventureManager.Instance.GetVariable(30137);
		for (int i = 0; i < zarowka.Length; i++)
		{
			// Sampling the switch-off clip at its end puts every bulb in its off pose at once; the
			// stored bulb is re-enabled below.
			zarowka[i].GetComponent<Animation>()["gaszenie"].clip.SampleAnimation(zarowka[i], zarowka[i].GetComponent<Animation>()["gaszenie"].length);
		}
		// Bulb index is socket minus one, so socket 2 turns zarowka[1] back on; sockets 0 and -1
		// leave all bulbs off.
		if (spinaczPos > 0)
		{
			if (zarowka[spinaczPos - 1].GetComponent<Renderer>() != null)
			{
				zarowka[spinaczPos - 1].GetComponent<Renderer>().enabled = true;
			}
			if (zarowkaLight[spinaczPos - 1] != null)
			{
				zarowkaLight[spinaczPos - 1].enabled = true;
			}
		}
		// Poses are offset by one so socket -1 maps to spinaczPosition[0] and socket 4 to index 5.
		spinacz.transform.position = spinaczPosition[spinaczPos + 1].position;
		spinacz.transform.rotation = spinaczPosition[spinaczPos + 1].rotation;
		// SetFire stores 1 here, so after the fire the second match model shows instead of the
		// first.
		if (AdventureManager.Instance.GetVariable(30138) == 0)
		{
			zapalki[0].GetComponent<Renderer>().enabled = true;
			zapalki[1].GetComponent<Renderer>().enabled = false;
		}
		else
		{
			zapalki[0].GetComponent<Renderer>().enabled = false;
			zapalki[1].GetComponent<Renderer>().enabled = true;
		}
		// With 30136 at 1 the clip takes a hinted swipe while at -1 and an unhinted pinch-drag
		// once placed; otherwise it takes only touch-down.
		if (AdventureManager.Instance.GetVariable(30136) == 1)
		{
			spinaczItem.allowInputHint = true;
			if (spinaczPos == -1)
			{
				spinaczItem.gestureType = GestureType.Swipe;
				spinaczItem.inputHint = AdvenutreItemInputHintType.Swipe;
			}
			else
			{
				spinaczItem.gestureType = GestureType.Pinch;
				spinaczItem.inputHint = AdvenutreItemInputHintType.Drag;
				spinaczItem.allowInputHint = false;
			}
		}
		else
		{
			spinaczItem.allowInputHint = false;
			spinaczItem.gestureType = GestureType.TouchDown;
			spinaczItem.inputHint = AdvenutreItemInputHintType.Swipe;
		}
		szyna.GetComponent<OnAnimationEvent>().onAnimationEvent += CageCrash;
		return -1;
	}

	/// <summary>
	/// Animation events from the rail arrive with id 0 for the scared reaction and 1 for the cage
	/// crash.
	/// </summary>
	private void CageCrash(int eventId)
	{
		if (eventId == 0)
		{
			violett.IsScared();
		}
		if (eventId == 1)
		{
			violett.CageCrash();
		}
	}

	public void DropSpinacz(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Spinacz);
		violett.ForceMove(spinacz.GetComponent<Animation>()["pozycja_0"].length + 1f);
		spinaczItem.gestureType = GestureType.Pinch;
		spinaczItem.inputHint = AdvenutreItemInputHintType.Drag;
		spinaczItem.allowInputHint = false;
	}

	/// <summary>
	/// Switches off the bulb of the socket being left; socket 4 is skipped, as in
	/// SpinaczOnPosition.
	/// </summary>
	public void SpinaczMove()
	{
		violett.SetLookTarget(ViolettCage.LookAt.Spinacz);
		if (spinaczPos > 0 && spinaczPos != 4)
		{
			zarowka[spinaczPos - 1].GetComponent<Animation>().Play("gaszenie");
		}
	}

	/// <summary>
	/// id is the 1-based socket reached and lights bulb id-1; socket 2 plays pozycja_2_idle, while
	/// socket 4 does nothing here and lights through SwitchChange.
	/// </summary>
	public void SpinaczOnPosition(string s, int id)
	{
		spinaczPos = AdventureManager.Instance.GetVariable(30137);
		if (spinaczPos != 4)
		{
			if (zarowkaLight[id - 1] != null)
			{
				zarowkaLight[id - 1].enabled = true;
			}
			zarowka[id - 1].GetComponent<Animation>().Play("zapalanie");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			StartCoroutine("PlaySparks", false);
			spinacz.GetComponent<Animation>().Play("pozycja_" + spinaczPos + "_idle");
		}
	}

	private IEnumerator PlaySparks(bool setFire)
	{
		// Each socket owns two consecutive sparks: socket 1 uses [0] and [1], socket 4 uses [6]
		// and [7]; spinaczPos below 1 gives a negative index.
		int id = spinaczPos * 2;
		sparks[id - 2].SetActive(true);
		sparks[id - 2].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.15f);
		sparks[id - 1].SetActive(true);
		sparks[id - 1].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.15f);
		// With fire, SetFire follows the first spark after 0.15 + 0.15 + 0.3 = 0.6 s.
		if (setFire)
		{
			yield return new WaitForSeconds(0.3f);
			SetFire();
		}
	}

	private IEnumerator PlaySparksNot()
	{
		AdventureScene.Instance.AllowCutscene = false;
		sparks[6].SetActive(true);
		sparks[6].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.15f);
		sparks[7].SetActive(true);
		sparks[7].GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.7f);
		AdventureScene.Instance.AllowCutscene = true;
	}

	public void StopClickFinger(string s, int p)
	{
		if (p == 0)
		{
			// String StopCoroutine only stops coroutines started with the same name string.
			tutorial.StopCoroutine("ShowKartkaClickFinger");
		}
		if (p == 1)
		{
			tutorial.StopCoroutine("ShowGuzikClickFinger");
		}
	}

	public void SwitchChange(string s = "", int p = 0)
	{
		// Both branches need variable 220 to be 10: at socket 4 the last bulb lights and sparks
		// lead to fire, elsewhere it flickers and cutscene 37 plays.
		if (AdventureManager.Instance.GetVariable(220) == 10 && spinaczPos == 4)
		{
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			zarowka[3].GetComponent<Animation>().Play("zapalanie");
			StartCoroutine("PlaySparks", true);
			spinacz.GetComponent<Animation>().Play("pozycja_4_idle");
		}
		if (AdventureManager.Instance.GetVariable(220) == 10 && spinaczPos != 4)
		{
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			zarowka[3].GetComponent<Animation>().Play("mruganie");
			StartCoroutine("PlaySparksNot");
			CutsceneManager.Instance.PlayCutscene(37);
		}
	}

	public void SetFire()
	{
		AdventureManager.Instance.SetVariable(30138, 1);
		for (int i = 0; i < fire.Length; i++)
		{
			fire[i].SetActive(true);
			fire[i].GetComponent<Animation>().Play();
		}
		CutsceneManager.Instance.PlayCutscene(41);
	}

	public void IntroWatched(string s, int etap)
	{
		// Stage 0 starts the swipe finger, skipped when the NoSwipe preference is set, and the card's
		// click finger; stage 1 starts the button's. StopClickFinger stops the click fingers by name.
		if (etap == 0)
		{
			fairy.Intro();
			AdventureScene.Instance.adventureCamera.SetFollowTarget(violett.violett.transform, false);
			fairy.StartIdle(6f);
			if (!ViolettPlayerPrefs.NoSwipe)
			{
				tutorial.StartCoroutine("ShowSwipeFinger");
			}
			tutorial.StartCoroutine("ShowKartkaClickFinger");
		}
		if (etap == 1)
		{
			tutorial.StartCoroutine("ShowGuzikClickFinger");
		}
	}

	public void ResumeViolett(string s, int id)
	{
		if (id == 0)
		{
			violett.ResumeViolett();
		}
	}

	public void PstryczekClick(string s, int p)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Pstryczek);
		violett.ForceMove(1f);
	}

	public void GuzikClick(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Guzik);
		if (id == 0)
		{
			violett.ForceMove(2.3f);
		}
		if (id == 1)
		{
			violett.ForceMove(2.3f);
		}
		if (id == 2)
		{
			violett.ForceMove(2.3f);
		}
	}

	public void OszczynkaClick(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Oszczynka);
		if (id == 0)
		{
			violett.ForceMove(2.2f);
		}
		if (id == 1)
		{
			violett.ForceMove(2f);
		}
		if (id == 2)
		{
			violett.ForceMove(1.2f);
		}
	}

	public void KartkaClick(string s, int id)
	{
		if (id == 0)
		{
			violett.SetLookTarget(ViolettCage.LookAt.Kartka);
			violett.ForceMove(2.2f);
		}
	}

	/// <summary>
	/// Each id pairs a character gesture with a fairy one; ids outside 0 to 4 do nothing.
	/// </summary>
	public void FairyClick(string s, int id)
	{
		if (id == 0)
		{
			violett.PlayHand();
		}
		if (id == 1)
		{
			fairy.PlayWhat();
		}
		if (id == 2)
		{
			violett.PlayHand();
			fairy.PlayHand();
		}
		if (id == 3)
		{
			fairy.Speak();
			violett.PlayListen();
		}
		if (id == 4)
		{
			violett.PlayNothing();
			fairy.PlayNothing();
		}
	}
}
