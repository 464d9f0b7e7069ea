/*
 * Runs the cuckoo's scene logic. CuckooAnimation plays the flight clips, and its arrival callbacks
 * come back here and are passed on to CuckooAnimator. Arriving at the branch also sets AT_BRANCH
 * and arms a pecking timer. Update chooses the next animator state from that timer, a one-shot
 * worm-given flag, and the blackberry, worm and strawberry conditions kept by the ZegarScene
 * parent. When the cuckoo catches the worm, a worm appears on its beak and the WormNPC is told.
 * When it hands the worm to Violett, the beak worm's pose moves onto a separate object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CuckooNPC : AdventureNPC
{
    private CuckooState m_State;

    /// <summary>
    /// Whether the cuckoo holds a strawberry. OnEnter restores it from Parent, OnStrawberryToCuckoo
    /// sets it, and the hand-off to Violett clears it.
    /// </summary>
    private bool m_Strawberry;

    public WormNPC Worm;

    public CuckooAnimator CuckooAnimator;

    public CuckooAnimation CuckooAnimation;

    public GameObject WormAtBeak;

    public GameObject WormAtViolett;

    public Animation WormAtViolettAnimation;

    /// <summary>
    /// One-shot timer that is re-armed on every branch arrival; when it fires, Update sends the
    /// animator to state 201.
    /// </summary>
    private SimpleTimer m_TimeForPecking = new SimpleTimer(0f, SimpleTimer.TimerType.ONCE);

    private int m_BeginTransitionVariableId;

    /// <summary>
    /// OnWormGivenToChicks sets this and the next Update clears it, so each hand-off causes exactly
    /// one animator change.
    /// </summary>
    private bool m_WormGivenSignal;

    public ZegarScene Parent;

    public Transform kladkaBone;

    /// <summary>
    /// Stops a second AT_FOOTBRIDGE state from starting another CuckooAtBranch run while one is
    /// already going.
    /// </summary>
    private bool dziobanie = false;

    public void SetState(CuckooState state)
    {
        m_State = state;
        AdventureManager.Instance.SetVariable(30255, (int)state);

        if (state == CuckooState.AT_FOOTBRIDGE)
        {
            if (!dziobanie)
            {
                StartCoroutine("CuckooAtBranch");
            }
        }
    }

    public CuckooState GetState()
    {
        return m_State;
    }

    public override int OnEnter(bool play)
    {
        int result = base.OnEnter(play);

        HideWormAtBeak();

        CuckooAnimation.Init(this);

        CuckooAnimator.Init(this);

        // Read again on every entry, so the flag always follows what the parent has recorded.
        m_Strawberry = Parent.IsStrawberryGivenToCuckoo();

        return result;
    }

    public void OnTransitionBegin(int transition)
    {
        CuckooAnimator.OnTransitionBegin(transition);
    }

    public void ShowWormAtBeak()
    {
        WormAtBeak.SetActive(true);
    }

    public void HideWormAtBeak()
    {
        WormAtBeak.SetActive(false);
    }

    public void PlayFromClockToBranchClip()
    {
        CuckooAnimation.PlayFromClockToBranchClip();
    }

    /// <summary>
    /// On every branch arrival the animator reacts first, then OnBranchReached marks AT_BRANCH and
    /// restarts the pecking timer.
    /// </summary>
    public void OnBranchFromClockReached()
    {
        CuckooAnimator.OnBranchFromClockReached();

        OnBranchReached();
    }

    public void OnClockFromBranchReached()
    {
        // Arriving at the clock only records the state; the animator is not told.
        SetState(CuckooState.AT_CLOCK);
    }

    public void PlayFromBranchToNestClip()
    {
        CuckooAnimation.PlayFromBranchToNestClip();
    }

    public void PlayFromNestToBranchClip()
    {
        CuckooAnimation.PlayFromNestToBranchClip();
    }

    public void OnBranchFromNestReached()
    {
        CuckooAnimator.OnBranchFromNestReached();

        OnBranchReached();
    }

    public void OnNestFromBranchReached()
    {
        CuckooAnimator.OnNestFromBranchReached();
    }

    public void PlayFromBranchToFootbridgeClip()
    {
        CuckooAnimation.PlayFromBranchToFootbridgeClip();
    }

    public void PlayFromFootbridgeToBranchClip()
    {
        CuckooAnimation.PlayFromFootbridgeToBranchClip();
    }

    public void OnBranchFromFootbridgeReached()
    {
        CuckooAnimator.OnBranchFromFootbridgeReached();

        OnBranchReached();
    }

    public void OnFootbridgeFromBranchReached()
    {
        CuckooAnimator.OnFootbridgeFromBranchReached();
    }

    public void PlayFromNestToFootbridgeClip()
    {
        CuckooAnimation.PlayFromNestToFootbridgeClip();
    }

    public void OnNestFromFootbridgeReached()
    {
        CuckooAnimator.OnNestFromFootbridgeReached();
    }

    public void OnFootbridgeFromNestReached()
    {
        CuckooAnimator.OnFootbridgeFromNestReached();
    }

    public void PlayFromBranchToViolettClip()
    {
        CuckooAnimation.PlayFromBranchToViolettClip();
    }

    public void PlayFromViolettToBranchClip()
    {
        CuckooAnimation.PlayFromViolettToBranchClip();
    }

    public void OnBranchFromViolettReached()
    {
        CuckooAnimator.OnBranchFromViolettReached();

        OnBranchReached();
    }

    public void OnViolettFromBranchReached()
    {
        CuckooAnimator.OnViolettFromBranchReached();
    }

    public void TakeWormAndFlyToNest()
    {
        OnWormCatched();
    }

    public void FlyToFootbridge()
    {
        CuckooAnimator.ToState(101);
    }

    public override void Update()
    {
        base.Update();

        if (m_TimeForPecking.Tick())
        {
            CuckooAnimator.ToState(201);
        }

        // Blackberries at the footbridge take priority: the animator goes to 401 if they are
        // there, otherwise to 301.
        if (m_WormGivenSignal)
        {
            m_WormGivenSignal = false;

            if (AreBlackberriesAtFootbridge())
            {
                CuckooAnimator.ToState(401);
            }
            else
            {
                CuckooAnimator.ToState(301);
            }
        }

        // This is checked every frame while pecking on the branch. Blackberries send the cuckoo to
        // 101; otherwise it goes to 501 only if the worm is peckable and the cuckoo holds a
        // strawberry. If neither holds, it keeps pecking.
        if (m_State == CuckooState.AT_BRANCH && IsPecking())
        {
            if (AreBlackberriesAtFootbridge())
            {
                CuckooAnimator.ToState(101);
            }
            else if (Parent.IsWormPossibleToPeck() && HasStrawberry())
            {
                CuckooAnimator.ToState(501);
            }
        }
    }

    public bool IsPecking()
    {
        return CuckooAnimator.GetState() == AnimatorState.PECKING_AT_BRANCH;
    }

    public void OnClockDoorOpen()
    {
        // Sets the animator and variable 30255 to 1 directly and leaves m_State unchanged.
        AnimatorToState(1);
        AdventureManager.Instance.SetVariable(30255, 1);

        SetColliderEnabled(true, true);
    }

    public bool AreBlackberriesAtFootbridge()
    {
        return Parent.AreBlackberriesAtFootbridge();
    }

    public void AnimatorToState(int state)
    {
        CuckooAnimator.ToState(state);
    }

    public void OnWormCatched()
    {
        ShowWormAtBeak();

        // 30271 gets the SHOWING value, 1; CuckooWornGiven later sets it back to 0.
        AdventureManager.Instance.SetVariable(30271, (int)WormNPC.WormState.SHOWING);

        Worm.OnCatchedByCuckoo();
    }

    public void OnWormGivenToChicks()
    {
        HideWormAtBeak();
        m_WormGivenSignal = true;
    }

    public void OnStrawberryToCuckoo(string stringParam, int intParam)
    {
        m_Strawberry = true;
        Parent.OnStrawberryGivenToCuckoo();
    }

    public bool HasStrawberry()
    {
        return m_Strawberry;
    }

    public void OnWormLeftForViolett()
    {
        // Giving the worm away uses up the strawberry, so the 501 case in Update needs a new one.
        m_Strawberry = false;

        Parent.OnCuckooTakesWormForViolett();

        StartCoroutine("CuckooWornGiven");

        // The Violett worm takes the beak worm's position, rotation and Idle phase, and Sample
        // applies that pose at once. This has to happen before the beak worm is hidden.
        WormAtViolett.SetActiveRecursively(true);
        WormAtViolett.transform.position = WormAtBeak.transform.position;
        WormAtViolett.transform.rotation = WormAtBeak.transform.rotation;

        WormAtViolettAnimation.Play("Idle");
        WormAtViolettAnimation["Idle"].normalizedTime = WormAtBeak.GetComponent<Animation>()["Idle"].normalizedTime;
        WormAtViolettAnimation.Sample();
        
        HideWormAtBeak();
        AdventureManager.Instance.SetVariable(1641, 1);
    }

    IEnumerator CuckooWornGiven()
    {
        yield return new WaitForSeconds(0.5f);
        AdventureManager.Instance.SetVariable(30271, 0);
    }

    public bool IsAtBranch()
    {
        return (m_State == CuckooState.AT_BRANCH);
    }

    public void OnLeaveBranch()
    {
        Worm.OnCuckooLeaveBranch();
    }

    private void OnBranchReached()
    {
        SetState(CuckooState.AT_BRANCH);
        // Every arrival draws a new period from 4 to 8 and restarts the timer.
        m_TimeForPecking.SetRandomPeriod(4f, 8f);
        m_TimeForPecking.Restart();
    }

    /// <summary>
    /// A 6.7 s sequence. At 0.2 s it stops the flight clip and parents the cuckoo to kladkaBone so
    /// the cuckoo moves with it. At 5.0 s it raises 30272. At 5.2 s it unparents, keeping the world
    /// position, calls OnFootbridgeRelease and sends the animator to 103. At 6.7 s it clears 30272
    /// and the guard.
    /// </summary>
    private IEnumerator CuckooAtBranch()
    {
        dziobanie = true;
        yield return new WaitForSeconds(0.2f);
        CuckooAnimation.StopAnimation();
        transform.parent = kladkaBone;
        Parent.OnFootbredgeStartRelease();
        yield return new WaitForSeconds(4.8f);
        AdventureManager.Instance.SetVariable(30272, 1);
        yield return new WaitForSeconds(0.2f);
        transform.parent = null;
        Parent.OnFootbridgeRelease();
        CuckooAnimator.ToState(103);
        yield return new WaitForSeconds(1.5f);
        AdventureManager.Instance.SetVariable(30272, 0);
        dziobanie = false;
    }
}
