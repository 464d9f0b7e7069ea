/*
 * Base of the carriers the heroine rides on the island: the boats, the elevator, the jump bridges
 * and the plant ladder. WyspaController calls AttachViolett when she boards, which caches her
 * AdventureNPC, NPCController, Animator, CurvePathMover and WyspaController and switches the
 * carrier's updates on; DettachViolett switches them off again, so the carrier stops placing her
 * and she is set down where it left her. While she is attached, WyspaController forwards her
 * controller's animator and object update events to OnAnimatorMoveEvent and OnObjectUpdateEvent,
 * which the carriers override to move her. The in and out paths are walked by the subclasses in
 * two phases; m_Phase picks the part of the path, and GetTransformIn and GetTransformOut read
 * nodes of that part. Write and Read persist the carrier state.
 */
using UnityEngine;

public class AttachedToObject : MonoBehaviour
{
	/// <summary>
	/// Seat the boats pin the heroine to while idle or rowing.
	/// </summary>
	public Transform TransformForViolett;

	/// <summary>
	/// Platform point the elevator keeps the heroine on while it moves.
	/// </summary>
	public Transform ViolettSocket;

	public Transform[] InPathPart0;
	public Transform[] InPathPart1;
	public Transform[] OutPathPart0;
	public Transform[] OutPathPart1;

	/// <summary>
	/// Kind of carrier, set by each subclass in Awake before it calls the base.
	/// </summary>
	protected AttachedToType Type;

	protected AttachedToState State;

	protected WyspaController Controller;
	protected AdventureNPC Violett;
	protected NPCController ViolettController;
	protected Animator animator;
	protected CurvePathMover CurveMover;

	/// <summary>
	/// Hash of the animator's CustomAnimation parameter, filled in Awake.
	/// </summary>
	protected int customAnimationId;
	protected int customAnimation;

	/// <summary>
	/// True from AttachViolett to DettachViolett; the carriers move the heroine only while it is set.
	/// </summary>
	protected bool updateEnabled;

	protected int m_Phase;
	protected float m_fCurrTime;
	protected float[] m_fPhaseTimes;
	protected int m_GoesCurrNodeNo;

	public virtual void Awake()
	{
		customAnimationId = Animator.StringToHash("CustomAnimation");
		InitialModifyPaths();
	}

	public AttachedToType GetAttachedToType()
	{
		return Type;
	}

	protected void EnableUpdate(bool state)
	{
		updateEnabled = state;
	}

	public virtual void AttachViolett(AdventureNPC viol)
	{
		// All of these live on the heroine's object, beside WyspaController.
		Violett = viol;
		ViolettController = viol.GetComponent<NPCController>();
		animator = viol.GetComponent<Animator>();
		CurveMover = viol.GetComponent<CurvePathMover>();
		Controller = viol.GetComponent<WyspaController>();
		EnableUpdate(true);
	}

	public void DettachViolett()
	{
		EnableUpdate(false);
	}

	protected virtual void InitialModifyPaths()
	{
	}

	/// <summary>
	/// Going in walks the in path backwards, from the far end to the seat: phase 0 runs along
	/// InPathPart1 and phase 1 along InPathPart0 (Boat starts phase 0 at the last node of
	/// InPathPart1 and phase 1 at the last node of InPathPart0).
	/// </summary>
	protected Transform[] GetCurrentInPathPart()
	{
		if (m_Phase == 0)
		{
			return InPathPart1;
		}
		return InPathPart0;
	}

	/// <summary>
	/// Going out walks phase 0 along OutPathPart0 and phase 1 along OutPathPart1.
	/// </summary>
	protected Transform[] GetCurrentOutPathPart()
	{
		if (m_Phase == 0)
		{
			return OutPathPart0;
		}
		return OutPathPart1;
	}

	protected Transform GetTransformIn(int nodeNo)
	{
		return GetCurrentInPathPart()[nodeNo];
	}

	protected Transform GetTransformOut(int nodeNo)
	{
		return GetCurrentOutPathPart()[nodeNo];
	}

	public virtual void StartInSequence()
	{
		State = AttachedToState.GoesIn;
	}

	public virtual void StartOutSequence()
	{
		State = AttachedToState.GoesOut;
	}

	/// <summary>
	/// Forwarded from the heroine's NPCController while she is attached; the carriers override
	/// these to place her.
	/// </summary>
	public virtual void OnObjectUpdateEvent()
	{
	}

	public virtual void OnAnimatorMoveEvent()
	{
	}

	public virtual void Write(GameBinaryWriter writer)
	{
		writer.Write((int)State);
	}

	public virtual void Read(GameBinaryReader reader)
	{
		State = (AttachedToState)reader.ReadInt32();
	}
}
