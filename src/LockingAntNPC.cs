/*
 * One of the clock tree's three locking ants. Standing in a lock state it keeps its pass shut.
 * When the working ant starts turning it walks from LOCK to the pass, and when the working ant has
 * finished it walks back to LOCK. A cork that hits it annoys it until its Annoyed clip ends, and it
 * then goes back to the state it was in. Each state plays its clip, and a walk ends with its clip.
 * Every change is reported to the Scene, which saves the three ants in one variable;
 * OnEnterWithState restores a saved state without reporting it. WALK_TO_LOCK2, LOCK2 and LOCK3 are
 * only ever restored: they have no clip and nothing here enters them.
 */
using UnityEngine;

public class LockingAntNPC : AdventureNPC
{
	public ZegarScene Scene;

	private const string CLIP_LOCK = "Lock";
	private const string CLIP_ANNOYED = "Annoyed";
	private const string CLIP_WALK_TO_PASS = "WalkToPass";
	private const string CLIP_PASS = "Pass";
	private const string CLIP_WALK_TO_LOCK = "WalkToLock";

	private LockingAntState m_State = LockingAntState.LOCK;
	private LockingAntState m_PreviousState = LockingAntState.LOCK;

	public LockingAntState AntState
	{
		get { return m_State; }
	}

	/// <summary>
	/// The state before the last change; while annoyed, the state the ant goes back to.
	/// </summary>
	public LockingAntState PreviousAntState
	{
		get { return m_PreviousState; }
	}

	protected override void Awake()
	{
		base.Awake();

		BuildOnFinishedEvent(CLIP_WALK_TO_PASS, "OnWalkToPassFinished");
		BuildOnFinishedEvent(CLIP_WALK_TO_LOCK, "OnWalkToLockFinished");
		BuildOnFinishedEvent(CLIP_ANNOYED, "OnAnnoyedFinished");
	}

	private void BuildOnFinishedEvent(string clipName, string functionName)
	{
		AnimationClip clip = GetComponent<Animation>().GetClip(clipName);
		if (clip != null)
		{
			AnimationEvent evt = new AnimationEvent();
			evt.functionName = functionName;
			evt.time = clip.length;

			clip.wrapMode = WrapMode.ClampForever;
			clip.AddEvent(evt);
		}
	}

	/// <summary>
	/// An annoyed ant counts by the state it goes back to.
	/// </summary>
	public bool IsLockState()
	{
		LockingAntState state = (m_State == LockingAntState.ANNOYED) ? m_PreviousState : m_State;
		return state == LockingAntState.LOCK || state == LockingAntState.LOCK2 || state == LockingAntState.LOCK3;
	}

	public void OnEnterWithState(LockingAntState state)
	{
		m_State = state;
		m_PreviousState = state;
		PlayStateClip();
	}

	public void OnWorkingAntRotationStarted()
	{
		if (m_State == LockingAntState.LOCK)
		{
			ChangeState(LockingAntState.WALK_TO_PASS);
		}
	}

	public void OnWorkingAntRotationFinished()
	{
		if (m_State == LockingAntState.WALK_TO_PASS || m_State == LockingAntState.PASS)
		{
			ChangeState(LockingAntState.WALK_TO_LOCK);
		}
	}

	public void OnCorkCollision()
	{
		if (m_State != LockingAntState.ANNOYED)
		{
			ChangeState(LockingAntState.ANNOYED);
		}
	}

	void OnWalkToPassFinished()
	{
		if (m_State == LockingAntState.WALK_TO_PASS)
		{
			ChangeState(LockingAntState.PASS);
		}
	}

	void OnWalkToLockFinished()
	{
		if (m_State == LockingAntState.WALK_TO_LOCK)
		{
			ChangeState(LockingAntState.LOCK);
		}
	}

	void OnAnnoyedFinished()
	{
		if (m_State == LockingAntState.ANNOYED)
		{
			ChangeState(m_PreviousState);
		}
	}

	private void ChangeState(LockingAntState state)
	{
		m_PreviousState = m_State;
		m_State = state;
		PlayStateClip();
		Scene.OnLockingAntStateChanged();
	}

	private void PlayStateClip()
	{
		string clipName = null;
		switch (m_State)
		{
			case LockingAntState.LOCK:
				clipName = CLIP_LOCK;
				break;
			case LockingAntState.ANNOYED:
				clipName = CLIP_ANNOYED;
				break;
			case LockingAntState.WALK_TO_PASS:
				clipName = CLIP_WALK_TO_PASS;
				break;
			case LockingAntState.PASS:
				clipName = CLIP_PASS;
				break;
			case LockingAntState.WALK_TO_LOCK:
				clipName = CLIP_WALK_TO_LOCK;
				break;
		}

		Animation animation = GetComponent<Animation>();
		if (clipName != null && animation.GetClip(clipName) != null)
		{
			animation.Rewind();
			animation.Play(clipName);
		}
	}
}
