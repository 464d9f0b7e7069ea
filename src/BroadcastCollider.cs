/*
 * Turns pointer input on a collider into phase events and optional dragging. An outside input
 * router calls SetInputType and AddInputPhase; each phase raises a specific event and then the
 * shared Input event. OnDragInput either moves the object itself toward the pointer, smoothed in
 * Update or FixedUpdate, or passes a world point to DragInput subscribers. ClearObject, usually
 * called through BroadcastColliderManager, resets the phase state once no press or input focus is
 * pending.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Rendering;

public class BroadcastCollider : MonoBehaviour
{
	#region Delegates

	public delegate void DragInputEventHandler(Vector3 position, BroadcastCollider broadcastCollider);

	public delegate void FocusOffEventHandler();

	public delegate void FocusOnEventHandler();

	public delegate void InputBeganEventHandler();

	public delegate void InputEndedEventHandler();

	public delegate void InputEventHandler(InputPhase inputPhase, BroadcastCollider broadcastCollider);

	public delegate void InputFocusOffEventHandler();

	public delegate void InputFocusOnEventHandler();

	#endregion
	/// <summary>
	/// When false, FocusOn and FocusOff are still recorded in the phase list, but their events are
	/// not raised.
	/// </summary>
	public bool NoInputFocus = true;
	public bool InputFocus = true;
	public bool DistanceFromCamera;
	public bool ReverseDistanceFromCamera;
	/// <summary>
	/// Within this class, Drag only gates saving and restoring the rigidbody's freezeRotation on
	/// press and release.
	/// </summary>
	public bool Drag;
	/// <summary>
	/// True moves this object under the pointer; false hands a world-space point to DragInput
	/// subscribers.
	/// </summary>
	public bool InsideDrag = true;
	public float DragSpeed = 10.0f;
	public UnityEngine.GUIText InputText;
	/// <summary>
	/// Applied once in Awake to the collider's own size fields.
	/// </summary>
	public Vector3 mobileColliderScale = Vector3.one;
	public bool RigidbodyFreezeRotation = true;
	public AdventureItemHintIcon cursor = AdventureItemHintIcon.Arrow;
	
	[NonSerialized]
	public int fingerId;
	[NonSerialized]
	public bool isDoubleClick;
	
	private InputType inputType = InputType.None;
	private Vector3 mousePostion;
	protected Collider col;
	private Vector3 colliderScreenPosition, colliderScreenOffset, pointerScreenPosition, expectedPosition;
	private bool dragging;
	/// <summary>
	/// Ordered and free of duplicates; its last entry is always the most recent phase added.
	/// </summary>
	private List<InputPhase> inputPhaseList = new List<InputPhase>();

	/// <summary>
	/// Holds freezeRotation as it was at press time, so release can put it back.
	/// </summary>
	private bool rigidbodyRotationFlag;

	#region Events

	public event InputBeganEventHandler InputBegan;
	public event InputEndedEventHandler InputEnded;

	public event InputFocusOnEventHandler InputFocusOn;
	public event InputFocusOffEventHandler InputFocusOff;

	public event FocusOnEventHandler FocusOn;
	public event FocusOffEventHandler FocusOff;

	public event DragInputEventHandler DragInput;
	
	public event InputEventHandler Input;
	
	#endregion

	[NonSerialized]
	public Camera sourceCamera;
	void Awake()
	{
		col = GetComponent<Collider>();
		// Scaling is skipped only when the squared length is about 1. The default (1,1,1) has
		// squared length 3, so it enters the block and multiplies each size by 1.
		if (!Mathf.Approximately(mobileColliderScale.sqrMagnitude, 1.0f))
		{
			// Returning leaves col null, which IsEnabled then treats as enabled.
			if (col == null)
			{
				if (DebuggerLog.Input)
				{
					Debug.LogWarning("No collider for broadcast collider: " + gameObject.name, this);
				}

				return;
			}
			
			if (col is BoxCollider)
			{
				BoxCollider boxCollider = col as BoxCollider;
				Vector3 size = boxCollider.size;
				size.x *= mobileColliderScale.x;
				size.y *= mobileColliderScale.y;
				size.z *= mobileColliderScale.z;
				boxCollider.size = size;
			}
			else if (col is SphereCollider)
			{
				SphereCollider sphereCollider = col as SphereCollider;
				
				// Spheres take only the x factor.
				sphereCollider.radius = sphereCollider.radius * mobileColliderScale.x; // uniform scale
			}
			else if (col is CapsuleCollider)
			{
				CapsuleCollider capsuleCollider = col as CapsuleCollider;
				
				capsuleCollider.radius = capsuleCollider.radius * mobileColliderScale.x;
				// Capsules scale radius by x and height by y; the z factor is unused.
				capsuleCollider.height = capsuleCollider.height * mobileColliderScale.y;
			}
		}
	}
	void Start()		
	{

	}
	public InputType GetInputType()
	{
		return inputType;
	}
	
	/// <summary>
	/// Refuses the switch to Touch, returning false, while the latest mouse phase is InputBegan or
	/// InputFocusOn. That way a mouse press or hover in progress keeps ownership. Any other request
	/// replaces inputType and returns true.
	/// </summary>
	public bool SetInputType(InputType type)
	{
		if (type == InputType.Touch && inputPhaseList.Count > 0 && inputType == InputType.Mouse && 
		         (inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputBegan || 
		         (inputPhaseList.Count > 0 && inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputFocusOn)))
		{
			return false;
		}
		
		inputType = type;
		
		return true;
	}
	
	public void AddInputPhase(InputPhase phase, bool sendInfo)
	{
		// Removing before adding moves a repeated phase to the end. For example, [FocusOn,
		// InputBegan] plus FocusOn becomes [InputBegan, FocusOn].
		if (inputPhaseList.Contains(phase))
		{
			inputPhaseList.Remove(phase);
		}
		
		inputPhaseList.Add(phase);

		if (sendInfo)
		{
			switch (phase)
			{
			case InputPhase.InputBegan:
				OnInputBegan();
				break;
			case InputPhase.InputEnded:
				OnInputEnded();
				break;

			case InputPhase.InputFocusOn:
				OnInputFocusOn();
				
				break;
			case InputPhase.InputFocusOff:
				OnInputFocusOff();
				break;

			case InputPhase.FocusOn:
				if (!NoInputFocus)
				{
					// Only the event is skipped; the phase has already been recorded.
					return;
				}

				OnFocusOn();

				break;
			case InputPhase.FocusOff:
				if (!NoInputFocus)
				{
					return;
				}

				OnFocusOff();
				break;
			}
		}
	}

	public bool FindInputPhase(InputPhase phase)
	{
		return inputPhaseList.Contains(phase);
	}
	
	public void ClearObject(InputType type)
	{
		// Resets only for a matching input type whose last phase is neither InputBegan nor
		// InputFocusOn, so a held press or hover survives a clear. An empty list does nothing.
		if (inputType == type && 
		    inputPhaseList.Count > 0 && 
		    inputPhaseList[inputPhaseList.Count - 1] != InputPhase.InputBegan 
		 	&& inputPhaseList[inputPhaseList.Count - 1] != InputPhase.InputFocusOn)
		{
			inputType = InputType.None;
			inputPhaseList.Clear();
			dragging = false;
		}
	}

	public void OnDragInput(Vector3 point)
	{
		if (InsideDrag)
		{
			// On the first drag call, the offset between the object and the world point under the
			// pointer, at the object's screen depth, is captured. This keeps the grab offset
			// instead of snapping the object's centre to the pointer.
			if (!dragging) 
			{
				colliderScreenPosition = sourceCamera.WorldToScreenPoint(transform.position);
				
				colliderScreenPosition.x = point.x;
				colliderScreenPosition.y = point.y;

				
				colliderScreenOffset = transform.position - sourceCamera.ScreenToWorldPoint(colliderScreenPosition);
			}
			
			pointerScreenPosition = point;
			
			// Reuses the depth captured at drag start, so the pointer maps onto the same plane as
			// the object.
			pointerScreenPosition.z = colliderScreenPosition.z;

			
			expectedPosition = sourceCamera.ScreenToWorldPoint(pointerScreenPosition) + colliderScreenOffset;
			
			
			
			
			// Stays true until ClearObject resets it, so Update or FixedUpdate keeps easing the
			// object toward expectedPosition.
			dragging = true;
		}
		else if (DragInput != null)
		{
			// The z value is the depth given to ScreenToWorldPoint. For example, an object at z 5
			// and a camera at z -10 give 15; the reverse option gives -15, and otherwise the
			// object's z of 5 is used.
			if (DistanceFromCamera)
			{
				point.z = Mathf.Abs(transform.position.z - sourceCamera.transform.position.z);

			}
			else if (ReverseDistanceFromCamera)
			{
				point.z = -Mathf.Abs(transform.position.z - sourceCamera.transform.position.z);
				
			}
			else
			{
				point.z = transform.position.z;
			}

			DragInput(sourceCamera.ScreenToWorldPoint(point), this);
		}
	}
	
	void FixedUpdate()
	{
		if (dragging && GetComponent<Rigidbody>() != null)
		{
			// Each physics tick eases the step toward the remaining offset by fixedDeltaTime times
			// DragSpeed, for example 0.02 × 10 = 0.2. The body is moved with MovePosition.
			movePosition = Vector3.Lerp(movePosition, expectedPosition - transform.position, Time.fixedDeltaTime * DragSpeed);
			
			GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + movePosition);
		}
	}
	
	private Vector3 movePosition;
	void Update()
	{
		if (dragging && GetComponent<Rigidbody>() == null)
		{
			// Without a rigidbody, each frame moves deltaTime × DragSpeed of the remaining
			// distance, about 0.17 at 60 fps and speed 10. Lerp clamps any factor above 1.
			transform.position = Vector3.Lerp(transform.position, expectedPosition, Time.deltaTime * DragSpeed);
		}
	}
	
	public void OnInputBegan()
	{
		if (Drag && InsideDrag && GetComponent<Rigidbody>() != null)
		{
			// The saved value is restored in OnInputEnded under the same Drag, InsideDrag and
			// rigidbody conditions.
			rigidbodyRotationFlag = GetComponent<Rigidbody>().freezeRotation;

			if (RigidbodyFreezeRotation)
			{
				GetComponent<Rigidbody>().freezeRotation = true;
			}
		}
		
		// The specific event fires before the shared Input event, here and in every On method
		// below.
		if (InputBegan != null)
		{
			InputBegan();
		}

		if(Input != null)
		{
			Input(InputPhase.InputBegan, this);
		}
	}
	
	public void OnInputEnded()
	{
		// Restores only when RigidbodyFreezeRotation is set, matching the case where OnInputBegan
		// changed it.
		if (Drag && InsideDrag && GetComponent<Rigidbody>() != null && RigidbodyFreezeRotation)
		{
			GetComponent<Rigidbody>().freezeRotation = rigidbodyRotationFlag;
		}

		if (InputEnded != null)
		{
			InputEnded();
		}

		if(Input != null)
		{
			Input(InputPhase.InputEnded, this);
		}
	}
	
	public void OnInputFocusOn()
	{
		if(InputFocusOn != null)
		{
			InputFocusOn();
		}

		if(Input != null)
		{
			Input(InputPhase.InputFocusOn, this);
		}
	}
	
	public void OnInputFocusOff()
	{
		
		if(InputFocusOff != null)
		{
			InputFocusOff();
		}

		if(Input != null)
		{
			Input(InputPhase.InputFocusOff, this);
		}
	}
	
	public void OnFocusOn()
	{
		
		if(FocusOn != null)
		{
			FocusOn();
		}

		if(Input != null)
		{
			Input(InputPhase.FocusOn, this);
		}
	}
	
	public void OnFocusOff()
	{
		
		if(FocusOff != null)
		{
			FocusOff();
		}

		if(Input != null)
		{
			Input(InputPhase.FocusOff, this);
		}
	}
	
	public bool IsEnabled()
	{
		// A missing collider counts as enabled, so only the component's active and enabled state
		// decides.
		return isActiveAndEnabled && (col == null || (col != null && col.enabled));
	}
}
