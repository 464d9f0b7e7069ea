/*
 * Plays the cuckoo's flight clips between the clock, the branch, the nest, the footbridge and
 * Violett. Init adds an event at the end of each clip whose handler tells the CuckooNPC where the
 * cuckoo has arrived; call it once per entry, because each call appends another event. A clip
 * missing from the Animation is skipped.
 */
using UnityEngine;

public class CuckooAnimation : AnimationHandler
{
	private const string CLIP_CLOCK_TO_BRANCH = "ClockToBranch";
	private const string CLIP_BRANCH_TO_NEST = "BranchToNest";
	private const string CLIP_NEST_TO_BRANCH = "NestToBranch";
	private const string CLIP_BRANCH_TO_FOOTBRIDGE = "BranchToFootbridge";
	private const string CLIP_FOOTBRIDGE_TO_BRANCH = "FootbridgeToBranch";
	private const string CLIP_NEST_TO_FOOTBRIDGE = "NestToFootbridge";
	private const string CLIP_BRANCH_TO_VIOLETT = "BranchToViolett";
	private const string CLIP_VIOLETT_TO_BRANCH = "ViolettToBranch";

	private CuckooNPC m_Cuckoo;

	public void Init(CuckooNPC cuckoo)
	{
		m_Cuckoo = cuckoo;

		BuildOnFinishedEvent(CLIP_CLOCK_TO_BRANCH, "OnClockToBranchFinished");
		BuildOnFinishedEvent(CLIP_BRANCH_TO_NEST, "OnBranchToNestFinished");
		BuildOnFinishedEvent(CLIP_NEST_TO_BRANCH, "OnNestToBranchFinished");
		BuildOnFinishedEvent(CLIP_BRANCH_TO_FOOTBRIDGE, "OnBranchToFootbridgeFinished");
		BuildOnFinishedEvent(CLIP_FOOTBRIDGE_TO_BRANCH, "OnFootbridgeToBranchFinished");
		BuildOnFinishedEvent(CLIP_NEST_TO_FOOTBRIDGE, "OnNestToFootbridgeFinished");
		BuildOnFinishedEvent(CLIP_BRANCH_TO_VIOLETT, "OnBranchToViolettFinished");
		BuildOnFinishedEvent(CLIP_VIOLETT_TO_BRANCH, "OnViolettToBranchFinished");
	}

	public void PlayFromClockToBranchClip()
	{
		PlayClip(CLIP_CLOCK_TO_BRANCH);
	}

	public void PlayFromBranchToNestClip()
	{
		PlayClip(CLIP_BRANCH_TO_NEST);
	}

	public void PlayFromNestToBranchClip()
	{
		PlayClip(CLIP_NEST_TO_BRANCH);
	}

	public void PlayFromBranchToFootbridgeClip()
	{
		PlayClip(CLIP_BRANCH_TO_FOOTBRIDGE);
	}

	public void PlayFromFootbridgeToBranchClip()
	{
		PlayClip(CLIP_FOOTBRIDGE_TO_BRANCH);
	}

	public void PlayFromNestToFootbridgeClip()
	{
		PlayClip(CLIP_NEST_TO_FOOTBRIDGE);
	}

	public void PlayFromBranchToViolettClip()
	{
		PlayClip(CLIP_BRANCH_TO_VIOLETT);
	}

	public void PlayFromViolettToBranchClip()
	{
		PlayClip(CLIP_VIOLETT_TO_BRANCH);
	}

	void OnClockToBranchFinished()
	{
		m_Cuckoo.OnBranchFromClockReached();
	}

	void OnBranchToNestFinished()
	{
		m_Cuckoo.OnNestFromBranchReached();
	}

	void OnNestToBranchFinished()
	{
		m_Cuckoo.OnBranchFromNestReached();
	}

	void OnBranchToFootbridgeFinished()
	{
		m_Cuckoo.OnFootbridgeFromBranchReached();
	}

	void OnFootbridgeToBranchFinished()
	{
		m_Cuckoo.OnBranchFromFootbridgeReached();
	}

	void OnNestToFootbridgeFinished()
	{
		m_Cuckoo.OnFootbridgeFromNestReached();
	}

	void OnBranchToViolettFinished()
	{
		m_Cuckoo.OnViolettFromBranchReached();
	}

	void OnViolettToBranchFinished()
	{
		m_Cuckoo.OnBranchFromViolettReached();
	}
}
