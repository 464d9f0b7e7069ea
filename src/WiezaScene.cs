/*
 * Keeps the heroine's walking in the tower consistent with the elevator and lever puzzle. The
 * scene tracks which of nine navmesh layers she last stood on. It rejects layer changes and
 * surface clicks that the posibleMoves table does not allow, and stops her walk when the elevator
 * starts if her path targets a listed layer. Clicks also detach her from a stopped elevator. A
 * reset hidden by a fade restores the levers, the elevator and her position, and a three-step
 * sequence moves her from the plane socket to the ground. lastLayer is saved in variable 30426 and
 * read back on entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class WiezaScene : AdventureScene
{
    public WiezaFireControl fireControl;
    public WiezaWinda winda;
    /// <summary>
    /// One entry per index of layerMask, describing what is reachable from that layer.
    /// </summary>
    public PosibleWalks[] posibleMoves;

    public AdventureNPC violett;

    /// <summary>
    /// Bits of navmesh areas "Layer1" to "Layer9" at indexes 0 to 8; layer values are mapped to an
    /// index with IndexOf, so a value matching no entry gives -1 and counts as out of range.
    /// </summary>
    List<int> layerMask;
    /// <summary>
    /// Indexed by the current layer index; a match with targetMask when the elevator starts stops
    /// the walk.
    /// </summary>
    public int[] opositeLayer;

    /// <summary>
    /// Index in layerMask of the latest path's destination area, or -1 when it matches none or
    /// after a stop.
    /// </summary>
    private int targetMask;

    public ParticleSystem zaworSwist;
    public GameObject[] wajchaItem;
    public Transform resetTransform;

    /// <summary>
    /// Mask of the last accepted layer; -2 means unset, and LateUpdate then adopts her current
    /// layer.
    /// </summary>
    private int lastLayer = -2;

    private bool violettIsLeaving = false;

    [System.Serializable]
    public class PosibleWalks
    {
        /// <summary>
        /// Colliders she may click on this layer whatever the elevator does.
        /// </summary>
        public List<Collider> canMove;
        /// <summary>
        /// Extra colliders allowed only while variable 3808 equals elevatorPos.
        /// </summary>
        public List<Collider> canElevator;
        public int elevatorPos;
        /// <summary>
        /// Bits of the layers she may pass into from this one, checked each LateUpdate.
        /// </summary>
        public int layerMask;
    }

    public override int OnBeforeEnter(bool play)
    {
        fireControl.Initialize();

        winda.FastInitialize();


        // Filled before the PathFound handler is attached, since OnPathFound maps masks through
        // this list.
        layerMask = new List<int>();
        for (int i = 1; i < 10; ++i)
        {
            layerMask.Add(1 << NavMesh.GetNavMeshLayerFromName("Layer" + i));
        }

        violett.NPCController.PathFound += OnPathFound;

        lastLayer = AdventureManager.Instance.GetVariable(30426);
        // A stored value of 1 is treated like no value, so the first LateUpdate takes her current
        // layer.
        if (lastLayer == 1)
            lastLayer = -2;

        return -1;
    }

    public override void Update()
    {
        base.Update();

        if (AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.Alpha1))
        {
            HasPower(string.Empty, 1);
        }

        if (violettIsLeaving)
        {
            // Moves one unit per second and ends the glide once within 0.01 of the socket.
            violettController.transform.position = Vector3.MoveTowards(violett.transform.position, violettGroundSocket.position, Time.deltaTime * 1f);

            if (Vector3.Distance(violett.transform.position, violettGroundSocket.position) < 0.01f)
            {
                violettIsLeaving = false;
            }
        }
    }

    public override void SaveGame(int slot, AdventureManager.SaveMode saveMode, bool now)
    {
        // Written before the base save so the layer goes into the same save.
        AdventureManager.Instance.SetVariable(30426, lastLayer);

        base.SaveGame(slot, saveMode, now);
    }

    public void LateUpdate()
    {
        if (lastLayer == -2)
        {
            lastLayer = violett.LayerVariableValue;
        }
        // Example: with lastLayer equal to the Layer3 bit, curr is 2.
        int curr = layerMask.IndexOf(lastLayer);
        int target = layerMask.IndexOf(violett.LayerVariableValue);
        if (curr < 0 || curr > 8 || target < 0 || target > 8)
        {
            lastLayer = -2;
            return;
        }

        // The change is kept only if the current layer's entry holds the new layer's bit;
        // otherwise her layer variable is put back to lastLayer. Example: if
        // posibleMoves[2].layerMask holds the Layer4 bit, moving from Layer3 to Layer4 is kept.
        if ((posibleMoves[curr].layerMask & violett.LayerVariableValue) != 0)
        {
            lastLayer = violett.LayerVariableValue;
        }
        else
        {
            violett.LayerVariableValue = lastLayer;
        }
    }


    /// <summary>
    /// p of 0 cuts water power, 1 restores it and also sets variable 30009 to 16; other values do
    /// nothing.
    /// </summary>
    public void HasPower(string s, int p)
    {
        if (p == 0)
        {
            fireControl.waterPower = false;
        }
        if (p == 1)
        {
            fireControl.waterPower = true;

            AdventureManager.Instance.SetVariable(30009, 16);
        }
    }

    public override void OnNPCControllerWalking()
    {
        ResumeViolett();
    }

    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        // Only InputEnded, the phase the base handler acts on, is handled, and other phases are not
        // passed to the base either; a refused click returns before ResumeViolett, so she stays
        // attached.
        if (inputPhase == InputPhase.InputEnded)
        {
            if (!CanWalk(broadcastCollider.GetComponent<Collider>()))
            {
                return;
            }
            ResumeViolett();
            base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
        }
    }

    protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            if (!CanWalk(broadcastCollider.GetComponent<Collider>()))
            {
                return;
            }
            ResumeViolett();
            base.OnSurfaceInput(inputPhase, broadcastCollider);
        }
    }

    /// <summary>
    /// Detaching happens only while the elevator is Standing or Waiting, so a click during travel
    /// does not release her mid-ride.
    /// </summary>
    void ResumeViolett()
    {
        CutsceneManager.Instance.PlayCutsceneChecked(8, true);

        if (winda.IsViolettAttached)
        {
            if (winda.CurrState == WiezaWinda.ElevatorState.Standing || winda.CurrState == WiezaWinda.ElevatorState.Waiting)
            {
                winda.DetachViolett();
            }
        }
    }

    /// <summary>
    /// Outside the nine known layers every collider is allowed. Otherwise canMove colliders always
    /// pass, and canElevator ones pass only when variable 3808 equals this layer's elevatorPos.
    /// </summary>
    bool CanWalk(Collider collider)
    {

        int curr = layerMask.IndexOf(lastLayer);

        int variable = AdventureManager.Instance.GetVariable(3808);

        if (curr < 0 || curr > 8)
            return true;

        if (posibleMoves[curr].elevatorPos == variable)
        {
            if (posibleMoves[curr].canMove.Contains(collider) ||
                posibleMoves[curr].canElevator.Contains(collider))
            {
                return true;
            }
        }
        else
        {
            if (posibleMoves[curr].canMove.Contains(collider))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// False when the last path targets the layer listed in opositeLayer for her current one; an
    /// unknown current layer allows the walk.
    /// </summary>
    bool CanContinueWalk()
    {
        int curr = layerMask.IndexOf(lastLayer);
        if (curr < 0 || curr > 8)
            return true;

        if (opositeLayer[curr] == targetMask)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Setting targetMask to -1 after the stop keeps a later elevator start from matching the same
    /// path again.
    /// </summary>
    public void ElevatorStarted(string s, int p)
    {
        if (violett.NPCController.state == NPCController.State.NavmeshWalk)
        {
            if (!CanContinueWalk())
            {
                targetMask = -1;
                violett.NPCController.Stop(true);
            }
        }
    }

    /// <summary>
    /// Each new path also gives the elevator a chance to restore its click collider, which
    /// SetCollider does only if she is not riding.
    /// </summary>
    void OnPathFound(LayerMask mask)
    {
        targetMask = layerMask.IndexOf(mask.value);
        winda.SetCollider();
    }

    public void ChangeZawor(string s, int p)
    {
        if (p == 1)
        {
            zaworSwist.enableEmission = true;
        }
        if (p == 0)
        {
            zaworSwist.enableEmission = false;
        }
    }

    /// <summary>
    /// Input stays disabled until the fade-in finishes; MyOnFadeFinished stays subscribed across
    /// both fades.
    /// </summary>
    public void ResetElevator(string s, int p)
    {
        fade.StartFade(FadeType.FadeOut, 1f);
        fade.FadeFinished += MyOnFadeFinished;
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "18/reset");
        DisableInput();
    }

    void MakeReset()
    {
        // Lever values 0,1,0,0,1,1,0 match the "0100110" combination that winda.Reset loads, and
        // the samples below put each lever pose in the same on or off state.
        AdventureManager.Instance.SetVariable(3801, 0);
        AdventureManager.Instance.SetVariable(3802, 1);
        AdventureManager.Instance.SetVariable(3803, 0);
        AdventureManager.Instance.SetVariable(3804, 0);
        AdventureManager.Instance.SetVariable(3805, 1);
        AdventureManager.Instance.SetVariable(3806, 1);
        AdventureManager.Instance.SetVariable(3807, 0);

        wajchaItem[0].GetComponent<Animation>()["wajcha_off"].clip.SampleAnimation(wajchaItem[0], 0);
        wajchaItem[1].GetComponent<Animation>()["wajcha_on"].clip.SampleAnimation(wajchaItem[1], 0);
        wajchaItem[2].GetComponent<Animation>()["wajcha_off"].clip.SampleAnimation(wajchaItem[2], 0);
        wajchaItem[3].GetComponent<Animation>()["wajcha_off"].clip.SampleAnimation(wajchaItem[3], 0);
        wajchaItem[4].GetComponent<Animation>()["wajcha_on"].clip.SampleAnimation(wajchaItem[4], 0);
        wajchaItem[5].GetComponent<Animation>()["wajcha_on"].clip.SampleAnimation(wajchaItem[5], 0);
        wajchaItem[6].GetComponent<Animation>()["wajcha_off"].clip.SampleAnimation(wajchaItem[6], 0);

        winda.Reset();

        // Must equal one of the layerMask entries, or LateUpdate treats it as unset.
        lastLayer = 64;

        Vector3 position = resetTransform.position;
        Quaternion rotation = resetTransform.rotation;
        violett.SetPosition(ref position, false);
        violett.SetRotation(ref rotation, false);
    }

    void MyOnFadeFinished(FadeType fadeType)
    {
        if (fadeType == FadeType.FadeOut)
        {
            fade.StartFade(FadeType.FadeIn, 1f);
            // The reset runs after the fade-in starts, while the screen is still dark.
            MakeReset();
        }
        if (fadeType == FadeType.FadeIn)
        {
            fade.FadeFinished -= MyOnFadeFinished;
            EnableInput();
            AdventureManager.Instance.SetVariable(30427, 0);
        }
    }

    /// <summary>
    /// p picks the step: 1 snaps her to the plane socket, 2 starts the glide to the ground, 3 ends
    /// it and hands her back to the navmesh; other values do nothing.
    /// </summary>
    public void ViolettLeavePlane(string s = "", int p = 0)
    {
        if (p == 1)
        {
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

    public Transform violettPlaneSocket;
    public Transform violettGroundSocket;
    public NPCController violettController;
    void StartLandSequence()
    {
        // The agent is disabled so that placing the transform directly is not undone by navmesh
        // movement.
        violettController.Agent.enabled = false;
        violettController.ShouldUpdateProperties = false;
        violettController.UpdateNormal = false;
        violettController.transform.rotation = violettPlaneSocket.rotation;
        violettController.transform.position = violettPlaneSocket.position;
        violettController.transform.localScale = new Vector3(0.41f, 0.41f, 0.41f);
    }
    
    void EndLandSequence()
    {
        // Unparented and the agent re-enabled before SetPosition, so she is placed with navigation
        // active again.
        violettController.transform.parent = null;
        violettController.Agent.enabled = true;
        violettController.ShouldUpdateProperties = true;
        violettController.UpdateNormal = true;
        violettIsLeaving = false;
        violettController.SetPosition(violettGroundSocket.position);
    }
 
}
