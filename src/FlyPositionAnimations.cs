/*
 * Animation handler on the fly's moving object. It registers finish events for the arrival clip,
 * the four looping Pozycja clips and the three falling clips, and forwards them to the owning
 * FlyItem. It picks random loop clips that avoid repeating the last one. When hasFlyAnimations is
 * set, it re-randomizes the loop clips' playback speed on every physics step.
 */
using UnityEngine;

public class FlyPositionAnimations : AnimationHandler
{
	public FlyItem Fly;

	private const string CLIP_WLATUJE = "Wlatuje";

	private const string CLIP_WYLATUJE = "Wylatuje";

	private const string CLIP_POZYCJA_1 = "Pozycja 1";

	private const string CLIP_POZYCJA_2 = "Pozycja 2";

	private const string CLIP_POZYCJA_3 = "Pozycja 3";

	private const string CLIP_POZYCJA_4 = "Pozycja 4";

	public bool hasFlyAnimations;

	/// <summary>
	/// Shared by all instances; it goes up once per Awake.
	/// </summary>
	private static int FliesCounter = 0;

	private string[] FallingsClipNames = new string[]
	{
		"Spada 1",
		"Spada 2",
		"Spada 3"
	};

	private AnimationState[] flyStates;

	public override void Awake()
	{
		base.Awake();
		FlyPositionAnimations.FliesCounter++;
		base.BuildOnFinishedEvent("Wlatuje", "OnArriveClipFinished", 1f);
		base.BuildOnFinishedEvent("Pozycja 1", "OnLoop1ClipFinished", 1f);
		base.BuildOnFinishedEvent("Pozycja 2", "OnLoop2ClipFinished", 1f);
		base.BuildOnFinishedEvent("Pozycja 3", "OnLoop3ClipFinished", 1f);
		base.BuildOnFinishedEvent("Pozycja 4", "OnLoop4ClipFinished", 1f);
		for (int i = 0; i < this.FallingsClipNames.Length; i++)
		{
			base.BuildOnFinishedEvent(this.FallingsClipNames[i], "OnFallingFinished", 1f);
		}
		if (this.hasFlyAnimations)
		{
			// flyStates exists only when hasFlyAnimations was true at Awake, and FixedUpdate
			// checks that flag first.
			this.flyStates = new AnimationState[4];
			this.flyStates[0] = base.GetComponent<Animation>()["Pozycja 1"];
			this.flyStates[1] = base.GetComponent<Animation>()["Pozycja 2"];
			this.flyStates[2] = base.GetComponent<Animation>()["Pozycja 3"];
			this.flyStates[3] = base.GetComponent<Animation>()["Pozycja 4"];
		}
	}

	public void PlayLoop1Clip()
	{
		base.PlayClip("Pozycja 1");
	}

	public void PlayLoop2Clip()
	{
		base.PlayClip("Pozycja 2");
	}

	public void PlayLoop3Clip()
	{
		base.PlayClip("Pozycja 3");
	}

	public void PlayLoop4Clip()
	{
		base.PlayClip("Pozycja 4");
	}

	public void PlayFlyAwayClip()
	{
		this.Fly.OnFlyAwayClipStarted();
		base.PlayClip("Wylatuje");
	}

	public void PlayArriveClip()
	{
		base.PlayClip("Wlatuje");
	}

	public void OnLoop1ClipFinished()
	{
		this.Fly.OnLoop1ClipFinished();
	}

	public void OnLoop2ClipFinished()
	{
		this.Fly.OnLoop2ClipFinished();
	}

	public void OnLoop3ClipFinished()
	{
		this.Fly.OnLoop3ClipFinished();
	}

	public void OnLoop4ClipFinished()
	{
		this.Fly.OnLoop4ClipFinished();
	}

	public void PlayRandomLoopClip(int prevIndex = -1)
	{
		int clipIndex = 0;
		// Range(0, 4) with int arguments gives 0 to 3. A roll equal to prevIndex moves on to the
		// next clip, wrapping 3 to 0. Example: with prevIndex 1, rolls of 1 and 2 both give clip
		// 2, so it comes up half the time and clip 1 never does.
		clipIndex = UnityEngine.Random.Range(0, 4);
		if (prevIndex != -1 && clipIndex == prevIndex)
		{
			clipIndex++;
			if (clipIndex > 3)
			{
				clipIndex = 0;
			}
		}
		switch (clipIndex)
		{
		case 0:
			this.PlayLoop1Clip();
			return;
		case 1:
			this.PlayLoop2Clip();
			return;
		case 2:
			this.PlayLoop3Clip();
			return;
		case 3:
			this.PlayLoop4Clip();
			return;
		default:
			return;
		}
	}

	public void OnArriveClipFinished()
	{
		this.Fly.OnArriveClipFinished();
		// The first loop after arriving has no previous clip, so all four are equally likely.
		this.PlayRandomLoopClip(-1);
	}

	public void OnFlyAwayClipFinished()
	{
	}

	public void PlayFallingClip(int whichVariant)
	{
		// whichVariant must be 0, 1 or 2 to index the three falling clips.
		string text = this.FallingsClipNames[whichVariant];
		base.PlayClip(text);
	}

	public void OnFallingFinished()
	{
		this.Fly.OnFallingClipFinished();
	}

	private void FixedUpdate()
	{
		if (!this.hasFlyAnimations)
		{
			return;
		}
		// While any clip is playing, each of the four loop states gets a new speed between 0.9 and
		// 1.3 every physics step, which makes the flight jitter.
		if (base.GetComponent<Animation>().isPlaying)
		{
			for (int i = 0; i < this.flyStates.Length; i++)
			{
				this.flyStates[i].speed = UnityEngine.Random.Range(0.9f, 1.3f);
			}
		}
	}
}
