/*
 * Runs the plane scene: on entry it sets up the birds and NavMesh area masks, and it offers
 * string/int handlers for the bell, propeller, ladder cursor and plane sequences. Landing parents
 * Violett to violettSocket and plays samolot_land; step 3 releases her at violettExitSocket.
 * Boarding walks her to the socket in Update, then StartFlySequence starts take-off at once or
 * fades out first, and OnFadeFinished resumes with take-off and a fade in. OnPathFound plays a
 * cutscene whenever a path enters or leaves area Layer14.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class SamolotScene : AdventureScene
{
	public SamolotMewy samolotMewy;

	public SamolotAnimationSpeed smigloSpeed;

	public AdventureItem drabinaItem;

	public Transform violettSocket;
	public Transform violettExitSocket;

	public Transform mouseSocket;
	public NPCController violett;
	public AdventureNPC violettNPC;
	public AdventureNPC mouse;

	public AdventureItem samolocik;

	public OnAnimationEvent samolotEvent;

	public Transform landPosition;

	private bool violettIsEntering;
	private bool violettIsLeaving;
	private bool planeIsFlying;
	private bool mouseIsReady;

	private List<int> layerMask;
	
	public override int OnBeforeEnter(bool play)
	{
		base.OnBeforeEnter(play);

		samolotMewy.Initialize();

	    // Entry k-1 holds the bit for area Layerk, k from 1 to 14, so IndexOf + 1 in OnPathFound
	    // gives the layer number back.
	    layerMask = new List<int>();

        for (int i = 1; i < 15; i++)
        {
            layerMask.Add(1 << NavMesh.GetAreaFromName("Layer" + i));
        }

        violett.PathFound += OnPathFound;

		return -1;
	}

	public override void Start()
	{
		base.Start();

		// When variable 4203 is 10 every hint on the ladder item is switched off.
		if (AdventureManager.Instance.GetVariable(4203) == 10)
		{
			drabinaItem.allowGamePadHint = false;
			drabinaItem.allowHelpHint = false;
			drabinaItem.allowInputHint = false;
			drabinaItem.allowUseHint = false;
		}
	}

	public void DzwonBimBam(string s = "", int p = 0)
	{
		// p is cast straight to MewaColor, so it must match one of its values.
		samolotMewy.BimBam((MewaColor)p);
	}

	public void ViolettRunAway(string s = "", int p = 0)
	{
		samolotMewy.ViolettRunAway();
	}

	public void SmigloOn(string s = "", int p = 0)
	{
		smigloSpeed.updateSpeed = true;
		smigloSpeed.speed = 0.8f;
	}

	public void ChangeDrabinaCursor(string s = "", int p = 0)
	{
		if (p == 0)
		{
			drabinaItem.SetHint(AdventureItemHintIcon.Hand);
		}
		else
		{
			drabinaItem.SetHint(AdventureItemHintIcon.Walk);
		}
	}

	/// <summary>
	/// p picks the step: 1 places the mouse and starts landing, 2 has Update walk Violett to the
	/// exit socket, 3 ends landing and hands her back to her agent.
	/// </summary>
	public void ViolettEnterFromTowers(string s = "", int p = 0)
	{
		if (p == 1)
		{
			PrepareFlyOff();
			StartLandSequence();
		}

		if (p == 2)
		{
			violettIsLeaving = true;
		}
		if (p == 3)
		{
			EndLandSequence();
		}
		
	}

	/// <summary>
	/// p = 1 marks the mouse as not ready, which sends take-off through a fade; any other value
	/// marks it ready.
	/// </summary>
	public void ViolettEnterPlane(string s = "", int p = 0)
	{

		if (p == 1)
		{
			mouseIsReady = false;
		}
		else
		{
			mouseIsReady = true;
		}

		// The agent is disabled so Update can move her transform toward violettSocket directly.
		violett.Agent.enabled = false;
		violettIsEntering = true;
	}

	void StartLandSequence()
	{
		violett.Agent.enabled = false;
		violett.ShouldUpdateProperties = false;
		violett.GetComponent<AdventureNPC>().ShouldUpdateProperties = false;
		violett.transform.parent = violettSocket;
		violett.transform.localPosition = Vector3.zero;
		violett.transform.localRotation = Quaternion.identity;
		violett.transform.localScale = new Vector3(10.42893f, 10.42893f, 10.42893f);

		planeIsFlying = true;
		
		samolotEvent.GetComponent<Animation>().Play("samolot_land");
		samolotEvent.onAnimationEvent += OnSamolotEvent;
	}

	void EndLandSequence()
	{
		violett.transform.parent = null;
		violett.Agent.enabled = true;
		violett.ShouldUpdateProperties = true;
		violettNPC.ShouldUpdateProperties = true;
		planeIsFlying = false;
		violettIsLeaving = false;
		violett.SetPosition(violettExitSocket.position);
	}

	/// <summary>
	/// Runs once Violett reaches the socket: parents her there and starts take-off now if the mouse
	/// is ready, otherwise fades out so OnFadeFinished can place the mouse first.
	/// </summary>
	void StartFlySequence()
	{
		violettIsEntering = false;
		violett.transform.rotation = violettSocket.rotation;
		violett.transform.position = violettSocket.position;
		violett.ShouldUpdateProperties = false;
		violettNPC.ShouldUpdateProperties = false;
		violett.transform.parent = violettSocket;
		violett.transform.localPosition = Vector3.zero;
		violett.transform.localRotation = Quaternion.identity;
		planeIsFlying = true;

		if (!mouseIsReady)
		{
			Fade(FadeType.FadeOut, 1f);
		}
		else
		{
			StartFlyOff();
		}
	}

	void PrepareFlyOff()
	{
		mouse.transform.position = mouseSocket.position;
		mouse.transform.rotation = mouseSocket.rotation;
		mouse.transform.localScale = mouseSocket.localScale;
		mouse.idleBehaviour.StopIdle();
		mouse.GetComponent<Animation>().Stop();
		mouse.GetComponent<Animation>().Play("mysz_siedzi_leci");
	}

	void StartFlyOff()
	{

		if (!mouseIsReady)
		{
			samolotEvent.GetComponent<Animation>().Play("samolot_start");
		}
		else
		{
			samolotEvent.GetComponent<Animation>().Play("samolot_start_2"); 
		}
		samolotEvent.onAnimationEvent += OnSamolotEvent;
	}

	void OnSamolotEvent(int eventId)
	{
		if (eventId == 0)
		{
			AdventureManager.Instance.SetVariable(30440, 0);
		}
		else
		{
			AdventureManager.Instance.SetVariable(30440, 0);
		}
	}

	protected override void OnFadeFinished(FadeType fadeType)
	{
		base.OnFadeFinished(fadeType);

		// Only fade-outs finishing while planeIsFlying is set lead on to take-off.
		if (fadeType == FadeType.FadeOut && planeIsFlying)
		{
			PrepareFlyOff();
			StartFlyOff();
			Fade(FadeType.FadeIn, 1f);
		}
	}

	public override void Update()
	{
	    base.Update();

		if (violettIsEntering)
		{
			// MoveTowards walks at 2 units per second and ends exactly on the target, so the 0.01
			// check is always reached.
			violett.transform.position = Vector3.MoveTowards(violett.transform.position, violettSocket.position, Time.deltaTime*2);
			violett.transform.rotation = Quaternion.Lerp(violett.transform.rotation, violettSocket.rotation, Time.deltaTime * 8);

			if (Vector3.Distance(violett.transform.position, violettSocket.position) < 0.01f)
			{
				StartFlySequence();
			}
		}

		if (violettIsLeaving)
		{
			violett.transform.position = Vector3.MoveTowards(violett.transform.position, violettExitSocket.position, Time.deltaTime * 2);
			violett.transform.rotation = Quaternion.Lerp(violett.transform.rotation, violettExitSocket.rotation, Time.deltaTime * 8);
			if (Vector3.Distance(violett.transform.position, violettExitSocket.position) < 0.01f)
			{
				violettIsLeaving = false;
			}
		}
	}

    /// <summary>
    /// Turns the new path's mask and Violett's current layer value into layer numbers, 0 when not
    /// found, and reacts only when Layer14 is crossed. Entering plays cutscene 10 when variable
    /// 30010 is 17, otherwise 12; leaving plays 11.
    /// </summary>
    private void OnPathFound(LayerMask mask)
    {
        if (!AdventureScene.Instance.CanPlayCutscene)
            return;

        int newLm = layerMask.IndexOf(mask.value) + 1;
        int lastLm = layerMask.IndexOf(violettNPC.LayerVariableValue) + 1;

        if (newLm == 14 && lastLm != 14)
        {
            if (AdventureManager.Instance.GetVariable(30010) == 17)
            {
                CutsceneManager.Instance.PlayCutscene(10);
            }
            else
            {
                CutsceneManager.Instance.PlayCutscene(12);
            }
        }



        if (newLm != 14 && lastLm == 14)
        {
            CutsceneManager.Instance.PlayCutscene(11);
        }
        
        

    }
}
