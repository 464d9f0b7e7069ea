/*
 * Turns mouse, submit-button and touch input into interaction events on individual objects. Each
 * frame LateUpdate picks an input mode, then raycasts the pointer or each touch through the
 * configured cameras to find the nearest BroadcastCollider. Two dictionaries keyed by input id
 * carry state between frames: detectedColliderDict holds the collider that has focus or is pressed
 * for that id, and collidersById holds the collider the press began on. BeganMonitor,
 * InputMoveMonitor and EndedMonitor compare each new raycast with these entries to send focus,
 * press, release and drag phases. Every raycast overwrites the shared detectedCollider field,
 * which the monitors read afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The TraceCollider takes care of raycasting.
/// It detects the nearest broadcast collider on a touch point or in the direction of mouse movement.
/// It points at a broadcast collider, if no other broadcast collider is the center of a mouse button event (drag or click).
/// To be used, it needs at least one broadcast collider in the hierarchy and a CameraData class on one of the game objects.
/// The cameradata class defines which raycasts will take place, which will collide with broadcast colliders.
/// </summary>
public class TraceCollider : MonoBehaviour
{
	/// <summary>
	/// Cached by the Instance getter. While it is null, every access repeats the scene search, so
	/// with no TraceCollider in the scene Instance returns null each time.
	/// </summary>
	private static TraceCollider instance = null; //the static instance
	
	/// <summary>
	/// The instance of the TraceCollider class in the scene.
	/// If it is not known yet, it is searched in the scene.
	/// </summary>
	public static TraceCollider Instance
	{
	    get
	    {
			if (instance == null)
			{
				instance =  FindObjectOfType(typeof(TraceCollider)) as TraceCollider;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Local variables for raycasting.
	/// </summary>
	Ray ray; //this is a Ray.
	/// <summary>
	/// Written only by ScreenPointToRay. The exclude-aware raycast keeps its hits in a local array,
	/// so Hit reflects the last plain raycast.
	/// </summary>
	RaycastHit raycastHit; //this is the hit closest to the screen
	/// <summary>
	/// Overwritten by every raycast, and set to null when the nearest hit has no BroadcastCollider.
	/// The monitors and Raycast read it right after the raycast that set it.
	/// </summary>
	BroadcastCollider detectedCollider; //the last detected broadcast collider
	public RaycastHit Hit{get{return raycastHit;}}

	public bool IsEnabled { get { return cameras != null && cameras.Length > 0; } }

	/// <summary>
	/// Differs from IsEnabled because it compares by reference against the shared NullCameraData
	/// array, so a separately assigned empty array still counts as enabled here.
	/// </summary>
	public bool IsTCEnabled { get { return cameras != null && cameras != NullCameraData; } }
	
	[HideInInspector]
	public bool MouseEmulation = true; //mouse trace option is enabled 
	public bool MouseButtonPressedFocus = true; //while a mouse button is pressed, the collider of the hit may gain focus (mouse down only)
	public bool MouseButtonReleasedFocus = true; //while a mouse button is released, the collider of the hit may gain focus
	public bool TouchEmulation = true; //touch trace option is enabled
	public int IncludedTouchCount = 5; //maximum number of accepted fingers/mouse clicks (more are ignored)
	public bool TouchFoucs = true; //while touching, the collider of the hit may gain focus (touch down only)
	public int UsedMouseButtonNumber;//mouse button number
	/// <summary>
	/// Key for the mouse in both dictionaries. RaycastFromPoint uses the next value, 11, so its
	/// one-shot scan leaves the live mouse entry alone.
	/// </summary>
	public readonly int mouseButtonID = 10; //the input id of the mouse
	
	/// <summary>
	/// Maps an input id to the collider that currently has focus or is pressed for that input. It
	/// is created in Start, so the monitors must not run before Start.
	/// </summary>
	public Dictionary< int, BroadcastCollider > detectedColliderDict; //this dictionary contains all detected colliders.
	/// <summary>
	/// Maps an input id to the collider the press began on. BeganMonitor stores null here when a
	/// press hits nothing and the id already has a key.
	/// </summary>
	private Dictionary< int, BroadcastCollider > collidersById = new Dictionary<int, BroadcastCollider>(); //this dictionary contains all touched colliders

	public bool StationaryDrag; // optional input can depend on whether mouse is moving
	/// <summary>
	/// Position of the previous click, used with lastTime for the double-click test.
	/// RaycastFromPoint also overwrites it.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero; // mouse moves have a minimal distance
	[NonSerialized]
	public Vector3 lastTouchPos = Vector3.zero; // last touched position (mouse or touch).
	
	public CameraData[] cameras; //the camera or cameras through which raycasts take place
	public static CameraData[] NullCameraData = new CameraData[0];

	/// <summary>
	/// This is a squared screen distance, so 1 means the clicks must be less than one pixel apart.
	/// </summary>
	public static readonly float DoubleClickSqrDistance = 1f; // maximum squared distance between the clicks of a double click
	public static readonly float DoubleClickMaximumInterval = 0.3f; // maximum time between the clicks of a double click
   
	/// <summary>
	/// The raycast result.
	/// </summary>
	public enum RaycastResult
	{
		BroadcastColliderDetected, //we have one or more colliders detected with a broadcast collider component
		NothingDetected, //we have no colliders
		OtherColliderDetected, //we have other colliders
	}
	
	private int touchID; //raycast only for first finger or mouse (others are ignored)
	private float lastTime; // for double click
	private bool isDoubleClick;
	private Vector3 zOffset; //depth offset of the ray
	private int currentCamIndex; //current rendering cam
	private int _delayArrowChange; //object hovering (no input)
	private Touch touch;

	public static InputType detectedInput = InputType.None;

	/// <summary>
	/// Raycast from the result of the ScreenPointToRay method.
	/// </summary>
	private RaycastResult ScreenPointToRay(Vector3 point)
	{
		// Cameras are tried in array order and, per camera, the layer entries in order; the first
		// entry whose nearest hit carries a BroadcastCollider wins. Physics.Raycast reports only
		// the nearest hit, so a plain collider in front blocks that entry, and the search moves on
		// to the next entry or camera.
		if(cameras == null || cameras.Length == 0) return RaycastResult.NothingDetected;

		for (int v = 0; v < cameras.Length; v++) {
			// Also leaves ray and currentCamIndex set for the last camera tried.
			ray = cameras[v].camera.ScreenPointToRay (point);
			currentCamIndex = v;
			for(int u = 0; u < cameras[v].layerData.Length; u++)
			{
				if (Physics.Raycast (ray.origin, ray.direction, out raycastHit, cameras[v].layerData[u].distance, cameras[v].layerData[u].layerMask.value)) 
				{
					detectedCollider = raycastHit.collider.GetComponent (typeof(BroadcastCollider)) as BroadcastCollider;
					if (detectedCollider != null) {
						// Only this raycast path records the source camera on the collider.
						detectedCollider.sourceCamera = cameras[currentCamIndex].camera;

						return RaycastResult.BroadcastColliderDetected;
					}

					
				}
			}
		}

		return RaycastResult.NothingDetected;
	}

	private bool IsColliderExcluded(Collider hit, Collider[] exclude)
	{
		for (int e = 0; e < exclude.Length; e++)
		{
			if (hit == exclude[e])
				return true;
		}
		return false;
	}

	private RaycastResult ScreenPointToRayWithExclude(Vector3 point, params Collider[] exclude)
	{
		if(cameras == null) return RaycastResult.NothingDetected;

		for (int v = 0; v < cameras.Length; v++) {
			ray = cameras[v].camera.ScreenPointToRay (point);
			currentCamIndex = v;
			for(int u = 0; u < cameras[v].layerData.Length; u++)
			{
				Vector3 camPos = cameras[v].camera.transform.position;
				// RaycastAll returns hits in no guaranteed order, so they are sorted by distance
				// from the camera. Unlike ScreenPointToRay, plain colliders in front do not block
				// here, and excluded broadcast colliders are skipped to reach the next one behind
				// them.
				RaycastHit[] hits = Physics.RaycastAll (ray.origin, ray.direction, cameras[v].layerData[u].distance, cameras[v].layerData[u].layerMask.value);
				Array.Sort (hits, delegate(RaycastHit h1, RaycastHit h2) {
					var d1 = Vector3.Distance(h1.point, camPos);
					var d2 = Vector3.Distance(h2.point, camPos);
					return d1.CompareTo(d2);
				});
				for (int i = 0; i < hits.Length; i++)
				{
					detectedCollider = hits[i].collider.GetComponent (typeof(BroadcastCollider)) as BroadcastCollider;
					if (detectedCollider != null) {
						if (IsColliderExcluded (hits[i].collider, exclude))
							continue;
						return RaycastResult.BroadcastColliderDetected;
					}
				}
			}
		}
		return RaycastResult.NothingDetected;				
	}

	/// <summary>
	/// Returns the nearest non-excluded BroadcastCollider under a screen point, or null. As a side
	/// effect it overwrites detectedCollider.
	/// </summary>
	public BroadcastCollider Raycast(Vector3 point, params Collider[] exclude)
	{
		if(ScreenPointToRayWithExclude(point, exclude) == RaycastResult.BroadcastColliderDetected)
			return detectedCollider;
		return null;
	}
	
	private void Awake()
	{
	    // Keeps touches from also arriving as mouse button events, so a single finger is not
	    // handled by both monitors.
	    Input.simulateMouseWithTouches = false;
		// Runs in Awake so the masks are cleaned before any LateUpdate raycast.
		RepairCameraData (cameras);
	}

	private void Start()
	{
		CheckAllValues();
	}
	
	/// <summary>
	/// A negative distance in a layer entry means the whole clip range; for example, near 0.3 and
	/// far 1000 gives 999.7.
	/// </summary>
	public void InitCameras(CameraData[] cameraData)
	{
		for (int v = 0; v < cameraData.Length; v++) {
			for(int u = 0; u < cameraData[v].layerData.Length; u++)
			{
				if(cameraData[v].layerData[u].distance < 0)
					cameraData[v].layerData[u].distance =  cameraData[v].camera.farClipPlane - cameraData[v].camera.nearClipPlane; 
			}
		}
	}
	
	/// <summary>
	/// Checks all values and corrects them if necessary.
	/// </summary>
	private void CheckAllValues()
	{
		// Falls back to the shared empty array, so loops see zero cameras and both enabled
		// properties read false.
		if(cameras == null) cameras = NullCameraData;
		if(detectedColliderDict == null) detectedColliderDict = new Dictionary<int, BroadcastCollider>();

		// The component starts in touch mode, so the mouse monitor stays off until
		// InputAutoDetector selects another mode.
		SetInputDetected(InputType.Touch);
	}
	
	/// <summary>
	/// Moves the input id of the source collider to the target collider.
	/// </summary>
	/// <param name="source"></param>
	/// <param name="target"></param>
	public void TransferColliderID(BroadcastCollider source, BroadcastCollider target)
	{
		// The id's entry is removed first. The target then takes over the id, the current
		// double-click flag and the source's input type, and when SetInputType returns true it is
		// added under the id and receives InputBegan, as if it had been pressed there.
		var id = source.fingerId;
		detectedColliderDict.Remove(id);
		detectedCollider = target;
		var inputType = source.GetInputType();
		detectedCollider.fingerId = id;
		detectedCollider.isDoubleClick = isDoubleClick;
		if (detectedCollider.SetInputType(inputType))
		{
			if (detectedColliderDict.ContainsKey(id))
			{
				if (detectedColliderDict[id].FindInputPhase(InputPhase.FocusOn) == true)
				{
					detectedColliderDict[id] = detectedCollider; // previous focus
					detectedCollider.AddInputPhase(InputPhase.InputBegan, true); // pressed on a free space
				}
			}
			else
			{
				detectedColliderDict.Add(id, detectedCollider);
				detectedCollider.AddInputPhase(InputPhase.InputBegan, true); // pressed on a free space
			}
		}
	}

	/// <summary>
	/// Broadcast colliders can be scanned by pointing a screen position on any name.
	/// </summary>
	/// <param name="point">On.</param>
	/// <param name="inputID">Input I.</param>
	private void BeganMonitor(InputType inputType, Vector3 point, int inputID)
	{
		// A press that hits nothing keeps an existing collidersById key but nulls its value; an id
		// seen for the first time gets no key.
		if (ScreenPointToRay (point) != RaycastResult.BroadcastColliderDetected)
		{
			if (collidersById.ContainsKey(inputID))
				collidersById[inputID] = null;
			return;
		}

		detectedCollider.fingerId = inputID; // in case of double touch other index
		detectedCollider.isDoubleClick = isDoubleClick; // mouse double click
		if (detectedCollider.SetInputType(inputType))
		{
			// Records which collider this press began on, so that InputMoveMonitor and
			// EndedMonitor can compare later raycasts against it.
			if (collidersById.ContainsKey(inputID))
				collidersById[inputID] = detectedCollider;
			else
				collidersById.Add(inputID, detectedCollider);

			// An existing entry is replaced only if it is in the FocusOn phase, which is hover
			// focus from NoInputMoveMonitor; an entry in any other phase stays and the new
			// collider gets no InputBegan. With no entry, the press adds one directly.
			if (detectedColliderDict.ContainsKey(inputID))
			{
				if (detectedColliderDict[inputID].FindInputPhase(InputPhase.FocusOn) == true)
				{
					detectedColliderDict[inputID] = detectedCollider; // previous focus
					detectedCollider.AddInputPhase(InputPhase.InputBegan, true); // pressed on a free space
				}
			}
			else
			{
				detectedColliderDict.Add(inputID, detectedCollider);
				detectedCollider.AddInputPhase(InputPhase.InputBegan, true); // pressed on a free space
			}
		}
	}

	/// <summary>
	/// In case of mouse or touch up.
	/// </summary>
	/// <param name="point">On.</param>
	private void EndedMonitor(InputType inputType, Vector3 point, int inputID)
	{
		// Input ids with no focus or press entry skip straight to the manager cleanup.
		if (detectedColliderDict.ContainsKey (inputID)) 
		{
			// detectedCollider is the most recent raycast result; for touches, the Ended and
			// Canceled cases raycast just before via InputMoveMonitor. Releasing over the collider
			// the press began on sends InputEnded to the entry. Otherwise the entry gets FocusOff
			// and the recorded pressed collider gets InputEnded.
			if (collidersById.ContainsKey(inputID) && collidersById[inputID] == detectedCollider)
				detectedColliderDict[inputID].AddInputPhase(InputPhase.InputEnded, true);
			else
			{
				detectedColliderDict[inputID].AddInputPhase(InputPhase.FocusOff, true);
				if (collidersById.ContainsKey(inputID))
					collidersById[inputID].AddInputPhase(InputPhase.InputEnded, true);
			}

			// Both records for the id are dropped, so the next press starts clean.
			if (collidersById.ContainsKey(inputID))
				collidersById.Remove(inputID);
			detectedColliderDict.Remove (inputID);
		}
		// Runs on every release, even when the id had no entry.
		BroadcastColliderManager.Instance.ClearBroadcastColliders(inputType);
	}

	private string GetFullPath(Transform rootTr)
	{
		// Walks up the parents, prepending each name with a slash. A leaf Door under root Room
		// gives /Room/Door, and a null transform gives an empty string.
		string name = string.Empty;
		while (rootTr != null)
		{
			name = name.Insert(0, rootTr.gameObject.name);
			name = name.Insert(0, "/");
			rootTr = rootTr.parent;
		}
		return name;
	}

	private string GetColliderName(BroadcastCollider coll)
	{
		return coll == null ? "NULL" : coll.name;
	}
	
	/// <summary>
	/// In case of mouse or touch move.
	/// </summary>
	/// <param name="inputType">mouse = button, touch type</param>
	/// <param name="point">position</param>
	/// <param name="inputID">input index</param>
	private void InputMoveMonitor(InputType inputType, Vector3 point, int inputID)
	{
		// While a pressed collider is being dragged no new raycast happens, so focus stays on it
		// even when the pointer leaves it.
		if (DragMonitor(point, inputID))
			return; // do not scan while dragging

		// Mouse and touch each have their own switch for focus changes during a press.
		if (inputType == InputType.Mouse && !MouseButtonPressedFocus // exclude mouse button pressed cam move
			|| inputType == InputType.Touch && !TouchFoucs // exclude touch cam move
		)
			return;

		if (ScreenPointToRay (point) == RaycastResult.BroadcastColliderDetected) 
		{
			if (detectedColliderDict.ContainsKey (inputID) == true) 
			{
				// Focus moves to a new collider only when that collider is the one this press
				// began on: the old holder gets InputFocusOff and the new one gets InputFocusOn.
				// Passing over any other collider only sends InputFocusOff to the holder, which
				// keeps its entry.
				if(detectedColliderDict[inputID].Equals(detectedCollider) == false && detectedCollider.InputFocus == true && detectedCollider.SetInputType(inputType) == true)
				{		
					if (collidersById.ContainsKey(inputID) && collidersById[inputID] == detectedCollider)
					{
						detectedColliderDict[inputID].AddInputPhase (InputPhase.InputFocusOff, true);// changed
						detectedColliderDict[inputID] = detectedCollider;
						detectedColliderDict[inputID].AddInputPhase (InputPhase.InputFocusOn, true);
					}
					else
					{
						detectedColliderDict[inputID].AddInputPhase (InputPhase.InputFocusOff, true);// changed
					}
				}
			}
			else if(detectedCollider.InputFocus == true && detectedCollider.SetInputType(inputType) == true && collidersById.ContainsKey(inputID) && collidersById[inputID] == detectedCollider)
			{
				detectedColliderDict.Add (inputID, detectedCollider);
				detectedColliderDict[inputID].AddInputPhase (InputPhase.InputFocusOn, true); // point on
			}
		} 
		else 
		{
			// Pointing at nothing drops focus, but only if the holder accepts focus during input
			// and accepts this input type.
			if (detectedColliderDict.ContainsKey (inputID) == true)
				if (detectedColliderDict [inputID].InputFocus == true && detectedColliderDict [inputID].SetInputType (inputType) == true) {
					detectedColliderDict [inputID].AddInputPhase (InputPhase.InputFocusOff, true);
					detectedColliderDict.Remove (inputID);
				}
		}
	}
	
	/// <summary>
	/// In case of mouse moves while no button is pressed.
	/// </summary>
	private void NoInputMoveMonitor()
	{
		if(MouseButtonReleasedFocus == false) return; // do not allow non button cam move
		
		// Hover scan for the mouse id at the position RaycastMouseMonitor just stored. It uses
		// NoInputFocus and the FocusOn and FocusOff phases rather than the pressed variants.
		if (ScreenPointToRay (lastTouchPos) == RaycastResult.BroadcastColliderDetected) 
		{
			if (detectedColliderDict.ContainsKey(mouseButtonID))
			{
				if(detectedColliderDict[mouseButtonID].Equals(detectedCollider) == false && detectedCollider.NoInputFocus == true && detectedCollider.SetInputType(InputType.Mouse) == true)
				{
					detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.InputFocusOff, true);// changed
					detectedColliderDict[mouseButtonID] = detectedCollider;
					detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOn, true);
				}
			}
			else if(detectedCollider.NoInputFocus == true && detectedCollider.SetInputType(InputType.Mouse) == true)
			{
				detectedColliderDict.Add(mouseButtonID, detectedCollider); // new focus
				detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOn, true);
			}
		}
		else
		{
			// Pointing at nothing also forgets the mouse's press record.
			if (collidersById.ContainsKey(mouseButtonID))
				collidersById.Remove(mouseButtonID);
			if (detectedColliderDict.ContainsKey(mouseButtonID) && detectedColliderDict[mouseButtonID].NoInputFocus == true && detectedColliderDict[mouseButtonID].SetInputType(InputType.Mouse) == true)
			{
				detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOff, true); // remove previous focus
				detectedColliderDict.Remove(mouseButtonID);
			}
		}
	}

	/// <summary>
	/// Controlls props drag while holding the down button.
	/// </summary>
	/// <returns></returns>
	private bool DragMonitor(Vector3 point, int inputID)
	{
		// True only while the id's entry is pressed (InputBegan) and marked draggable. The point
		// is forwarded on each call, starting on the press frame, because BeganMonitor is always
		// followed by InputMoveMonitor.
		if (detectedColliderDict.ContainsKey(inputID) && detectedColliderDict[inputID].FindInputPhase(InputPhase.InputBegan) == true && detectedColliderDict[inputID].Drag == true)
		{
			detectedColliderDict[inputID].OnDragInput(point);
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Must cancel touch for drag or other focus-less touch down.
	/// </summary>
	private void CancelTouches()
	{
		// Sends InputFocusOff to every held collider, then clears all focus entries. collidersById
		// is left as it is.
		foreach(KeyValuePair<int, BroadcastCollider> pair in detectedColliderDict)
		{
			if (pair.Value != null)
				pair.Value.AddInputPhase(InputPhase.InputFocusOff, true);
		}
		detectedColliderDict.Clear ();
		detectedCollider = null;
	}
	
	/// <summary>
	/// Use this to sustain a ray scan from outside.
	/// Use the CameraData class to control camera and rays raycast from camera.
	/// </summary>
	/// <param name="screenPoint">Screen point.</param>
	/// <param name="cams">Cams.</param>
	public void RaycastFromPoint(Vector3 screenPoint, CameraData[] cams=null)
	{
		// Runs a complete press, move and release cycle at one screen point in a single call. When
		// a non-empty camera array is passed, it is used for this call only and the original array
		// is restored afterwards. It also moves lastPosition, which the next double-click test
		// compares against.
		if(MouseEmulation == false) return;
		CameraData[] cams0 = cameras;
		if(cams != null && cams.Length > 0) cameras = cams;
		lastTouchPos = screenPoint;
		lastPosition = lastTouchPos;
		BeganMonitor (InputType.Mouse, lastTouchPos, mouseButtonID + 1);
		InputMoveMonitor (InputType.Mouse, lastTouchPos, mouseButtonID + 1);
		EndedMonitor (InputType.Mouse, lastTouchPos, mouseButtonID + 1);
		cameras = cams0;
	}
	
	/// <summary>
	/// Raycast for pc (analog to touch but with mouse input). Called from Update method.
	/// </summary>
	private void RaycastMouseMonitor()
	{
		if(MouseEmulation == false) return;
		lastTouchPos = CursorScript.MousePosition; // mandatory position
		// The submit flags from Platform.InputManagerScript act like the mouse button. A submit
		// first releases any current press and reruns the hover scan before the new press begins.
		if(Input.GetMouseButtonDown(UsedMouseButtonNumber) || Platform.InputManagerScript.submit)
		{
			// Example: a click at (100,100) then one at (100.5,100.5) within 0.25 s gives a
			// squared distance of 0.5, under 1, and 0.25 is under 0.3, so it counts as a double
			// click.
			isDoubleClick = (lastPosition - lastTouchPos).sqrMagnitude < DoubleClickSqrDistance // close to the last click
				&& Time.timeSinceLevelLoad - lastTime < DoubleClickMaximumInterval; // and timed right away
			lastTime = Time.timeSinceLevelLoad;
			lastPosition = lastTouchPos;
			if (Platform.InputManagerScript.submit) 
			{
				EndedMonitor(InputType.Mouse, lastTouchPos, mouseButtonID);
				NoInputMoveMonitor();
			}
			BeganMonitor(InputType.Mouse, lastTouchPos, mouseButtonID);
			InputMoveMonitor(InputType.Mouse, lastTouchPos, mouseButtonID);
		}
		else if(Input.GetMouseButton(UsedMouseButtonNumber) || Platform.InputManagerScript.submitPress)
			InputMoveMonitor (InputType.Mouse, lastTouchPos, mouseButtonID);
		else if(Input.GetMouseButtonUp(UsedMouseButtonNumber) || Platform.InputManagerScript.submitUp)
			EndedMonitor (InputType.Mouse, lastTouchPos, mouseButtonID);
		else	
			NoInputMoveMonitor ();
		// The cursor follows the mouse id's entry. When the entry goes away, _delayArrowChange
		// counts down from 1 first, so the arrow returns on the second frame without an entry.
		if (detectedColliderDict.ContainsKey (mouseButtonID)) 
		{
			_delayArrowChange = 1;
			AdventureItemHintIcon current = detectedColliderDict [mouseButtonID].cursor;
			CursorScript.Current = current;
		}
		else if(_delayArrowChange > 0)
			_delayArrowChange--;
		else
		{
			CursorScript.Current = AdventureItemHintIcon.Arrow;
		}
	}
	
	/// <summary>
	/// Raycast touches on mobile and pc. Called from Update method.
	/// It either receives no touches or receives mouse inputs simulating touches and uses them internally.
	/// </summary>
	/// <returns><c>true</c>, if monitor was touched, <c>false</c> otherwise.</returns>
	private bool RaycastTouchMonitor()
	{
		// Returning true for any touch makes LateUpdate skip the mouse monitor that frame.
		if(TouchEmulation == false) return false; //pc or other simulated touches
		if (Input.touchCount > 0)// touch
		{
			for(int u = 0; u < Input.touchCount; u++)
			{
				if (u > IncludedTouchCount) break; //maximum number of touches
				touch = Input.touches[u];
				lastTouchPos = touch.position; //mandatory position
				switch(touch.phase)
				{
				case TouchPhase.Began : // first touches on the screen
					// Touch double taps come from the platform's tapCount instead of the timed
					// test used for the mouse.
					isDoubleClick = touch.tapCount > 1;
					BeganMonitor(InputType.Touch, touch.position, touch.fingerId);
					InputMoveMonitor(InputType.Touch, touch.position, touch.fingerId);
					break;
					
				case TouchPhase.Ended :
					// Raycasting before EndedMonitor makes detectedCollider reflect the lift-off
					// point, which EndedMonitor compares with the pressed collider.
					InputMoveMonitor (InputType.Touch, touch.position, touch.fingerId);
					EndedMonitor(InputType.Touch, touch.position, touch.fingerId);
					break;
					
				case TouchPhase.Moved :
					InputMoveMonitor (InputType.Touch, touch.position, touch.fingerId);
					break;
					
				case TouchPhase.Canceled :
					InputMoveMonitor (InputType.Touch, touch.position, touch.fingerId);
					EndedMonitor (InputType.Touch, touch.position, touch.fingerId);
					break;
					
				case TouchPhase.Stationary :
					// Stationary fingers still raycast every frame, so focus tracks objects that
					// move under a resting finger.
					InputMoveMonitor (InputType.Touch, touch.position, touch.fingerId);
					break;
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Flips between mouse-only and touch-only handling. InputAutoDetector runs right after it in
	/// the same LateUpdate and can set both flags again.
	/// </summary>
	private void ToggleEmulation()
	{
		if (MouseEmulation) {
			MouseEmulation = false;
			TouchEmulation = true;
		} else {
			MouseEmulation = true;
			TouchEmulation = false;
		}
	}
	
	/// <summary>
	/// Stores the mode in the static detectedInput, which all instances share. None, Mouse and
	/// Gamepad run only the mouse monitor, and Touch runs only the touch monitor. The cursor is
	/// hidden in every mode except Gamepad, where it shows a sprite.
	/// </summary>
	private void SetInputDetected(InputType input)
	{
		detectedInput = input;
		switch (input) {
		case InputType.None:
			MouseEmulation = true;
			TouchEmulation = false;
			if (CursorScript.Instance != null)
				CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
			break;
		case InputType.Mouse:
			MouseEmulation = true;
			TouchEmulation = false;
			if (CursorScript.Instance != null)
				CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
			break;
		case InputType.Touch:
			MouseEmulation = false;
			TouchEmulation = true;
			if (CursorScript.Instance != null)
				CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
			break;
		case InputType.Gamepad:
			MouseEmulation = true;
			TouchEmulation = false;
			if(CursorScript.Instance != null)
				CursorScript.Instance.mode = CursorScript.CursorMode.Sprite;
			break;
		}
	}
	
	/// <summary>
	/// Later checks override earlier ones. In Touch mode the flags are reapplied every frame, any
	/// key press selects Gamepad, and a touch in the same frame then selects Touch, so touch wins.
	/// No case handles Gamepad, so from there only a touch changes the mode.
	/// </summary>
	private void InputAutoDetector()
	{
		switch (detectedInput) {
		case InputType.Mouse:
			if (Input.touchCount > 0)
				SetInputDetected (InputType.Touch);
			break;
		case InputType.None:
			if (Input.touchCount > 0)
				SetInputDetected (InputType.Touch);
			else if (Input.touchCount == 0) {
				if (Input.GetMouseButton (0) || Input.GetMouseButton (1))
					SetInputDetected (InputType.Mouse);
			}
			if (Input.anyKeyDown)
				SetInputDetected (InputType.Gamepad);
			break;
		case InputType.Touch:
			SetInputDetected (InputType.Touch);
			break;
		}
		if (Input.anyKeyDown) {
			SetInputDetected (InputType.Gamepad);
		}
		if (Input.touchCount > 0)
			SetInputDetected (InputType.Touch);
	}

	/// <summary>
	/// Update instance in LateUpdate.
	/// Raycast touches (maximum 5 fingers - for testing);
	/// Raycast for mouse input simulating touches.
	/// </summary>
	private void LateUpdate()
	{
		if(AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.F1))
		{
			ToggleEmulation();
		}
		
		InputAutoDetector();
		// Touch has priority: the mouse monitor runs only in frames where the touch monitor
		// handled nothing.
		if (!RaycastTouchMonitor())
			RaycastMouseMonitor();
	}
	
	/// <summary>
	/// Repairs some conflicting settings in the CameraData.
	/// </summary>
	/// <param name="camData">Cam data.</param>
	public static void RepairCameraData(CameraData[] camData)
	{
		if(camData == null || camData.Length == 0) return;
		// Clears the Wall and AutoEnter bits from every layer mask in place, so rays pass through
		// those layers; for example, a mask holding Default and Wall keeps only Default.
		for( int v=0; v<camData.Length; v++)
		{
			for(int u = 0; u < camData[v].layerData.Length; u++)
			{
				//ignore layers wall and auto enter in broadcasting
				camData[v].layerData[u].layerMask = camData[v].layerData[u].layerMask & ~ (1 << GlobalLayers.Wall | 1 << GlobalLayers.AutoEnter);
			}
		}
	}

	/// <summary>
	/// For other scripts. 
	/// </summary>
	/// <param name="broadcastCollider"></param>
	/// <returns></returns>
	public bool HasFocus (BroadcastCollider broadcastCollider)
	{
		// Linear scan over every input's entry. Returns true when the collider holds hover focus
		// or a press for any input.
		foreach (KeyValuePair<int, BroadcastCollider> pair in detectedColliderDict)
		{
			if(pair.Value == broadcastCollider)
				return true;
		}
		return false;
	}
}
