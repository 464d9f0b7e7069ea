/*
 * Drives the tower elevator between stop transforms, within a min-max stop range chosen by the
 * current lever combination. A state machine in Update moves the car one leg at a time with
 * SmoothStep, waits at each stop, then continues or turns at the ends of the range. A lever change
 * can reverse it mid-leg after a deceleration. The heroine rides by having her controller disabled
 * and her position pinned to the car, and saving is blocked while she enters or rides.
 * FastInitialize must run first, as it caches the animation states and builds the lever string
 * that Initialize and WajchaChanged use.
 */
using UnityEngine;
using UnityEngine.AI;

public class WiezaWinda : AdventureItem 
{
    [System.Serializable]
    public class ElevatorMinMax
    {
        /// <summary>
        /// Lowest and highest stop index the car travels between; equal values mean it stays put.
        /// </summary>
        public int min;
        public int max;
    }
    public enum ElevatorState
    {
        Standing,
        MovingUp,
        MovingDown,
        Waiting
    }

    public ElevatorMinMax[] range;
    /// <summary>
    /// Index plus one is the next stop in the MovingUp direction.
    /// </summary>
    public Transform[] stop;
    /// <summary>
    /// Changed at runtime by stopping and starting, so it does not stay at the inspector value.
    /// </summary>
    public float elevatorSpeed = 0.6f;
    public WiezaWarianty wariant;
    public Transform elevatorBone;
    /// <summary>
    /// Added to a stop's height to get the car bone's height.
    /// </summary>
    public float yOffset = 2.8f;
    public GameObject[] wajcha;

    /// <summary>
    /// Direction of the last leg, or the direction to take next after DelayStart or a reversal.
    /// </summary>
    private ElevatorState prevState;
    private ElevatorState currState;
    public ElevatorState CurrState
    {
        get
        {
            return currState;
        }
    }
    /// <summary>
    /// Index into range for the current lever combination; prevId keeps the one before the latest
    /// change.
    /// </summary>
    private int id;
    private int prevId;
    /// <summary>
    /// Stop the car is at or leaving; it changes only when a leg ends in ChangeElevatorState or
    /// when a reversal in MoveOn steps it back.
    /// </summary>
    private int stopId;
    /// <summary>
    /// One digit per lever, taken from variables 3801 to 3807.
    /// </summary>
    public string wariantId;

    public GameObject[] engine;
    public GameObject[] wheel;
    private AnimationState[] wheelState;
    private AnimationState[] engineState;

    public AdventureNPC violettNPC;
    /// <summary>
    /// Bits of navmesh areas Layer10 to Layer13; Wait does not leave a stop while she stands on one
    /// of them unless she is on the car.
    /// </summary>
    private int layerMask;
    /// <summary>
    /// Progress of the current leg from 0 to 1; kept at 1 while the car is not moving.
    /// </summary>
    private float lerpTime;
    /// <summary>
    /// Reciprocal of the leg's height, so lerpTime advances at elevatorSpeed world units per
    /// second.
    /// </summary>
    private float distance;
    private float waitTime;
    private Vector3 prevPosition;
    /// <summary>
    /// stopping eases the speed down before a reversal; starting eases it back up after.
    /// </summary>
    private bool stopping;
    private bool starting;
    /// <summary>
    /// attached means she moves with the car; onElevator means she stands on it, set on attach and
    /// cleared when her controller leaves Idle while the car is not moving.
    /// </summary>
    private bool violettAttached;
    private bool violettOnElevator;
    /// <summary>
    /// Her offset from the car bone, captured when her controller is disabled.
    /// </summary>
    private Vector3 deltaPosition;
    /// <summary>
    /// Set while she walks in; it holds Wait so the car does not leave without her.
    /// </summary>
    private bool waitForViolett;

    public SoundPlayer windaSound;
    public WiezaWindaTrigger windaTrigger;

    private Vector3 aproachTarget;
    private Vector3 originPosition;

    private bool IsStanding
    {
        get
        {
            return range[id].min == range[id].max;
        }
    }

    /// <summary>
    /// Lever poses are sampled from the stored values so they match the loaded game, and an
    /// unlisted combination falls back to range 4. Example: levers 1,1,0,0,1,1,0 give "1100110" and
    /// range 3.
    /// </summary>
    public void FastInitialize()
    {
        engineState = new AnimationState[2];
        wheelState = new AnimationState[2];

        engineState[0] = engine[0].GetComponent<Animation>()["winda_maszyna"];
        engineState[0].wrapMode = WrapMode.Loop;
        engineState[1] = engine[1].GetComponent<Animation>()["winda_maszyna"];
        engineState[1].wrapMode = WrapMode.Loop;

        wheelState[0] = wheel[0].GetComponent<Animation>()["winda_kolo"];
        wheelState[0].wrapMode = WrapMode.Loop;
        wheelState[1] = wheel[1].GetComponent<Animation>()["winda_kolo"];
        wheelState[1].wrapMode = WrapMode.Loop;

        wariantId = "0000000";
        char[] charwariantId = wariantId.ToString().ToCharArray();

        for (int i = 0; i < 7; ++i)
        {
            if (AdventureManager.Instance.GetVariable(3801 + i) == 1)
            {
                wajcha[i].GetComponent<Animation>().GetClip("wajcha_on").SampleAnimation(wajcha[i], 0);
            }
            else
            {
                wajcha[i].GetComponent<Animation>().GetClip("wajcha_off").SampleAnimation(wajcha[i], 0);
            }
            charwariantId[i] = AdventureManager.Instance.GetVariable(3801 + i).ToString()[0];
        }
        wariantId = new string(charwariantId);

        id = wariant.GetRangeId(wariantId);
        if (id == -1)
        {
            id = 4;
        }

        layerMask = (1 << NavMesh.GetNavMeshLayerFromName("Layer10")) |
                    (1 << NavMesh.GetNavMeshLayerFromName("Layer11")) |
                    (1 << NavMesh.GetNavMeshLayerFromName("Layer12")) |
                    (1 << NavMesh.GetNavMeshLayerFromName("Layer13"));

        Initialize();

    }

    /// <summary>
    /// "0100110" parses to 100110, so range 1 is used; the scene's MakeReset sets the lever
    /// variables and poses to match.
    /// </summary>
    public void Reset()
    {
        wariantId = "0100110";

        id = wariant.GetRangeId(wariantId);

        Initialize();
    }

    public override void Update()
    {
        base.Update();

        // During travel her transform follows the bone plus the captured offset; when the car is
        // not moving, any walking clears violettOnElevator.
        if (violettAttached && (currState == ElevatorState.MovingDown || currState == ElevatorState.MovingUp))
        {
            violettNPC.transform.position = elevatorBone.position + deltaPosition;
        }
        else
        {

            if (violettNPC.NPCController.state != NPCController.State.Idle)
            {
                violettOnElevator = false;
            }
        }

        // The car's click collider comes back as soon as she is off the car.
        if (!violettOnElevator && !Colliders[0].GetComponent<Collider>().enabled)
        {
            Colliders[0].GetComponent<Collider>().enabled = true;
        }


        switch (currState)
        {
            case ElevatorState.MovingUp:
                {
                    MoveOn();
                    break;
                }
            case ElevatorState.MovingDown:
                {
                    MoveOn();
                    break;
                }
            case ElevatorState.Waiting:
                {
                    Wait();
                    break;
                }
        }
    }

    /// <summary>
    /// Advances the current leg each frame. While stopping, the speed eases toward 0, and at 0.02
    /// the leg is reversed: stopId steps back one so the new leg runs back to the stop it came
    /// from, and ChangeElevatorState mirrors lerpTime so the car does not jump. Example: going down
    /// from stop 3 to 2 and halted at lerpTime 0.4, stopId becomes 2 and lerpTime 0.6, and
    /// SmoothStep(stop2, stop3, 0.6) equals the old SmoothStep(stop3, stop2, 0.4).
    /// </summary>
    void MoveOn()
    {
        if (stopping)
        {
            elevatorSpeed = Mathf.Lerp(elevatorSpeed, 0.00f, Time.deltaTime * 3f);
            if (elevatorSpeed <= 0.02f)
            {
                stopping = false;
                starting = true;
                if (prevState == ElevatorState.MovingUp)
                {
                    stopId--;
                }
                if (prevState == ElevatorState.MovingDown)
                {
                    stopId++;
                }
                ChangeElevatorState(prevState);
                return;
            }
        }

        if (starting)
        {
            // After a reversal the speed eases toward 0.65 and stops easing at 0.64.
            elevatorSpeed = Mathf.Lerp(elevatorSpeed, 0.65f, Time.deltaTime * 2f);
            if (elevatorSpeed >= 0.64f)
            {
                starting = false;
            }
        }


        // Example: stops 3 units apart at speed 0.6 give distance 1/3 and a five-second leg.
        lerpTime += Time.deltaTime * distance * elevatorSpeed;



        Vector3 position = elevatorBone.position;

        if (currState == ElevatorState.MovingUp)
        {

            // With no next stop the car waits 0.7 s through DelayStart, and Wait then picks a
            // direction.
            if (stopId < 0 || stopId >= stop.Length - 1)
            {
                windaSound.Stop();
                prevState = ElevatorState.MovingUp;
                DelayStart();
                return;
            }
            position.y = Mathf.SmoothStep(stop[stopId].position.y, stop[stopId + 1].position.y, lerpTime) + yOffset;
        }
        if (currState == ElevatorState.MovingDown)
        {

            if (stopId <= 0 || stopId > stop.Length - 1)
            {
                windaSound.Stop();
                prevState = ElevatorState.MovingDown;
                DelayStart();
                return;
            }
            position.y = Mathf.SmoothStep(stop[stopId].position.y, stop[stopId - 1].position.y, lerpTime) + yOffset;

        }

        elevatorBone.position = position;

        // Vertical speed times 0.999 with the sign flipped, so rising plays the wheel animations
        // backward; clamped to the range -1 to 1.
        float speed = -((elevatorBone.position.y - prevPosition.y) / Time.deltaTime) * 0.666f * 1.5f;
        wheelState[0].speed = Mathf.Clamp(speed, -1f, 1f);
        wheelState[1].speed = Mathf.Clamp(speed, -1f, 1f);
        prevPosition = elevatorBone.position;
        // Arrival is held off while decelerating, so a reversal completes first.
        if (!stopping && lerpTime >= 1f)
        {
            ChangeElevatorState(ElevatorState.Waiting);
        }
    }

    public override void OnTouchDown(BroadcastCollider broadcastCollider)
    {
        CheckCutscenes(AdventureCutsceneMode.OnClick);
    }

    /// <summary>
    /// Called once she has boarded; saving stays blocked until Wait finds her detached.
    /// </summary>
    public void ViolettElevatorAttach(string s, int p)
    {
        violettOnElevator = true;
        violettAttached = true;
        waitForViolett = false;
        AdventureScene.Instance.AllowSaveGame = false;
        Colliders[0].GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Disables the collider and holds the car at its stop until ViolettElevatorAttach clears
    /// waitForViolett.
    /// </summary>
    public void ViolettEntering(string s, int p)
    {
        Colliders[0].GetComponent<Collider>().enabled = false;
        waitForViolett = true;
        AdventureScene.Instance.AllowSaveGame = false;
    }

    public void SetCollider()
    {
        if (!violettAttached && !Colliders[0].GetComponent<Collider>().enabled)
        {
            Colliders[0].GetComponent<Collider>().enabled = true;
        }
    }

    public bool IsViolettAttached
    {
        get
        {
            return violettAttached;
        }
    }
    /// <summary>
    /// Unlike ViolettElevatorDetach, this does not re-enable her controller; the scene calls it
    /// only while the car is Standing or Waiting.
    /// </summary>
    public void DetachViolett()
    {
        this.violettAttached = false;
        this.Colliders[0].GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// The offset is captured before the car moves, so Update can carry her at the same place
    /// relative to the bone.
    /// </summary>
    public void DisableController()
    {
        violettNPC.GetComponent<NPCController>().DisableController();
        deltaPosition = violettNPC.transform.position - elevatorBone.position;
    }


    void ViolettElevatorDetach()
    {
        violettNPC.GetComponent<NPCController>().EnableController();
        this.violettAttached = false;
    }

    /// <summary>
    /// Counts waitTime down, then holds while she is entering. It goes on only if she is on the car
    /// or stands on none of Layer10 to Layer13. At the min stop of a one-stop range it settles to
    /// Standing; at min it goes up, at max down, otherwise it keeps prevState. Example: range 1 to
    /// 3, arriving at 3 going up, it goes down after 3 s.
    /// </summary>
    private void Wait()
    {
        if (waitTime >= 0f)
        {
            waitTime -= Time.deltaTime;
        }

        if (waitTime < 0f)
        {
            if (waitForViolett)
            {
                return;
            }
            if (((violettNPC.LayerVariableValue & layerMask) == 0 && !violettOnElevator) || violettOnElevator)
            {
                if (!violettAttached)
                {
                    AdventureScene.Instance.AllowSaveGame = true;
                }
                if (IsStanding && stopId == range[id].min)
                {
                    ChangeElevatorState(ElevatorState.Standing);
                    return;
                }
                else
                {
                    if (stopId == range[id].min)
                    {
                        ChangeElevatorState(ElevatorState.MovingUp);
                        return;
                    }

                    if (stopId == range[id].max)
                    {
                        ChangeElevatorState(ElevatorState.MovingDown);
                        return;
                    }
                    ChangeElevatorState(prevState);
                }
            }
        }
    }


    /// <summary>
    /// Places the car at its range's min stop and starts the looping animations. A one-stop range
    /// leaves it Standing with still wheels. Otherwise it enters MovingUp directly, without
    /// ChangeElevatorState, so no cutscene or variable is set for this first leg, and min plus one
    /// must then be a valid stop index.
    /// </summary>
    void Initialize()
    {
        waitTime = 3f;
        lerpTime = 1f;
        stopId = range[id].min;
        Vector3 pos = elevatorBone.position;
        pos.y = stop[range[id].min].position.y + yOffset;
        elevatorBone.position = pos;

        engine[0].GetComponent<Animation>().Play();
        engine[1].GetComponent<Animation>().Play();
        wheel[0].GetComponent<Animation>().Play();
        wheel[1].GetComponent<Animation>().Play();
        if (IsStanding)
        {
            currState = ElevatorState.Standing;
            wheelState[0].speed = 0f;
            wheelState[1].speed = 0f;
            windaSound.ForceStop(true);
        }
        else
        {
            distance = 1f / Mathf.Abs(stop[range[id].min].position.y - stop[stopId + 1].position.y);
            currState = ElevatorState.MovingUp;
            windaSound.Play();
        }
    }

    /// <summary>
    /// prevState is overwritten only when leaving a moving state, so Waiting and Standing keep the
    /// last direction. Entering Waiting ends a leg: stopId moves one stop that way, cutscene 4 plus
    /// stopId plays and a rider is detached. Entering a moving state checks for a next stop, sets
    /// 3808 to 9, stores the target stop in 30422, and turns lerpTime into 1 minus lerpTime, which
    /// is 0 from a stop and mirrored after a reversal. It also attaches her if she is on the car.
    /// </summary>
    void ChangeElevatorState(ElevatorState currState)
    {
        if (this.currState == ElevatorState.MovingDown || this.currState == ElevatorState.MovingUp)
        {
            prevState = this.currState;
        }
        this.currState = currState;

        if (currState == ElevatorState.Standing)
        {
            windaTrigger.ResetCheck();
            windaSound.Stop();
        }

        if (currState == ElevatorState.Waiting)
        {
            windaTrigger.ResetCheck();
            windaSound.Stop();
            wheelState[0].speed = 0f;
            wheelState[1].speed = 0f;
            waitTime = 3f;
            lerpTime = 1f;

            if (prevState == ElevatorState.MovingDown)
            {
                stopId--;
            }
            if (prevState == ElevatorState.MovingUp)
            {
                stopId++;
            }
            CutsceneManager.Instance.PlayCutscene(4 + stopId);

            if (violettAttached)
            {
                ViolettElevatorDetach();
            }

        }

        if (currState == ElevatorState.MovingUp)
        {

            if (stopId < 0 || stopId >= stop.Length - 1)
            {
                windaSound.Stop();
                prevState = ElevatorState.MovingUp;
                DelayStart();
                return;
            }

            windaSound.Play();

            AdventureManager.Instance.SetVariable(3808, 9);
            CutsceneManager.Instance.PlayCutscene(3);
            AdventureManager.Instance.SetVariable(30422, stopId + 1);

            lerpTime = 1f - Mathf.Clamp01(lerpTime);
            distance = 1f / Mathf.Abs(stop[stopId].position.y - stop[stopId + 1].position.y);
            if (violettOnElevator)
            {
                DisableController();
                ViolettElevatorAttach(string.Empty, 0);
            }
        }
        if (currState == ElevatorState.MovingDown)
        {

            if (stopId <= 0 || stopId > stop.Length - 1)
            {
                windaSound.Stop();
                prevState = ElevatorState.MovingDown;
                DelayStart();
                return;
            }
            windaSound.Play();

            AdventureManager.Instance.SetVariable(3808, 9);
            CutsceneManager.Instance.PlayCutscene(3);

            AdventureManager.Instance.SetVariable(30422, stopId - 1);

            lerpTime = 1f - Mathf.Clamp01(lerpTime);
            distance = 1f / Mathf.Abs(stop[stopId].position.y - stop[stopId - 1].position.y);
            if (violettOnElevator)
            {
                DisableController();
                ViolettElevatorAttach(string.Empty, 0);
            }
        }
    }

    /// <summary>
    /// Enters Waiting directly, skipping ChangeElevatorState, so stopId, cutscenes and the rider
    /// stay as they are; after 0.7 s Wait moves on by prevState or the range ends.
    /// </summary>
    void DelayStart()
    {
        currState = ElevatorState.Waiting;
        wheelState[0].speed = 0f;
        wheelState[1].speed = 0f;
        waitTime = 0.7f;
        lerpTime = 1f;
    }

    /// <summary>
    /// Rewrites one digit of wariantId from the lever's variable and looks up the range, using
    /// GetAnother when the combination is unlisted. Example: "0100110" with lever 0 set to 1
    /// becomes "1100110", range 3. If the range changed and the car's next stop now lies outside
    /// it, the car decelerates and reverses. If the car is stopped, DelayStart turns it toward the
    /// range, or down when it is inside the range, unless it is at stop 0.
    /// </summary>
    public void WajchaChanged(string s, int wajchaId)
    {
        char[] charwariantId = wariantId.ToCharArray();
        charwariantId[wajchaId] = AdventureManager.Instance.GetVariable(3801 + wajchaId).ToString()[0];
        wariantId = new string(charwariantId);

        prevId = id;

        id = wariant.GetRangeId(wariantId);
        if (id == -1)
        {
            id = wariant.GetAnother(wariantId, wajchaId);
        }

        if (prevId != id)
        {
            if (currState == ElevatorState.MovingDown && range[id].min > stopId - 1)
            {
                prevState = ElevatorState.MovingUp;
                stopping = true;
                starting = false;
                return;
            }

            if (currState == ElevatorState.MovingUp && range[id].max < stopId + 1)
            {
                prevState = ElevatorState.MovingDown;
                stopping = true;
                starting = false;
                return;
            }

            if (currState == ElevatorState.Standing || currState == ElevatorState.Waiting)
            {
                if (stopId <= range[id].min)
                {
                    prevState = ElevatorState.MovingUp;
                    DelayStart();
                }
                else if (stopId >= range[id].max)
                {
                    prevState = ElevatorState.MovingDown;
                    DelayStart();
                }
                else
                {
                    if (stopId > 0)
                    {
                        prevState = ElevatorState.MovingDown;
                        DelayStart();
                    }
                    else
                    {
                        prevState = ElevatorState.MovingUp;
                        DelayStart();
                    }
                }
            }
        }
    }
}
