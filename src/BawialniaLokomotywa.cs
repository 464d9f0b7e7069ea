/*
 * Moves the NPC violett on and off the locomotive by reparenting and by setting the Animator's
 * CustomAnimation integer. ChangeParent with a=0 unparents violett and requests 112. With a=1 or
 * a=2 it takes over the NPC's controller, parents violett to parent and requests 111 or 113. While
 * taken over, OnAnimationUpdate applies root motion by hand. OnObjectUpdate clears the request
 * once the next state has a JumpOnGwizdek, JumpOn or JumpOff tag. JumpOff also hands control back
 * after 1 s.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BawialniaLokomotywa : AdventureItem
{
    public Transform parent;

    public Transform upRails;

    public NPCController violett;
    private int customAnimationId;
    private int customAnimation;

    protected override void Awake()
    {
        base.Awake();
        // The hash is computed once so SetInteger need not hash the name on every call.
        customAnimationId = Animator.StringToHash("CustomAnimation");
    }

    public void ChangeParent(string x, int a)
    {
        // Other values of a change nothing.
        if (a == 0)
        {
            violett.transform.parent = null;
            customAnimation = 112;
            violett.Animator.SetInteger(customAnimationId, customAnimation);
        }
        if (a == 1)
        {
            DisableCon();
            violett.transform.parent = parent;
            customAnimation = 111;
            violett.Animator.SetInteger(customAnimationId, customAnimation);
        }
        if (a == 2)
        {
            DisableCon();
            violett.transform.parent = parent;
            customAnimation = 113;
            violett.Animator.SetInteger(customAnimationId, customAnimation);
        }
    }

    void DisableCon()
    {
        violett.DisableController();

        // EnableCon removes these same handlers; C# delegates compare equal by target and method,
        // so removing new instances works.
        violett.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(OnAnimationUpdate);
        violett.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(OnObjectUpdate);
    }

    void EnableCon()
    {
        violett.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(OnAnimationUpdate);
        violett.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(OnObjectUpdate);
        violett.EnableController();
    }

    public void SetCurentPos(string x, int a)
    {
        StartCoroutine(SetPosTime());
    }

    IEnumerator SetPosTime()
    {
        yield return new WaitForSeconds(5);
        violett.SetPosition(violett.transform.position);
        violett.SetRotation(violett.transform.rotation);
    }

    /// <summary>
    /// Only the position changes; the rotation stays as it was.
    /// </summary>
    public void SetLokomotywaOnUpperRails(string x, int a)
    {
        transform.position = upRails.transform.position;
    }

    public void OnAnimationUpdate()
    {
        // With the controller disabled, the Animator's per-frame deltaPosition is added to the
        // world position here.
        Vector3 newPos = violett.Animator.deltaPosition + violett.transform.position;
        violett.transform.position = newPos;
    }

    void OnObjectUpdate()
    {
        if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOnGwizdek"))
        {
            customAnimation = 0;
        }
        if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOn"))
        {
            customAnimation = 0;
        }
        if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOff"))
        {
            customAnimation = 0;
            Invoke("EnableCon", 1f);
        }
        // The value is written on every update, so it drops to 0 from the first frame a tagged
        // state is next.
        violett.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
