/*
 * Runs the worm's pop-up cycle in holes chosen by ZegarScene. A timer calls OnShowTick, which
 * places the worm at a hole and plays Show. End-of-clip events added in BuildEvents then chain
 * Show into three Idle plays and then Hide; after Hide the worm is made invisible and the next
 * appearance is scheduled. No appearances happen while the cuckoo is on the branch. A catch
 * attempt or the worm's hole being locked jumps straight to Hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WormNPC : AdventureNPC
{
    public enum WormState
    {
        SHOWED_AND_IDLE = 0,
        SHOWING = 1,
        HIDING = 2,
        HIDDEN = 3,
    }

    public ZegarScene Scene;

    public CuckooNPC Cuckoo;

    private const string CLIP_SHOW = "Show";
    private const string CLIP_IDLE = "Idle";
    private const string CLIP_HIDE = "Hide";

    /// <summary>
    /// Idle plays this many times in all: after each run the counter becomes 1, then 2, and at 3
    /// Hide starts.
    /// </summary>
    private const int CLIP_IDLE_LOOP_TIMES = 3;
    private int m_iClipIdleLoopCounter = 0;

    public GameObject Worm;

    public GameObject[] Holes;
    /// <summary>
    /// Index of the current or most recent hole. It falls back to 3 when no hole is unlocked, and 3
    /// is the only index that can be pecked.
    /// </summary>
    private int m_iCurrentHole = 0;

    private WormState m_WormState = WormState.HIDDEN;

    /// <summary>
    /// OnEnter replaces both: the original speed is read from the Hide state, and the fast speed is
    /// 1.3 times that, so 1 gives 1.3.
    /// </summary>
    private float m_fOriginalHideSpeed = 1F;
    private float m_fSpeedUpHideSpeed = 2F;

    private SimpleTimer m_WormTimer = new SimpleTimer();

    public void BuildEvents()
    {
        Animation animation = GetComponent<Animation>();

        AnimationClip clip = animation.GetClip(CLIP_SHOW);

        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "OnShowClipFinished";
        evt.time = clip.length;

        // ClampForever keeps each clip on its last frame until the finished event starts the next
        // clip.
        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);

        animation = GetComponent<Animation>();

        clip = animation.GetClip(CLIP_IDLE);

        evt = new AnimationEvent();
        evt.functionName = "OnIdleClipFinished";
        evt.time = clip.length;

        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);

        animation = GetComponent<Animation>();

        clip = animation.GetClip(CLIP_HIDE);

        evt = new AnimationEvent();
        evt.functionName = "OnHideClipFinished";
        evt.time = clip.length;

        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);
    }

    protected override void Awake()
    {
        base.Awake();

        BuildEvents();

        GenerateNextShowTick();
    }

    public override void Update()
    {
        base.Update();

        if (m_WormTimer.Tick())
        {
            // The timer turns itself off. If the cuckoo is on the branch the tick is dropped, and
            // only OnCuckooLeaveBranch or OnCatchedByCuckoo schedules another.
            m_WormTimer.Enabled = false;

            if (!Cuckoo.IsAtBranch())
            {
                OnShowTick();
            }
        }
    }

    private void PlayShowClip()
    {
        // The hole is published counting from 1, so 0, which is written when hiding ends, means no
        // hole.
        AdventureManager.Instance.SetVariable("RobakDziura", m_iCurrentHole + 1);

        SetState(WormState.SHOWING);

        AdventureNPC npc = GetComponent<AdventureNPC>();
        npc.SetVisible(true, true);

        Animation animation = GetComponent<Animation>();
        animation.Rewind();
        animation.Play(CLIP_SHOW);
    }

    private void PlayIdleClip()
    {
        SetState(WormState.SHOWED_AND_IDLE);

        Animation animation = GetComponent<Animation>();
        animation.Rewind();
        animation.Play(CLIP_IDLE);
    }

    private void PlayHideClip()
    {
        SetState(WormState.HIDING);

        Animation animation = GetComponent<Animation>();
        animation.Rewind();
        animation[CLIP_HIDE].speed = m_fOriginalHideSpeed;
        animation.Play(CLIP_HIDE);
    }

    private void PlayHideClipSpeedUp(float time)
    {
        SetState(WormState.HIDING);

        Animation animation = GetComponent<Animation>();
        // Poses the worm at that time on Hide, then plays Hide at the faster speed.
        animation.GetClip(CLIP_HIDE).SampleAnimation(gameObject, time);
        animation[CLIP_HIDE].speed = m_fSpeedUpHideSpeed;
        animation.Play(CLIP_HIDE);
    }

    public void OnShowClipFinished()
    {
        m_iClipIdleLoopCounter = 0;

        PlayIdleClip();
    }

    public void OnIdleClipFinished()
    {
        m_iClipIdleLoopCounter++;

        if (m_iClipIdleLoopCounter < CLIP_IDLE_LOOP_TIMES)
        {
            PlayIdleClip();
        }
        else
        {
            m_iClipIdleLoopCounter = 0;

            PlayHideClip();
        }
    }

    void OnHideClipFinished()
    {
        SetState(WormState.HIDDEN);

        AdventureManager.Instance.SetVariable("RobakDziura", 0);

        AdventureNPC npc = GetComponent<AdventureNPC>();
        npc.SetVisible(false, true);

        GenerateNextShowTick();
    }

    public void OnAllHolesLocked()
    {
        GenerateNextShowTick(true, 10.5f);
    }

    void GenerateNextShowTick(bool force = false, float minTime = 3f)
    {
        // The delay falls between minTime+1 and minTime+2.5: the default 3 gives 4 to 5.5 s, and
        // the 10.5 from OnAllHolesLocked gives 11.5 to 13 s. Without force, nothing is scheduled
        // while the cuckoo is on the branch.
        if (!Cuckoo.IsAtBranch() || force)
        {
            m_WormTimer.SetPeriod(UnityEngine.Random.Range(minTime + 1f, minTime + 2.5f));
            m_WormTimer.Enabled = true;
        }
    }

    void OnShowTick()
    {
        m_iCurrentHole = Scene.GetRandomUnlockedHole();

        // -1 means no hole is unlocked, so hole 3 is used. If the left cone has not been released,
        // the cone clip plays instead and the worm is shown only when OnLeftConePushed is called.
        if (m_iCurrentHole == -1)
        {
            m_iCurrentHole = 3;

            if (!Scene.IsLeftConeReleased())
            {
                Scene.PlayLeftConeReleaseClip();
            }
            else
            {
                PlaceAndShowWorm();
            }
        }
        else
        {
            SetPositionAtHole(m_iCurrentHole);
            PlayShowClip();
        }
    }

    void PlaceAndShowWorm()
    {
        SetPositionAtHole(m_iCurrentHole);
        PlayShowClip();
    }

    public void OnLeftConePushed()
    {
        PlaceAndShowWorm();
    }

    private void SetPositionAtHole(int iHoleIndex)
    {
        Worm.transform.localPosition = Holes[iHoleIndex].transform.localPosition;
    }

    public void OnLockHoleForWormShowing(int which)
    {
        // Only the hole in use counts: the pending show is cancelled and the worm hides at normal
        // speed.
        if (m_iCurrentHole == which)
        {
            m_WormTimer.Enabled = false;
            PlayHideClip();
        }
    }

    private void SetState(WormState state)
    {
        m_WormState = state;
    }

    public bool IsPossibleToPeck()
    {
        // True only for hole 3, from the start of Show to the end of Hide.
        bool result = (m_iCurrentHole == 3);
        result &= (m_WormState == WormState.SHOWING || m_WormState == WormState.SHOWED_AND_IDLE || m_WormState == WormState.HIDING);
        return result;
    }

    public void OnTryToCatch(string stringParam, int intParam)
    {
        float time = 0F;
        bool needRewind = false;

        Animation animation = GetComponent<Animation>();

        // During Idle the time stays 0. During Show, Show's time is reused on Hide, and during
        // Hide its time is kept. If no clip is playing, nothing happens.
        if (animation.IsPlaying(CLIP_IDLE))
        {
            needRewind = true;
        }
        else
        {
            if (animation.IsPlaying(CLIP_SHOW))
            {
                time = animation[CLIP_SHOW].time;

                needRewind = true;
            }
            else
            {
                if (animation.IsPlaying(CLIP_HIDE))
                {
                    time = animation[CLIP_HIDE].time;

                    needRewind = true;
                }
            }
        }

        if (needRewind)
        {
            PlayHideClipSpeedUp(time);
        }
    }

    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
    }

    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
    }

    public override int OnEnter(bool play)
    {
        int result = base.OnEnter(play);

        Animation animation = GetComponent<Animation>();

        m_fOriginalHideSpeed = animation[CLIP_HIDE].speed;
        m_fSpeedUpHideSpeed = m_fOriginalHideSpeed * 1.3F;

        AdventureNPC npc = GetComponent<AdventureNPC>();
        npc.SetVisible(false, true);

        return result;
    }

    public void OnCuckooLeaveBranch()
    {
        GenerateNextShowTick();
    }

    public void OnCatchedByCuckoo()
    {
        GenerateNextShowTick(true);
    }
}
