/*
 * Runs a lift that shuttles between the "windaUp" and "windaDown" animations and can carry
 * Violett. Each animation event reaches WindaReachedDestination, which flips windaState, writes
 * variable 30347 and starts WindaMove for the opposite clip; WindaMove waits 2.5 s, then polls
 * CanMove every 0.5 s before playing. Update eases both clips' speed toward 1 or 0 according to
 * main.IsWindaOn, keeps an attached Violett at a fixed offset from the lift and toggles the
 * collider. The attach, block and beczka methods change the flags CanMove reads.
 */
using UnityEngine;
    using System.Collections;

public class BudowaWinda : AdventureItem {

    /// <summary>
    /// Cast to int and saved by Write; None holds only until the first OnEnter.
    /// </summary>
    public enum WindaState : int
    {
        Up = 0,
        Down = 1,
        None = 2
    }

    public GameObject winda;
    public BudowaScene main;
    AnimationState windaUp;
    AnimationState windaDown;
    public SoundPlayer _audio;

    /// <summary>
    /// Bit for navmesh area "Layer10", tested against violettNPC.LayerVariableValue in CanMove.
    /// </summary>
    private int layerMask;

    WindaState windaState = WindaState.None;

    public AdventureNPC violettNPC;
    private bool canMove = true;
    private Vector3 deltaPosition;
    private bool violettAttached;
    private bool violettOnElevator;
    private bool takingBeczka;

	protected override void Awake () {
        base.Awake();
        windaUp = winda.GetComponent<Animation>()["windaUp"];
        windaDown = winda.GetComponent<Animation>()["windaDown"];

        winda.GetComponent<OnAnimationEvent>().onAnimationEvent += new OnEvent(WindaReachedDestination);

        layerMask = 1 << UnityEngine.AI.NavMesh.GetAreaFromName("Layer10");
	}

    public override int OnEnter(bool play)
    {
        _audio.SetPlayerParams();
        // The first entry starts the Up clip from its beginning.
        if (windaState == WindaState.None)
        {
            windaState = WindaState.Up;
            SamplePosition(0f);
        }
        // Sets speed at once on entry, and variable 30354 to 1 or 0; Update then eases from here.
        if (main.IsWindaOn)
        {
            AdventureManager.Instance.SetVariable(30354, 1);
            SetWindaState(1);
            windaUp.speed = 1f;
            windaDown.speed = 1f;
        }
        
        else 
        {
            AdventureManager.Instance.SetVariable(30354, 0);
            SetWindaState(0);
            windaUp.speed = 0f;
            windaDown.speed = 0f;
        }
        return -1;
    }


    public override void Update()
    {
        base.Update();
        if(violettAttached)
        {
            // deltaPosition is captured at attach, so she rides without drifting relative to the
            // platform.
            violettNPC.transform.position = winda.transform.position + deltaPosition;
        }
        else if (violettNPC.NPCController.state != NPCController.State.Idle)
        {
            violettOnElevator = false;
        }

        if (main.IsWindaOn)
        {
            // SmoothStep with t = 5 * deltaTime; at 60 fps t is about 0.083, so speed settles
            // within a fraction of a second and a stopped lift resumes mid-clip.
            windaUp.speed = Mathf.SmoothStep(windaUp.speed, 1f, Time.deltaTime*5);
            windaDown.speed = windaUp.speed;
        }
        else
        {
            windaUp.speed = Mathf.SmoothStep(windaUp.speed, 0f, Time.deltaTime * 5);
            windaDown.speed = windaUp.speed;
        }

        // The collider is off while she rides, otherwise it is on only when the lift may move.
        if(violettAttached || violettOnElevator)
        {
            SetColliderEnabled(false , true); 
        }
        else
        {
            if (CanMove())
            {
                SetColliderEnabled(true, true);
            }
            else
            {
                SetColliderEnabled(false, true);
            }
        }

        // Sound pitch tracks lift speed, so it slows down along with the lift.
        if(_audio.IsPlaying)
        _audio.audioSource.pitch = windaDown.speed;
        
    }

    /// <summary>
    /// Plays the current clip at the given time and applies its pose immediately through Sample.
    /// </summary>
    void SamplePosition(float time)
    {
        if(windaState == WindaState.Up)
        {
            winda.GetComponent<Animation>().Play(windaUp.name);
            windaUp.time = time;
        }
        else
        {
            winda.GetComponent<Animation>().Play(windaDown.name);
            windaDown.time = time;
        }
        if (main.IsWindaOn)
        {
            windaUp.speed = 1f;
            windaDown.speed = 1f;
        }

        else
        {
            windaUp.speed = 0f;
            windaDown.speed = 0f;
        }
        winda.GetComponent<Animation>().Sample();
    }

    public void SetWindaState(int state)
    {
        AdventureManager.Instance.SetVariable(30347, state);
    }

    /// <summary>
    /// At least 3 s pass before moving, as one 0.5 s wait always runs after the 2.5 s delay.
    /// </summary>
    IEnumerator WindaMove(string animName)
    {
        yield return new WaitForSeconds(2.5f);
        do
        {
            yield return new WaitForSeconds(0.5f);

        } while (!CanMove());

        _audio.Play();
        // A rider who stepped on during the pause is attached just before departure.
        if (violettOnElevator && !violettAttached)
        {
            ViolettElevatorAttach(string.Empty,0);
        }
        if (animName.Equals(windaUp.name))
        {
            AdventureManager.Instance.SetVariable(30354, 1);
        }
        else
        {
            AdventureManager.Instance.SetVariable(30354, 0);
        }
        // Variable 30347 is 1 while moving; WindaReachedDestination sets 2 or 0 on arrival.
        SetWindaState(1);
        winda.GetComponent<Animation>().Play(animName);
    }

    /// <summary>
    /// Event value 0 sends the lift on with the Down clip; any other value detaches a rider and
    /// sends it on with the Up clip.
    /// </summary>
    void WindaReachedDestination(int state)
    {
        if(state == 0)
        {
            SetWindaState(2);
            windaState = WindaState.Down;
            StartCoroutine("WindaMove",windaDown.name);
            _audio.Stop(true);
        }
        else 
        {
            if(violettAttached)
            {
                ViolettElevatorDetach();
            }
            SetWindaState(0);
            windaState = WindaState.Up;
            StartCoroutine("WindaMove", windaUp.name);
            _audio.Stop(true);
        }
    }

    bool CanMove()
    {
        // True when Violett is off the Layer10 area, or she is on the lift, not taking the beczka
        // and not blocked; on Layer10 but off the lift, it stays false and the lift waits.
        if((violettNPC.LayerVariableValue & layerMask) == 0 || (violettOnElevator && !takingBeczka && canMove))
        {
            
            return true; 
        }
        else
        {
            return false;
        }
    }

    public void BlockElevator(string s, int p)
    {
        // Stays blocked until the next attach resets canMove.
        canMove = false;
    }

    public void ViolettElevatorAttach(string s, int p)
    {
        // Attaching works only while the lift is powered; it sets variable 30348 to 16, hands her
        // position to Update and disables saving.
        if (main.IsWindaOn)
        {
            violettNPC.NPCController.DisableController();
            deltaPosition = violettNPC.transform.position - winda.transform.position;
            AdventureManager.Instance.SetVariable(30348, 16);
            violettOnElevator = true;
            violettAttached = true;
            canMove = true;
            AdventureScene.Instance.AllowSaveGame = false;
        }
        else
        { 
        }
    }

    void ViolettElevatorDetach()
    {
        // Sets variable 30348 to 17 and returns control to her controller.
        AdventureManager.Instance.SetVariable(30348, 17);
        violettNPC.NPCController.EnableController();
        violettAttached = false;
    }

    public void ViolettBeczkaTake(string s, int p)
    {
        // p 0 gives her control for taking the beczka, which also stops the lift; any other p
        // takes control back and lets it move.
        if (p == 0)
        {
            violettNPC.NPCController.EnableController();
            takingBeczka = true;
        }
        else
        {
            violettNPC.NPCController.DisableController();
            takingBeczka = false;
        }
    }

    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
        // Saves the state as int followed by the current clip's time.
        writer.Write((int)windaState);
        if (windaState == WindaState.Up)
        {
            writer.Write(windaUp.time);
        }
        else
        {
            writer.Write(windaDown.time);
        }
        
    }

    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        // Restores the state and the clip time that Write saved.
        windaState = (WindaState)reader.ReadInt32();
        SamplePosition(reader.ReadSingle());
    }
}
