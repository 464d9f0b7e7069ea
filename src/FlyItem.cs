/*
 * One fly in the telekinesis minigame. Arrive hides every hint and plays the arrival clip. From
 * then on, FlyPositionAnimations reports the end of each loop clip here, and this either plays a
 * requested fly-away or asks for another random loop. When telekinesed, the fly is disabled and
 * its animations stop, and Update carries the PositionAnimations object down a wobbling path to
 * fallingEndPos. At the end of the fall, a cutscene chosen by Index plays, hints return, and the
 * scene is told once all flies are down. StartFallingToZabon runs a separate wobbling flight of
 * the FlyForZabon object between two transforms.
 */
using System;
using UnityEngine;

public class FlyItem : AdventureItem
{
	public FlyPositionAnimations PositionAnimations;

	public FlyPositionAnimations Level2Animations;

	private bool m_bFlyAway;

	private bool m_bTelekinesed;

	public GameObject FlyForZabon;

	public WyspaScene Scene;

	private bool fallingDown;

	private bool fallingToZabon;

	private float fallingTime;

	private float fallingProgress;

	private float fallingSpeed;

	private Vector3 fallingStartPos;

	public Transform fallingEndPos;

	public Transform fallingToZabonStartPos;

	public Transform fallingToZabonEndPos;

	/// <summary>
	/// Index 0, 1 or 2 selects the cutscene and the fall speeds below; the default is -1.
	/// </summary>
	private int index = -1;

	public int Index
	{
		get
		{
			return this.index;
		}
		set
		{
			this.index = value;
		}
	}

	public void Arrive()
	{
		this.allowGamePadHint = false;
		this.allowHelpHint = false;
		this.allowInputHint = false;
		this.allowUseHint = false;
		this.PositionAnimations.PlayArriveClip();
	}

	public void FlyAway()
	{
		// Only sets a request flag; the fly-away clip starts when the current loop clip finishes.
		this.m_bFlyAway = true;
	}

	public void OnArriveClipFinished()
	{
	}

	public void OnFlyAwayClipStarted()
	{
	}

	public void OnLoop1ClipFinished()
	{
		// The loop index just finished is passed on so the next random loop is not the same clip.
		if (this.m_bFlyAway)
		{
			this.m_bFlyAway = false;
			this.PositionAnimations.PlayFlyAwayClip();
		}
		else
		{
			this.PositionAnimations.PlayRandomLoopClip(0);
		}
	}

	public void OnLoop2ClipFinished()
	{
		if (this.m_bFlyAway)
		{
			this.m_bFlyAway = false;
			this.PositionAnimations.PlayFlyAwayClip();
		}
		else
		{
			this.PositionAnimations.PlayRandomLoopClip(1);
		}
	}

	public void OnLoop3ClipFinished()
	{
		if (this.m_bFlyAway)
		{
			this.m_bFlyAway = false;
			this.PositionAnimations.PlayFlyAwayClip();
		}
		else
		{
			this.PositionAnimations.PlayRandomLoopClip(2);
		}
	}

	public void OnLoop4ClipFinished()
	{
		if (this.m_bFlyAway)
		{
			this.m_bFlyAway = false;
			this.PositionAnimations.PlayFlyAwayClip();
		}
		else
		{
			this.PositionAnimations.PlayRandomLoopClip(3);
		}
	}

	public void OnFallingClipFinished()
	{
	}

	public bool Telekinesed
	{
		get
		{
			return this.m_bTelekinesed;
		}
		set
		{
			this.m_bTelekinesed = value;
		}
	}

	public void OnFlyTelekinesed(string stringParam, int intParam)
	{
		this.m_bTelekinesed = true;
		// The fly is disabled before falling so it cannot be clicked again.
		base.SetObjectEnabled(false);
		this.PositionAnimations.StopAnimation();
		this.Level2Animations.StopAnimation();
		this.StartFallingDown();
		this.Scene.OnFlyTelekinesed(this.Index);
	}

	private void StartFallingDown()
	{
		this.fallingStartPos = this.PositionAnimations.gameObject.transform.position;
		// Pulls the start point 0.2 back along z.
		this.fallingStartPos.z = this.fallingStartPos.z - 0.2f;
		this.fallingTime = 0f;
		this.fallingProgress = 1f;
		// Progress runs from 1 to 0 at 0.6 per second, so the fall lasts about 1.67 s.
		this.fallingSpeed = 0.6f;
		Quaternion localRotation = this.fallingEndPos.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.Set(this.fallingEndPos.transform.localRotation.eulerAngles.x + 180f, this.fallingEndPos.transform.localRotation.eulerAngles.y, this.fallingEndPos.transform.localRotation.eulerAngles.z);
		this.fallingDown = true;
	}

	public void StartFallingToZabon()
	{
		this.fallingTime = 0f;
		this.fallingProgress = 1f;
		// Durations are about 1.25 s by default, 1.54 s for Index 1 and 1.05 s for Index 2.
		this.fallingSpeed = 0.8f;
		if (this.Index == 1)
		{
			this.fallingSpeed = 0.65f;
		}
		else if (this.Index == 2)
		{
			this.fallingSpeed = 0.95f;
		}
		this.fallingToZabon = true;
		this.OnFallingToZabonStarted();
	}

	public override void Update()
	{
		base.Update();
		if (this.fallingDown)
		{
			// Both fall paths share fallingTime, fallingProgress and fallingSpeed.
			this.fallingTime += Time.deltaTime;
			this.fallingProgress -= this.fallingSpeed * Time.deltaTime;
			// Progress is clamped at 0, so the last frame lands exactly on fallingEndPos, where
			// the wobble terms are also 0.
			if (this.fallingProgress <= 0f)
			{
				this.fallingProgress = 0f;
				this.fallingDown = false;
			}
			float num = 0.3f * this.fallingProgress;
			float num2 = 0.05f * this.fallingProgress;
			// The wobble shrinks with progress. Example: at progress 0.5 and time 0.5 s, the x
			// offset is 0.3*0.5*sin(1.5), about 0.15.
			float d = num * Mathf.Sin(this.fallingTime * 3f);
			float d2 = num2 * Mathf.Cos(this.fallingTime * 3f);
			// Progress 1 gives the start point and 0 gives the end point, so the fly moves from
			// start to end.
			Vector3 position = Vector3.Lerp(this.fallingEndPos.transform.position, this.fallingStartPos, this.fallingProgress);
			position.x += d;
			position.z += d2;
			this.PositionAnimations.gameObject.transform.position = position;
			// The finish step runs after the final position is set.
			if (!this.fallingDown)
			{
				this.OnFallingDownFinished();
			}
		}
		if (this.fallingToZabon)
		{
			this.fallingTime += Time.deltaTime;
			this.fallingProgress -= this.fallingSpeed * Time.deltaTime;
			if (this.fallingProgress <= 0f)
			{
				this.fallingProgress = 0f;
				this.fallingToZabon = false;
			}
			// The vertical wobble amplitude depends on Index: 0.5 by default, 0.3 for Index 1, 0.7
			// for Index 2.
			float num3 = 0.5f;
			if (this.Index == 1)
			{
				num3 = 0.3f;
			}
			else if (this.Index == 2)
			{
				num3 = 0.7f;
			}
			float num4 = num3 * this.fallingProgress;
			float num5 = 0.05f * this.fallingProgress;
			float d3 = num4 * Mathf.Sin(this.fallingTime * 3f);
			float d4 = num5 * Mathf.Cos(this.fallingTime * 3f);
			Vector3 position = Vector3.Lerp(this.fallingToZabonEndPos.position, this.fallingToZabonStartPos.position, this.fallingProgress);
			position.y += d3;
			position.z += d4;
			this.FlyForZabon.gameObject.transform.position = position;
			if (!this.fallingToZabon)
			{
				this.OnFallingToZabonFinished();
			}
		}
	}

	private void OnFallingToZabonFinished()
	{
		this.FlyForZabon.SetActive(false);
	}

	private void OnFallingToZabonStarted()
	{
		this.FlyForZabon.SetActive(true);
	}

	private void OnFallingDownFinished()
	{
		// Indexes other than 0 to 2 play no cutscene but still get their hints back and the
		// all-flies check.
		if (this.Index == 0)
		{
			CutsceneManager.Instance.PlayCutscene(50);
		}
		else if (this.Index == 1)
		{
			CutsceneManager.Instance.PlayCutscene(55);
		}
		else if (this.Index == 2)
		{
			CutsceneManager.Instance.PlayCutscene(57);
		}
		this.allowGamePadHint = true;
		this.allowHelpHint = true;
		this.allowInputHint = true;
		this.allowUseHint = true;
		if (this.Scene.AreAllFliesTelekinesed())
		{
			this.Scene.OnTelekinesisGameFinished();
		}
	}

	/// <summary>
	/// Places the fly straight at fallingEndPos with no fall and re-enables it, then runs the same
	/// finish step, so the cutscene and the all-flies check still happen.
	/// </summary>
	public void ToPushed()
	{
		this.PositionAnimations.StopAnimation();
		this.Level2Animations.StopAnimation();
		this.PositionAnimations.gameObject.transform.position = this.fallingEndPos.transform.position;
		Quaternion localRotation = this.fallingEndPos.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.Set(this.fallingEndPos.transform.localRotation.eulerAngles.x + 180f, this.fallingEndPos.transform.localRotation.eulerAngles.y, this.fallingEndPos.transform.localRotation.eulerAngles.z);
		base.SetObjectEnabled(true);
		this.OnFallingDownFinished();
	}
}
