/*
 * Drives the lift the heroine rides, scaling her between 1.9125 at the top and 0.85 at the bottom.
 * Its state changes come from ElevatorAnimations, which reports the start and end of the
 * Winda_w_gore and Winda_w_dol clips. While a clip plays, each object update scales the attached
 * heroine by the clip's progress and tilts her ground normal between upNormal and downNormal. It
 * also keeps her pinned to ViolettSocket. OnBeforeEnter poses the animation to match the stored
 * state.
 */
using System;
using UnityEngine;

public class Elevator : AttachedToObject
{
	public const float _SMALLBOAT_SCALE = 0.85f;

	/// <summary>
	/// This equals 2.25 times _SMALLBOAT_SCALE.
	/// </summary>
	public const float _UP_SCALE = 1.9125f;

	public ElevatorState state;

	public SmallboatJumpBridge JumpBridge;

	public Animation Anim;

	/// <summary>
	/// upScale, downScale, upNormal and downNormal are filled by CalcZoomAndScaleForUpAndDown;
	/// AttachViolett calls it while the lift is Up or Down.
	/// </summary>
	private float upScale;

	private float downScale;

	private Vector3 upNormal;

	private Vector3 downNormal;

	public Vector3 upPosition;

	public Vector3 downPosition = new Vector3(141.9f, 2.3f, 202.1f);

	private float currentTime;

	private float durationTime;

	public override void Awake()
	{
		this.Type = AttachedToType.Elevator;
		base.Awake();
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		this.state = (ElevatorState)reader.ReadInt32();
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
		writer.Write((int)this.state);
	}

	public void OnBeforeEnter()
	{
		if (this.state == ElevatorState.Down)
		{
			// With normalizedTime set to 1, Sample jumps to the clip's final pose without playing
			// it, so a lift at rest appears at its end position.
			this.Anim["Winda_w_dol"].normalizedTime = 1f;
			this.Anim.Sample();
		}
		else if (this.state == ElevatorState.Up)
		{
			this.Anim["Winda_w_gore"].normalizedTime = 1f;
			this.Anim.Sample();
		}
		else if (this.state == ElevatorState.GoingDown)
		{
			// A lift saved while moving replays its clip, whose start and finish events then
			// update the state again.
			this.Anim.Play("Winda_w_dol");
		}
		else if (this.state == ElevatorState.GoingUp)
		{
			this.Anim.Play("Winda_w_gore");
		}
	}

	public Vector3 GetDownNormal()
	{
		return this.downNormal;
	}

	public override void AttachViolett(AdventureNPC viol)
	{
		base.AttachViolett(viol);
		// The duration is taken from the clip the next move will use, before any scaling is
		// needed.
		this.CalcTimes();
		if (this.state == ElevatorState.Up || this.state == ElevatorState.Down)
		{
			this.CalcZoomAndScaleForUpAndDown(false);
		}
	}

	public override void OnObjectUpdateEvent()
	{
		base.OnObjectUpdateEvent();
		// Clears the custom animation id once the animator is heading into a state tagged idle.
		if (base.animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
		{
			base.animator.SetInteger(this.customAnimationId, 0);
		}
		if (!this.updateEnabled)
		{
			return;
		}
		if (this.state == ElevatorState.GoingDown || this.state == ElevatorState.GoingUp)
		{
			this.currentTime += Time.deltaTime;
			if (this.currentTime > this.durationTime)
			{
				this.currentTime = this.durationTime;
			}
			float progress = Mathf.InverseLerp(0f, this.durationTime, this.currentTime);
			string name = "Winda_w_dol";
			if (this.state == ElevatorState.GoingUp)
			{
				name = "Winda_w_gore";
			}
			// Progress is the clip's own playback time over its length. Example: with a 4 s clip
			// at 1 s going down, progress is 0.25 and the scale is Lerp(1.9125, 0.85, 0.25) =
			// 1.646875.
			progress = this.Anim[name].time / this.Anim[name].length;
			if (this.state == ElevatorState.GoingDown)
			{
				float violettScale = Mathf.Lerp(this.upScale, this.downScale, progress);
				// The transform scale and the Violett.Scale value are set together so they stay
				// equal.
				base.ViolettController.transform.localScale = new Vector3(violettScale, violettScale, violettScale);
				this.Violett.Scale = violettScale;
				// Re-pinning to the socket each update keeps the heroine riding the moving
				// platform.
				base.ViolettController.transform.position = this.ViolettSocket.position;
				base.ViolettController.OverrideNormal(Vector3.Lerp(this.upNormal, this.downNormal, progress));
			}
			else if (this.state == ElevatorState.GoingUp)
			{
				// upScale is forced to the top value before going up, so the scale ends at 1.9125.
				this.upScale = 1.9125f;
				float violettScale = Mathf.Lerp(this.downScale, this.upScale, progress);
				base.ViolettController.transform.localScale = new Vector3(violettScale, violettScale, violettScale);
				this.Violett.Scale = violettScale;
				base.ViolettController.transform.position = this.ViolettSocket.position;
				base.ViolettController.OverrideNormal(Vector3.Lerp(this.downNormal, this.upNormal, progress));
			}
		}
		else if (this.state == ElevatorState.Down)
		{
			// At rest the normal is held fixed at the end value of the last move.
			base.ViolettController.OverrideNormal(this.downNormal);
		}
		else if (this.state == ElevatorState.Up)
		{
			base.ViolettController.OverrideNormal(this.upNormal);
		}
	}

	private void CalcTimes()
	{
		this.currentTime = 0f;
		// Up and GoingDown both lead to a downward move, so the duration comes from the down clip;
		// Down and GoingUp use the up clip.
		if (this.state == ElevatorState.Up || this.state == ElevatorState.GoingDown)
		{
			this.durationTime = this.Anim["Winda_w_dol"].clip.length;
		}
		else if (this.state == ElevatorState.Down || this.state == ElevatorState.GoingUp)
		{
			this.durationTime = this.Anim["Winda_w_gore"].clip.length;
		}
	}

	public void CalcZoomAndScaleForUpAndDown(bool setDefaults)
	{
		if (this.state == ElevatorState.Up)
		{
			// Both resting states set the same two positions.
			this.upPosition.Set(6.150508f, 1.201408f, 7.96915f);
			this.downPosition.Set(141.9f, 2.3f, 202.1f);
		}
		if (this.state == ElevatorState.Down)
		{
			this.upPosition.Set(6.150508f, 1.201408f, 7.96915f);
			this.downPosition.Set(141.9f, 2.3f, 202.1f);
		}
		this.upScale = 1.9125f;
		this.upNormal = new Vector3(0.3324f, 1f, -0.4493f);
		this.downScale = 0.85f;
		this.downNormal = new Vector3(0.4f, 1f, -0.6f);
	}

	public void OnUpStarted()
	{
		this.state = ElevatorState.GoingUp;
	}

	public void OnUpFinished()
	{
		this.state = ElevatorState.Up;
		this.Controller.OnGoingOutFinished(this);
	}

	public void OnDownStarted()
	{
		this.state = ElevatorState.GoingDown;
	}

	public void OnDownFinished()
	{
		// The downward finish hands the heroine on to the boat's jump bridge; the upward one, through
		// OnGoingOutFinished, back to the walkmesh.
		this.state = ElevatorState.Down;
		this.Controller.OnElevatorDownFinished();
	}

	public bool IsUp()
	{
		return this.state == ElevatorState.Up;
	}

	public bool IsDown()
	{
		return this.state == ElevatorState.Down;
	}

	public override void OnAnimatorMoveEvent()
	{
		base.OnAnimatorMoveEvent();
		// Reapplies the resting normal on every animator move, as well as on every object update.
		if (this.state == ElevatorState.Down)
		{
			base.ViolettController.OverrideNormal(this.downNormal);
		}
		else if (this.state == ElevatorState.Up)
		{
			base.ViolettController.OverrideNormal(this.upNormal);
		}
	}
}
