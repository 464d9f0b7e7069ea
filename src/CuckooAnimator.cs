/*
 * Drives the cuckoo's Animator through its CustomAnimation integer and follows where the bird is.
 * ToState asks for a state: 1 leaves the clock for the branch, 101 flies from the branch to the
 * footbridge, 103 back from the footbridge, 201 pecks on the branch, 301 flies from the nest to
 * the branch, 401 from the nest to the footbridge, and 501 takes the worm to Violett. When a
 * flight starts, the Animator's event OnTransitionBegin names it (the state that asked for it, or
 * 202 for branch to nest and 502 for Violett back to the branch); the cuckoo then flies, leaves
 * the branch if it sat there, and its flight clip plays. On arrival the request goes back to 0 and
 * the cuckoo records where it is: the branch itself, or the nest, the footbridge or Violett here.
 */
using UnityEngine;

public class CuckooAnimator : MonoBehaviour
{
	private CuckooNPC m_Cuckoo;
	private Animator m_Animator;

	/// <summary>
	/// The state last asked for or last begun; 0 once the cuckoo has landed.
	/// </summary>
	private int m_State = 0;

	public void Init(CuckooNPC cuckoo)
	{
		m_Cuckoo = cuckoo;
		m_Animator = GetComponent<Animator>();
		m_State = 0;
	}

	public void ToState(int state)
	{
		m_State = state;
		m_Animator.SetInteger("CustomAnimation", state);
	}

	public AnimatorState GetState()
	{
		if (m_State == 201)
		{
			return AnimatorState.PECKING_AT_BRANCH;
		}
		return AnimatorState.OTHER;
	}

	public void OnTransitionBegin(int transition)
	{
		m_State = transition;

		// The flying state is set first, so the worm, told that the branch is free, can plan its
		// next show.
		bool fromBranch = m_Cuckoo.IsAtBranch();
		m_Cuckoo.SetState(CuckooState.FLIES);
		if (fromBranch)
		{
			m_Cuckoo.OnLeaveBranch();
		}

		switch (transition)
		{
			case 1:
				m_Cuckoo.PlayFromClockToBranchClip();
				break;
			case 101:
				m_Cuckoo.PlayFromBranchToFootbridgeClip();
				break;
			case 103:
				m_Cuckoo.PlayFromFootbridgeToBranchClip();
				break;
			case 202:
				m_Cuckoo.PlayFromBranchToNestClip();
				break;
			case 301:
				m_Cuckoo.PlayFromNestToBranchClip();
				break;
			case 401:
				m_Cuckoo.PlayFromNestToFootbridgeClip();
				break;
			case 501:
				m_Cuckoo.PlayFromBranchToViolettClip();
				break;
			case 502:
				m_Cuckoo.PlayFromViolettToBranchClip();
				break;
		}
	}

	private void Land()
	{
		ToState(0);
	}

	public void OnBranchFromClockReached()
	{
		Land();
	}

	public void OnBranchFromNestReached()
	{
		Land();
	}

	public void OnNestFromBranchReached()
	{
		Land();
		m_Cuckoo.SetState(CuckooState.AT_NEST);
	}

	public void OnBranchFromFootbridgeReached()
	{
		Land();
	}

	public void OnFootbridgeFromBranchReached()
	{
		Land();
		m_Cuckoo.SetState(CuckooState.AT_FOOTBRIDGE);
	}

	public void OnNestFromFootbridgeReached()
	{
		Land();
		m_Cuckoo.SetState(CuckooState.AT_NEST);
	}

	public void OnFootbridgeFromNestReached()
	{
		Land();
		m_Cuckoo.SetState(CuckooState.AT_FOOTBRIDGE);
	}

	public void OnBranchFromViolettReached()
	{
		Land();
	}

	public void OnViolettFromBranchReached()
	{
		Land();
		m_Cuckoo.SetState(CuckooState.AT_VIOLETT);
	}
}
