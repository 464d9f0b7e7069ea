/*
 * Carries the player character along a boat's in and out paths of Transform nodes, and keeps it
 * pinned to the seat while idle or rowing. StartInSequence and StartOutSequence reset the shared
 * phase, node index and timer and send the first custom animation number. UpdateGoesIn and
 * UpdateGoesOut then step node to node over two phases timed by m_fPhaseTimes, and the
 * phase-finished handlers switch phase, change the animation and report to Controller. For the
 * motor boat it also plays the seated turn using JumpBridge transforms, and stops that boat's idle
 * timer when boarding.
 */
using System;
using UnityEngine;

public class Boat : AttachedToObject
{		
	private const float _ROTATION_TIME = 0.65f;
	public GrasshopperBoatJumpBridge JumpBridge;
	public BoatType boatType;
	
	private bool standingEnabled;
	private bool rotationEnabled;
	private bool goingEnabled;

	private Quaternion startRotation;
	private Vector3 startPosition;
	
	public Boat()
	{
	}
	
	public override void Awake()
	{
		if (boatType == BoatType.Grasshopper)
		{
			Type = AttachedToType.GrasshopperBoat;
		}
		else if (boatType == BoatType.Small)
		{
			Type = AttachedToType.SmallBoat;
		}
		base.Awake();
		// Seconds of path travel per phase, indexed by m_Phase: phase 0 takes 2 s and phase 1
		// takes 3 s.
		m_fPhaseTimes = new float[2];
		m_fPhaseTimes[0] = 2f;
		m_fPhaseTimes[1] = 3f;
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
	}

	public void OnBeforeEnter()
	{
	}

	private void UpdateGoesOut()
	{
		Transform[] l_Path = GetCurrentOutPathPart();
		m_fCurrTime += Time.deltaTime;
		// Going out runs in three steps. The character stands still for 0.7 s, turns for
		// _ROTATION_TIME from out node 0 to out node 1, then travels the nodes.
		if (standingEnabled && m_fCurrTime > 0.7f)
		{
			m_fCurrTime = 0f;
			standingEnabled = false;
			rotationEnabled = true;
		}
		if (rotationEnabled)
		{
			if (m_fCurrTime >= _ROTATION_TIME)
			{
				// Clamping makes the last frame use exactly t = 1, so the turn ends on node 1's
				// rotation before the timer is reset for travel.
				m_fCurrTime = _ROTATION_TIME;
				rotationEnabled = false;
				goingEnabled = true;
			}
			Transform l_StartTransform = GetTransformOut(0);
			Transform l_EndTransform = GetTransformOut(1);
			float l_Param = m_fCurrTime / _ROTATION_TIME;
			Quaternion l_Rotation = Quaternion.Slerp(l_StartTransform.rotation, l_EndTransform.rotation, l_Param);
			Violett.SetRotation(ref l_Rotation, false);
			if (!rotationEnabled)
			{
				m_fCurrTime = 0f;
			}
		}
		if (goingEnabled)
		{
			if (m_GoesCurrNodeNo + 1 < l_Path.Length)
			{
				Transform l_StartTransform_0 = GetTransformOut(m_GoesCurrNodeNo);
				Transform l_EndTransform_0 = GetTransformOut(m_GoesCurrNodeNo + 1);
				// Each segment gets the phase time divided by the node count. With 2 s and 5 nodes
				// a segment lasts 0.4 s, so the four segments take 1.6 s.
				float l_GoalTime = m_fPhaseTimes[m_Phase] / (float)l_Path.Length;
				if (m_fCurrTime > l_GoalTime)
				{
					// Leftover time carries into the next segment: 0.45 s against a 0.4 s goal
					// leaves 0.05 s. No position is written on the frame the index advances.
					m_fCurrTime = Mathf.Repeat(m_fCurrTime, l_GoalTime);
					m_GoesCurrNodeNo++;
				}
				else
				{
					float l_Param_0 = m_fCurrTime / l_GoalTime;
					Violett.transform.position = Vector3.Lerp(l_StartTransform_0.position, l_EndTransform_0.position, l_Param_0);
					// Segment 0 keeps the rotation already reached in the turn step, so only later
					// segments blend rotation.
					if (m_GoesCurrNodeNo > 0)
					{
						Quaternion l_Rotation_0 = Quaternion.Slerp(l_StartTransform_0.rotation, l_EndTransform_0.rotation, l_Param_0);
						Violett.SetRotation(ref l_Rotation_0, false);
					}
				}
			}
			else if (m_Phase == 0)
			{
				OnGoOutBoatPhase0Finished();
			}
			else
			{
				goingEnabled = false;
				OnGoOutBoatPhase1Finished();
			}
		}
	}

	private void UpdateGoesIn()
	{
		Transform[] l_Path = GetCurrentInPathPart();
		m_fCurrTime += Time.deltaTime;
		// Going in walks the nodes downward, from the highest index to 0, with the same timing
		// rule as going out.
		if (m_GoesCurrNodeNo > 0)
		{
			Transform l_StartTransform = GetTransformIn(m_GoesCurrNodeNo);
			Transform l_EndTransform = GetTransformIn(m_GoesCurrNodeNo - 1);
			float l_GoalTime = m_fPhaseTimes[m_Phase] / (float)l_Path.Length;
			if (m_fCurrTime > l_GoalTime)
			{
				m_fCurrTime = Mathf.Repeat(m_fCurrTime, l_GoalTime);
				m_GoesCurrNodeNo--;
			}
			else
			{
				float l_Param = m_fCurrTime / l_GoalTime;
				Violett.transform.position = Vector3.Lerp(l_StartTransform.position, l_EndTransform.position, l_Param);
				Quaternion l_Rotation = Quaternion.Slerp(l_StartTransform.rotation, l_EndTransform.rotation, l_Param);
				Violett.SetRotation(ref l_Rotation, false);
			}
		}
		else if (m_Phase == 0)
		{
			OnGoInBoatPhase0Finished();
		}
		else
		{
			OnGoInBoatPhase1Finished();
		}
	}

	private void UpdateIdleOrRowing()
	{
		Violett.transform.position = TransformForViolett.position;
		Quaternion l_Rotation = TransformForViolett.rotation;
		Violett.SetRotation(ref l_Rotation, false);
	}
	
	public void Update()
	{
		if (updateEnabled)
		{
			if (boatType == BoatType.Grasshopper)
			{
				// Clears the custom number once the animator heads into a custom, idle or sit
				// state, so a number set by SitDown or a sequence fires only once.
				if (animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
				{
					animator.SetInteger(customAnimationId, 0);
				}
				else if (animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
				{
					animator.SetInteger(customAnimationId, 0);
				}
				else if (animator.GetNextAnimatorStateInfo(0).IsTag("sit"))
				{
					animator.SetInteger(customAnimationId, 0);
				}
			}
			if (State == AttachedToState.Idle || State == AttachedToState.Rowing)
			{
				UpdateIdleOrRowing();
			}
			else if (State == AttachedToState.GoesIn)
			{
				UpdateGoesIn();
			}
			else if (State == AttachedToState.GoesOut)
			{
				UpdateGoesOut();
			}
		}
	}

	private void OnGoOutBoatPhase0Started()
	{
		standingEnabled = true;
		m_fCurrTime = 0f;
		animator.SetInteger(customAnimationId, 48);
	}

	private void OnGoOutBoatPhase0Finished()
	{
		m_Phase = 1;
		m_GoesCurrNodeNo = 0;
		OnGoOutBoatPhase1Started();
	}

	private void OnGoOutBoatPhase1Started()
	{
		animator.SetInteger(customAnimationId, 49);
	}

	private void OnGoOutBoatPhase1Finished()
	{
		m_Phase = 0;
		m_GoesCurrNodeNo = 0;
		// Phase and node index go back to their starting values before Controller is told and
		// State becomes None.
		animator.SetInteger(customAnimationId, 1);
		Controller.OnGoingOutFinished(this);
		State = AttachedToState.None;
	}

	private void OnGoInBoatPhase0Started()
	{
		m_fCurrTime = 0f;
		animator.SetInteger(customAnimationId, 48);
	}

	private void OnGoInBoatPhase0Finished()
	{
		m_Phase = 1;
		m_GoesCurrNodeNo = InPathPart0.Length - 1;
		OnGoInBoatPhase1Started();
	}

	private void OnGoInBoatPhase1Started()
	{
		animator.SetInteger(customAnimationId, 49);
	}

	private void OnGoInBoatPhase1Finished()
	{
		m_Phase = 0;
		// Leaves the node index at the last node of InPathPart1, the same value StartInSequence
		// sets.
		m_GoesCurrNodeNo = InPathPart1.Length - 1;
		Controller.OnGoingInFinished(this);
		animator.SetInteger(customAnimationId, 87);
		State = AttachedToState.Idle;
	}

	protected override void InitialModifyPaths()
	{
		// Rotates path nodes in place about their local axes. Rotate adds to the current rotation,
		// so every call turns the nodes further. For the motor boat, the first and last nodes of
		// InPathPart1 and OutPathPart1 are handled apart from the inner ones, and out node 0 gets
		// no quarter turn about up.
		base.InitialModifyPaths();
		if (boatType == BoatType.Grasshopper)
		{
			for (int i = 0; i < InPathPart0.Length; i++)
			{
				InPathPart0[i].Rotate(Vector3.right, 90f);
				InPathPart0[i].Rotate(Vector3.up, 90f);
				InPathPart0[i].Rotate(Vector3.up, 180f);
			}
			for (int j = 1; j < InPathPart1.Length - 1; j++)
			{
				InPathPart1[j].Rotate(Vector3.right, 90f);
				InPathPart1[j].Rotate(Vector3.up, 90f);
				InPathPart1[j].Rotate(Vector3.up, 180f);
			}
			InPathPart1[InPathPart1.Length - 1].Rotate(Vector3.up, 180f);
			for (int k = 0; k < OutPathPart0.Length; k++)
			{
				OutPathPart0[k].Rotate(Vector3.right, 90f);
				if (k > 0)
				{
					OutPathPart0[k].Rotate(Vector3.up, 90f);
				}
			}
			for (int k_0 = 1; k_0 < OutPathPart1.Length - 1; k_0++)
			{
				OutPathPart1[k_0].Rotate(Vector3.right, 90f);
				OutPathPart1[k_0].Rotate(Vector3.up, 90f);
			}
		}
		else if (boatType == BoatType.Small)
		{
			for (int l = 0; l < InPathPart0.Length; l++)
			{
				InPathPart0[l].Rotate(Vector3.up, 180f);
			}
			for (int l_0 = 1; l_0 < InPathPart1.Length; l_0++)
			{
				InPathPart1[l_0].Rotate(Vector3.up, 180f);
			}
		}
	}

	public override void StartInSequence()
	{
		base.StartInSequence();
		State = AttachedToState.GoesIn;
		m_Phase = 0;
		m_fCurrTime = 0f;
		m_GoesCurrNodeNo = InPathPart1.Length - 1;
		OnGoInBoatPhase0Started();
		if (Type == AttachedToType.GrasshopperBoat)
		{
			// Stops the idle timer so GrasshopperBoatAnimations.Update cannot start the departure
			// clip while the character boards.
			GetComponent<GrasshopperBoatAnimations>().StopIdleTimer();
		}
	}

	public void SitDown()
	{
		animator.SetInteger(customAnimationId, 85);
		State = AttachedToState.Idle;
	}

	public override void StartOutSequence()
	{
		base.StartOutSequence();
		State = AttachedToState.GoesOut;
		m_Phase = 0;
		m_fCurrTime = 0f;
		m_GoesCurrNodeNo = 0;
		OnGoOutBoatPhase0Started();
	}
	
	public void OnDrawGizmos()
	{
		// Draws only the in paths, as lines between neighbouring nodes. A path with a single node
		// draws nothing.
		if (InPathPart0 != null)
		{
			for (int i = 0; i < InPathPart0.Length - 1; i++)
			{
				Gizmos.DrawLine(InPathPart0[i].position, InPathPart0[i + 1].position);
			}
		}
		if (InPathPart1 != null)
		{
			for (int i_0 = 0; i_0 < InPathPart1.Length - 1; i_0++)
			{
				Gizmos.DrawLine(InPathPart1[i_0].position, InPathPart1[i_0 + 1].position);
			}
		}
	}
	
	public override void OnObjectUpdateEvent()
	{
		base.OnObjectUpdateEvent();
		if (Type == AttachedToType.SmallBoat)
		{
			// The rowing boat pins the character to TransformForViolett on every object update,
			// with an upward normal.
			ViolettController.transform.position = TransformForViolett.position;
			ViolettController.transform.rotation = TransformForViolett.rotation;
			ViolettController.OverrideNormal(Vector3.up);
		}
	}
	
	public override void OnAnimatorMoveEvent()
	{
		base.OnAnimatorMoveEvent();
		if (animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			animator.SetInteger(customAnimationId, 0);
		}
		if (Type == AttachedToType.GrasshopperBoat)
		{
			// Blends the character from JumpBridge.standBackTransform to JumpBridge.sitTransform
			// over the turn state's clamped normalized time. At 0.5 it is halfway in position and
			// rotation.
			if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn") || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn"))
			{
				AnimatorStateInfo TagStateInfo = animator.GetCurrentAnimatorStateInfo(0);
				AnimatorStateInfo CurrentStateInfo = animator.GetNextAnimatorStateInfo(0);
				float l_NormalizedTime = 0f;
				if (TagStateInfo.IsTag("turn"))
				{
					l_NormalizedTime = TagStateInfo.normalizedTime;
				}
				if (CurrentStateInfo.IsTag("turn"))
				{
					l_NormalizedTime = CurrentStateInfo.normalizedTime;
				}
				if (l_NormalizedTime > 1f)
				{
					l_NormalizedTime = 1f;
				}
				ViolettController.transform.rotation = Quaternion.Slerp(JumpBridge.standBackTransform.rotation, JumpBridge.sitTransform.rotation, l_NormalizedTime);
				ViolettController.transform.position = Vector3.Lerp(JumpBridge.standBackTransform.position, JumpBridge.sitTransform.position, l_NormalizedTime);
			}
		}
	}
}
