/*
 * A bird that rests on a position of a beam and can fly to a free position elsewhere. Initialize
 * decodes its saved variable into beam and position and claims that spot in SamolotMewy. FlyOver
 * picks and saves a new spot, bends a four-waypoint curve between the spots and starts StartFly.
 * Waypoint callbacks step it through the Start, Fly and Land states, Update sets the mover speed
 * for each state, and landing reports back through FlyEnd. A player trigger makes it peck and play
 * a cutscene for its beam.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SamolotMewa : AdventureNPC
{
	public MewaColor color;
	public CurvePathMover pathMover;
	private SamolotMewy samolotMewy;

	private int belkaId;
	private int pozId;

	private CurvePaths path;

	private enum FlyState
	{
		Stand = -1,
		Start = 0,
		Fly = 1,
		Land = 2
	}

	private bool isMoving = false;

	private AnimationState flyAnimState;

	private float flySpeed;

	private FlyState flyState;

	private Transform start;
	private Transform end;

	private int counter;

	public void Initialize(SamolotMewy samolotMewy)
	{
		this.samolotMewy = samolotMewy;

		EnablePropertiesChannel(ChannelType.Scale, true);

		GetComponent<Animation>()["start"].speed = 1.5f;
		flyAnimState = GetComponent<Animation>()["fly"];

		GetComponent<Animation>()["dziobie"].speed = 0.8f;

		// Up to 16 the value packs beam * 4 + position, e.g. 9 gives beam 2, position 1, the same
		// form FlyOver writes back; larger values take beam 4 and position variable - 98.
		int variable = AdventureManager.Instance.GetVariable(ItemId);

		if (variable > 16)
		{
			belkaId = 4;
			pozId = variable - 98;
		}
		else
		{
			belkaId = Mathf.FloorToInt(variable / 4f);
			pozId = variable % 4;
		}

		isMoving = false;

		SetOnPosition();
	}

	void SetOnPosition()
	{
		samolotMewy.OccupyPosition(belkaId, pozId, true);
		Transform pos = samolotMewy.GetPosition(belkaId, pozId);
		transform.position = pos.position;
		transform.rotation = pos.rotation;
	}

	public void FlyOver(CurvePaths flyPath, int counter)
	{
        
        path = flyPath;

		this.counter = counter;

		// The free spot is chosen before the old one is released, so a bird never lands where it
		// sat; claiming it at once keeps the next birds of the same BimBam call off it.
		int[] randomFreePosition = samolotMewy.GetRandomFreePosition(belkaId, pozId);
		samolotMewy.OccupyPosition(belkaId, pozId, false);
		belkaId = randomFreePosition[0];
		pozId = randomFreePosition[1];
		AdventureManager.Instance.SetVariable(ItemId, belkaId * 4 + pozId);
		samolotMewy.OccupyPosition(belkaId, pozId, true);


		start = transform;
		end = samolotMewy.GetPosition(belkaId, pozId);

        flyPath.waypoints[0].transform.position = start.position;
		flyPath.waypoints[0].transform.rotation = start.rotation;
        // The middle waypoints rise along each spot's up vector by 2.5 + counter * 1.5, i.e. 2.5,
        // 4 and 5.5 for the first three birds, which keeps their paths apart.
        flyPath.waypoints[1].transform.position = start.position + start.up * (2.5f + counter * 1.5f);
        flyPath.waypoints[1].transform.rotation = start.rotation;
        flyPath.waypoints[2].transform.position = end.position + end.up * (2.5f + counter * 1.5f);
        flyPath.waypoints[2].transform.rotation = end.rotation;
        flyPath.waypoints[3].transform.position = end.position;
        flyPath.waypoints[3].transform.rotation = end.rotation;
		
		StopAllCoroutines();
		StartCoroutine("StartFly");
	}

	IEnumerator StartFly()
	{
		// Birds leave in reverse order: counter 0 waits 0.3 s, counter 2 waits 0.1 s, counter 3
		// none.
		yield return new WaitForSeconds((3 - counter ) * 0.1f);
		
		idleBehaviour.StopIdle();
		GetComponent<Animation>().CrossFade("start", 0.2f);
		GetComponent<Animation>().CrossFadeQueued("fly", 0.2f);

		yield return new WaitForSeconds(0.4f);
		isMoving = true;
		// Cruise speed grows with counter too: 0.05 for the first bird, 0.066 for the third.
		flySpeed = 0.05f + counter * 0.008f;
		pathMover.looker.enabled = false;
		
		pathMover.curvePaths.Clear();
		pathMover.curvePaths.Add(path);
		pathMover.speedMult = 0f;
		// The path objects are reused by later flights, so each handler removes itself when its
		// waypoint fires to keep them from stacking.
		path.waypoints[1].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(StartPointReached);
		path.waypoints[2].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(LandPointReached);
		path.waypoints[3].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(EndPointReached);

		flyState = FlyState.Start;
	}

	void StartPointReached()
	{
		path.waypoints[1].operations.ExecuteOperation -= new WayPointOperations.OnExecuteOperation(StartPointReached);
		pathMover.looker.enabled = true;
		flyState = FlyState.Fly;
		pathMover.speedMult = flySpeed;
	}

	void LandPointReached()
	{
		path.waypoints[2].operations.ExecuteOperation -= new WayPointOperations.OnExecuteOperation(LandPointReached);
		pathMover.looker.enabled = false;
		flyState = FlyState.Land;
	}

	void EndPointReached()
	{
		path.waypoints[3].operations.ExecuteOperation -= new WayPointOperations.OnExecuteOperation(EndPointReached);
		isMoving = false;
		flyState = FlyState.Stand;

		idleBehaviour.StartIdle("Base");

		samolotMewy.FlyEnd(this);
	}

	/// <summary>
	/// Start eases speedMult from 0.003 up to flySpeed, reaching it once procent * 2 hits 1 since
	/// Lerp clamps. Land eases it toward 0.005 while turning to the landing rotation, and Fly keeps
	/// the flySpeed set in StartPointReached. The fly clip follows: speedMult 0.05 plays it at 1.1.
	/// </summary>
	public override void Update()
	{
		if (isMoving)
		{
			if (flyState == FlyState.Land)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, end.rotation, Time.deltaTime * 2);
				pathMover.speedMult = Mathf.Lerp(flySpeed, 0.005f, pathMover.procent * 0.8f);
			}
			
			if (flyState == FlyState.Start)
			{
				pathMover.speedMult = Mathf.Lerp(0.003f, flySpeed, pathMover.procent*2f);
			}

			flyAnimState.speed = 0.6f + pathMover.speedMult * 10f;
		}
		base.Update();
	}

    private bool onAttackPhase = false;

    /// <summary>
    /// Write-only; SamolotMewy.ViolettRunAway clears it so the trigger can fire again.
    /// </summary>
    public bool OnAttackPhase
    {
        set { onAttackPhase = value; }
    }

    /// <summary>
    /// Only the first trigger attacks; onAttackPhase stays true afterwards until ViolettRunAway
    /// clears it. A pending StartFly keeps running.
    /// </summary>
    public void OnTrigger()
    {
        if (onAttackPhase == false)
        {
            StopCoroutine("Attack");
            StartCoroutine("Attack");
        }
    }

    IEnumerator Attack()
    {
        onAttackPhase = true;
        idleBehaviour.StopIdle();
        GetComponent<Animation>().CrossFade("dziobie", 0.2f);
        GetComponent<Animation>().CrossFadeQueued("Idle2", 0.3f);
        if (UnityEngine.Random.value > 0.5f)
        {
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, 
                "21/ptaki-gadaja1");
        }

        else
        {
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, 
                "21/ptaki-gadaja2");
        }

        // The cutscene follows the beam: beam 0 plays 5, beam 4 plays 9.
        AdventureScene.Instance.PlayCutscene(5 + belkaId, true);
        yield return new WaitForSeconds(1.5f);
        idleBehaviour.StartIdle("Base");

    }



}
