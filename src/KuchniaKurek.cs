/*
 * A draggable tap that sits in one of the positionSocket sockets; the chosen socket is stored in
 * variable 30197 and restored on scene entry. A press plays cutscene 165. AdventureItem_Drag
 * records the grab offset and starts moving once the pointer is pulled 1.28 units away while
 * canDragg is set. Update then snaps the tap toward any socket within 2.4 units, or trails the
 * pointer. On release, an attached tap is fixed in place and saved; otherwise it flies along a
 * two-waypoint curve path to socket lastId, and WaitPointReached saves it. Plain clicks alternate
 * between a socket cutscene and moving to the other socket.
 */
using UnityEngine;

public class KuchniaKurek : AdventureItem {

	public Transform[] positionSocket;

	public NPCHeadController lookAt;

	public int _id;
	public CurvePathMover pathMover;
	public CurvePaths path;

	bool isAttached;
	bool wasAttached;

	int socketId;
	float lerpTime;

	bool _startDragging;
	bool _dragging;
	bool isMoving;
	bool isAproaching;
	Vector3 _delta;
	Vector3 _targetPosition;
	bool isCursorLocked;

	int clickCount;

	public bool IsMoving {
		get {
			return isMoving;
		}
	}

	public MaterialRenderQueue renderQueue;

	Quaternion startRotation;

	public override int OnBeforeEnter(bool play) {
		// The stored value is used directly as an index, so it must lie within positionSocket.
		socketId = AdventureManager.Instance.GetVariable (30197);
		transform.position = positionSocket[socketId].transform.position;
		transform.rotation = positionSocket[socketId].transform.rotation;
		return -1;
	}

	bool canAttachLast;
	int lastId;

	public AdventureScene advScene;

	public override void Update() {
		if (isMoving && _dragging) {
			isAttached = false;
			socketId = -1;
			
			transform.LookAt (Camera.main.GetComponent<Camera>().transform);
			
			for (int i = 0; i < positionSocket.Length; i++) {
				
				// The socket the drag started from is skipped until canAttachLast is set.
				// AdventureItem_Drag sets it once the pointer is more than 2.4 units from that
				// socket, so the tap does not snap straight back.
				if (!canAttachLast && lastId == i) continue;
				
				// Vector2.Distance drops z, so snapping compares only x and y.
				if (Vector2.Distance(_targetPosition, positionSocket[i].position) < 2.4f) {
					isAttached = true;
					wasAttached = true;
					socketId = i;
					break;
				}
			}
			
			if (!isAttached) {
				if (wasAttached) {
					socketId = -1;
					wasAttached = false;
				}
				transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 10f);
			} else {
				clickCount = 0;
				if (Vector3.Distance (transform.position, positionSocket[0].position) < 1f) {
					lastId = 1;
				} else {
					lastId = 0;
				}

				transform.position = Vector3.Lerp(transform.position, positionSocket[socketId].position, Time.deltaTime * 16f);
				transform.rotation = Quaternion.Lerp(transform.rotation, positionSocket[socketId].rotation, Time.deltaTime * 16f);
			}
		}

		// On the path's first segment, rotation eases from startRotation to the target socket by
		// pathMover.procent. Speed ramps from 0.0224 to 0.192 and reaches full speed at procent
		// 1/6, because Mathf.Lerp clamps.
		if (isAproaching) {
			if (pathMover.index < 1) {
				transform.rotation = Quaternion.Lerp(startRotation, positionSocket[lastId].rotation, pathMover.procent);
				pathMover.speedMult = Mathf.Lerp(0.0224f, 0.192f, pathMover.procent * 6);
			}
		}
	}

	void SetOnPath() {
		// Reuses the two waypoints: the first is placed at the tap, the second at the target
		// socket. speedMult starts at 0 for Update to ramp. Cutscenes stay blocked until
		// WaitPointReached.
		isAproaching = true;
		advScene.AllowCutscene = false;
		startRotation = transform.rotation;
		path.waypoints [0].transform.position = transform.position;
		path.waypoints [1].transform.position = positionSocket [lastId].position;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add (path);

		path.waypoints [1].operations.ExecuteOperation += WaitPointReached;
	}

	void MoveTo (int slotId) {
		isAproaching = true;
		advScene.AllowCutscene = false;
		startRotation = transform.rotation;
		path.waypoints [0].transform.position = transform.position;
		path.waypoints [1].transform.position = positionSocket [slotId].position;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add (path);
		
		path.waypoints [1].operations.ExecuteOperation += WaitPointReached;
	}

	/// <summary>
	/// Removes the handler added by SetOnPath or MoveTo, so it runs once per trip. MoveTo is always
	/// given lastId, so saving lastId stores the socket actually reached.
	/// </summary>
	void WaitPointReached() {
		advScene.AllowCutscene = true;
		path.waypoints [1].operations.ExecuteOperation -= WaitPointReached;
		
		isAproaching = false;
		socketId = lastId;
		CutsceneManager.Instance.cutscenesBlockCursor = false;
		AdventureManager.Instance.SetVariable (30197, socketId);
		CutsceneManager.Instance.PlayCutscene (166);
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/kurek_mocowanie");
		isMoving = false;
	}

	int currId;
	bool canDragg;

	public override void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		if (inputPhase == InputPhase.InputBegan ) {
			if (advScene.CanPlayCutscene) {
				_startDragging = true;
				CutsceneManager.Instance.cutscenesBlockCursor = true;
				CutsceneManager.Instance.PlayCutscene (165);
			}
		}

		if (inputPhase == InputPhase.InputEnded && _dragging) {
			if (isCursorLocked) {
				isCursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			if (isMoving) {
				if (isAttached) {
					transform.position = positionSocket [socketId].position;
					transform.rotation = positionSocket [socketId].rotation;
					CutsceneManager.Instance.cutscenesBlockCursor = false;
					AdventureManager.Instance.SetVariable (30197, socketId);
					CutsceneManager.Instance.PlayCutscene (166);
					SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/kurek_mocowanie");
					isMoving = false;
				} else {
					SetOnPath ();
				}
			} else {
				CutsceneManager.Instance.cutscenesBlockCursor = false;
				AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
				
				// clickCount cycles 1, 2, 1, 2. The first click plays cutscene 167 or 168 for the
				// current socket, or queues it while canDragg is false. The second click moves the
				// tap. Snapping during a drag resets the count to 0.
				clickCount ++;
				if (clickCount > 2) clickCount = 1;

				if (clickCount == 1) {
					if (canDragg) {
						if (socketId == 0) CutsceneManager.Instance.PlayCutscene (167);
						if (socketId == 1) CutsceneManager.Instance.PlayCutscene (168);
					} else {
						if (socketId == 0) CutsceneManager.Instance.QueueCutscene (167);
						if (socketId == 1) CutsceneManager.Instance.QueueCutscene (168);
					}
				} else {
					int oldSocketId = lastId;
					// Targets socket 1 when the tap is within 1 unit of socket 0, and socket 0
					// otherwise.
					if (Vector3.Distance (transform.position, positionSocket[0].position) < 1f) {
						lastId = 1;
					} else {
						lastId = 0;
					}
					MoveTo (lastId);
				}
			}
				// Every release clears the drag state, including canDragg, so CanDragg must enable
				// it again before the next drag can move the tap.
				isAttached = false;
				wasAttached = false;
				canDragg = false;
				_dragging = false;
				isMoving = false;
		}
	}

	public override void AdventureItem_Drag( Vector3 position, BroadcastCollider broadcastCollider) {
		if (_startDragging)
		{
			// Keeping the grab offset stops the tap's origin from jumping onto the pointer.
			_delta = position - this.transform.position;
			_startDragging = false;
			_dragging = true;
			isMoving = false;
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab );
			isCursorLocked = true;
		}

		if (_dragging) {
			_targetPosition = position - _delta;
			// Moves under 1.28 units stay a click. Past that, the tap starts moving, is drawn at
			// render queue 600, and remembers its starting socket in lastId.
			if (Vector2.Distance (_targetPosition, transform.position) > 1.28f && !isMoving && canDragg) {
				renderQueue.ChangeRenderQueue(600);
				isMoving = true;
				canAttachLast = false;
				lookAt.SetTarget(transform);
				lastId = socketId;
			}

			if (isMoving && Vector2.Distance(_targetPosition, positionSocket[lastId].position) > 2.4f && !canAttachLast) {
				canAttachLast = true;
			}
		}
	}

	public void CanDragg(string s, int p) {
		if (p == 0) canDragg = false;
		if (p == 1) canDragg = true;
	}
}
