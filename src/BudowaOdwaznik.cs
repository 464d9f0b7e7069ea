/*
 * Lets the player move one of several weights between the kranSocket sockets of BudowaUchwyty, by
 * dragging it or by clicking to send it to the next free socket. During a drag, Update follows the
 * pointer or snaps to sockets, and during path flights it paces the speed. A click runs Move,
 * which picks the next socket no other weight holds, then MoveNext, which takes the weight off its
 * old socket and flies it there. A drag frees the socket as soon as the weight starts moving, and
 * completion, by drop or at the end of a flight, reports OdwaznikOnPlace to main.
 */
using UnityEngine;

public class BudowaOdwaznik : AdventureItem
{
	/// <summary>
	/// dragStart counts frames from the press, and here a press counts as a drag from the 18th
	/// frame.
	/// </summary>
	private bool dragStart;
	private bool isDrag;
	private float dragCounter;

	public BudowaUchwyty main;
	public NPCHeadController lookAt;
	public GameObject rotateTarget;
	public Transform defaultPos;
	public int _id;

	public CurvePathMover pathMover;
	public CurvePaths path;
	public MaterialRenderQueue renderQeue;

	private bool isAttached;
	private bool wasAttached;
	public int socketId;
	float lerpTime = 0f;
	Quaternion startRotation;
	Vector3 startScale;

	private bool _startDragging;
	private bool _dragging;
	private bool isMoving;
	private bool isAproaching;
	private Vector3 _delta;
	private Vector3 _targetPosition;
	private bool isCursorLocked;
	private bool canAttachLast;
	/// <summary>
	/// Socket the weight was taken from or is flying to, rewritten by SetOnPath, MoveNext and the
	/// drop handler.
	/// </summary>
	public int lastId;

	public bool IsMoving
	{
		get
		{
			return isMoving;
		}
		set
		{
			isMoving = value;
		}
	}
	public override int OnBeforeEnter(bool play)
	{
		return -1;
	}

	public int GetSocketID()
	{
		return socketId;
	}


	public override void Update()
	{
		if (dragStart){
			dragCounter+= 1f;
			if (dragCounter > 17f){
				dragCounter = 0f;
				dragStart = false;
				isDrag = true;
			}
		}
		if(isMoving){
			if(_dragging){
				isAttached = false;
				socketId = -1;
				// The snap search skips only the socket just left, until canAttachLast opens, and
				// not sockets held by other weights.
				for( int i = 0; i < main.kranSocket.Length; i++)
				{
					if(canAttachLast == false && lastId == i){
						continue;
					}
					if(Vector2.Distance(_targetPosition, main.kranSocket[i].position) < 0.5f){
						isAttached = true;
						wasAttached = true;
						socketId = i;
						break;
					}
				}
				if (isAttached == false)
				{
					if(wasAttached == true){
						socketId = -1;
						wasAttached = false;
					}
					transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 8);
					transform.rotation = Quaternion.Lerp(transform.rotation, defaultPos.rotation, Time.deltaTime * 8);
					transform.localScale = Vector3.Lerp(transform.localScale, defaultPos.localScale, Time.deltaTime * 8);
				}
				else
				{
					transform.position = Vector3.Lerp(transform.position, main.kranSocket[socketId].position, Time.deltaTime * 16);
					transform.rotation = Quaternion.Lerp(transform.rotation, main.kranSocket[socketId].rotation,  Time.deltaTime * 16);
					transform.localScale = Vector3.Lerp(transform.localScale, main.kranSocket[socketId].localScale, Time.deltaTime * 16);
				}
			}
		}
		if(isAproaching){
			if(pathMover.index < 1){
				transform.rotation = Quaternion.Lerp(startRotation, main.kranSocket[lastId].rotation,  pathMover.procent);
				// Scale is left to the show animation while it plays.
				if(!GetComponent<Animation>().IsPlaying("show")){
					transform.localScale = Vector3.Lerp(startScale, main.kranSocket[lastId].localScale,  pathMover.procent);
				}
				// On the first segment, speed ramps from 0.005 to 0.04 up to procent 0.25 and then
				// holds. From 0.5 it eases from 0.04 to 0.01 with t = procent*4 - 3, which
				// Mathf.Lerp clamps to 0 until 0.75, so procent 0.875 gives 0.025. After that
				// segment it falls from 0.01 to 0.001.
				if(pathMover.procent <= 0.25f){
					pathMover.speedMult = Mathf.Lerp(0.005f, 0.04f, pathMover.procent * 4);
				}
				if(pathMover.procent >= 0.5f){
					pathMover.speedMult = Mathf.Lerp(0.04f, 0.01f, pathMover.procent * 4 - 3);
				}
				
			}else
			{
				pathMover.speedMult = Mathf.Lerp(0.01f, 0.001f, pathMover.procent);
			}
		}
	}

	void Move()
	{
		Debug.Log("MOVE!!!!!!!!!!!");
		socketId ++;
		// Wraps past the last socket to 0.
		if(socketId >= main.kranSocket.Length)
		{
			socketId = 0;
		}
		bool onOdwaznik = false;
		// If another weight, matched by _id, sits on the chosen socket, Move recurses to try the
		// next one and breaks. MoveNext then runs only once, from the innermost call.
		for(int i = 0; i < main.odwaznik.Length; i++)
		{
			if(main.odwaznik[i].GetComponent<BudowaOdwaznik>()._id != this._id)
			{
				if(main.odwaznik[i].GetComponent<BudowaOdwaznik>().socketId == socketId){
					onOdwaznik = true;
					Move();
					break;
				}
			}
		}
		if(onOdwaznik == false)
		{
			MoveNext();
		}
	}

	/// <summary>
	/// With onViolett, the return target is re-read from odwaznikState; otherwise the weight flies
	/// back to lastId as the drag set it.
	/// </summary>
	public void SetOnPath(bool onViolett = false)
	{
		renderQeue.ChangeRenderQueue(601);
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isAproaching = true;
		// AllowCutscene stays false for the whole flight and is restored by the waypoint handler.
		main.scene.AllowCutscene = false;
		if(onViolett){
			lastId = main.odwaznikState[_id];
		}
		startScale = transform.localScale;
		startRotation = transform.rotation;
		path.waypoints[0].transform.position = transform.position;
		path.waypoints[2].transform.position = main.kranSocket[lastId].position;
		Vector3 loc = main.kranSocket[lastId].position;
		loc.x -= 0.05f;
		loc.y -= 0.3f;
		path.waypoints[1].transform.position = loc;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add(path);
		path.waypoints[2].operations.ExecuteOperation += WaitPointReached;
	}

	public void MoveNext(bool onViolett = false)
	{
		// Takes the weight off lastId before lastId is overwritten with the new socket; reversing
		// these steps would report the wrong socket.
		main.OdwaznikTakeOff(_id, lastId, main.ruryId[lastId]);
		renderQeue.ChangeRenderQueue(601);
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isAproaching = true;
		main.scene.AllowCutscene = false;
		lastId = socketId;
		startScale = transform.localScale;
		startRotation = transform.rotation;
		path.waypoints[0].transform.position = transform.position;
		path.waypoints[2].transform.position = main.kranSocket[socketId].position;
		Vector3 loc = main.kranSocket[socketId].position;
		loc.x -= 0.05f;
		loc.y -= 0.3f;
		path.waypoints[1].transform.position = loc;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add(path);
		path.waypoints[2].operations.ExecuteOperation += WaitPointMoveReached;
	}

	void WaitPointMoveReached(){
		// Each handler unsubscribes itself, so a finished flight leaves no handler behind.
		path.waypoints[2].operations.ExecuteOperation -= WaitPointMoveReached;
		renderQeue.ChangeRenderQueue(600);
		isAproaching = false;
		// Falls back to lastId when socketId was cleared to -1, so the cleared value is not passed
		// on.
		if(socketId == -1)
		{
			socketId = lastId;
		}
		main.OdwaznikOnPlace(_id, socketId, main.ruryId[socketId]);
		main.scene.AllowCutscene = true;
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isMoving = false;
	}

	void WaitPointReached(){
		path.waypoints[2].operations.ExecuteOperation -= WaitPointReached;
		renderQeue.ChangeRenderQueue(600);
		isAproaching = false;
		main.OdwaznikOnPlace(_id, lastId, main.ruryId[lastId]);
		main.scene.AllowCutscene = true;
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isMoving = false;
	}

	public override void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == (InputPhase.InputBegan))
		{
			if(!main.scene.CanViolettDragg)
			{
				if (main.scene.CanPlayCutscene)
				{
					dragStart = true;
					dragCounter = 0f;
					isDrag = false;
					if (main.scene.IsViolettOnBike)
					{
						_startDragging = true;
						CutsceneManager.Instance.cutscenesBlockCursor = false;
						CutsceneManager.Instance.PlayCutscene(14);	
					}else{
						CutsceneManager.Instance.PlayCutscene(71);
					}
				}
			}
		}
		if(inputPhase == InputPhase.InputEnded){
			if(main.scene.IsViolettOnBike == true){
				// Release is not gated on _dragging, so any release on the bike before the frame
				// threshold runs Move, unless the weight already left its socket in a drag.
				if(!isDrag && !isMoving){
					Move();
				}
				dragStart = false;
				dragCounter = 0f;
				isDrag = false;
				if (isCursorLocked)
				{
					isCursorLocked = false;
					CursorScript.Instance.UnlockCursor();
				}
				if (isMoving)
				{
					CutsceneManager.Instance.cutscenesBlockCursor = true;
					if (isAttached)
					{
						// A drop inside snap range seats the weight exactly and reports it, and
						// lastId becomes the new socket.
						transform.position = main.kranSocket[socketId].position;
						transform.rotation = main.kranSocket[socketId].rotation;
						transform.localScale = main.kranSocket[socketId].localScale;
						main.OdwaznikOnPlace(_id, socketId, main.ruryId[socketId]);
						renderQeue.ChangeRenderQueue(600);
						lastId = socketId;
						Debug.Log(socketId);
						isMoving = false;
					}
					else
					{
						SetOnPath();
					}
					lookAt.SetTarget(null);
				}
				else
				{
					// The weight never moved 0.35 units, so only the hint, render queue and
					// cutscene state are restored.
					AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
					CutsceneManager.Instance.cutscenesBlockCursor = true;
					renderQeue.ChangeRenderQueue(600);
					if(!main.IsMoving){
						if(main.scene.CanViolettDragg == false)
						{
							
							CutsceneManager.Instance.StopCutscene(14);
						}else{
							CutsceneManager.Instance.QueueCutscene(15);
						}
					}else{
						CutsceneManager.Instance.QueueCutscene(15);
					}
				}
				isAttached = false;
				wasAttached = false;	
				_dragging = false;
			}
		}
	}

	public override void AdventureItem_Drag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if (_startDragging)
		{
			_delta = position - base.transform.position;
			_startDragging = false;
			_dragging = true;
			isMoving = false;
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			isCursorLocked = true;
		}
		if (_dragging)
		{
			_targetPosition = position - _delta;
			// Once the pointer is more than 0.35 units away and the scene allows dragging, the
			// weight leaves its socket. The drag pose crossfades in over 0.3 s, 50 marks its state
			// as off every socket, and OdwaznikTakeOff runs for the socket left.
			if(Vector2.Distance(_targetPosition ,transform.position) > 0.35f && isMoving == false && main.scene.CanViolettDragg){
				isMoving = true;
				canAttachLast = false;
				GetComponent<Animation>().CrossFade("idle_dragg", 0.3f);
				lookAt.SetTarget(transform);
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/odwaznik");
				lastId = main.odwaznikState[_id];
				main.odwaznikState[_id] = 50;
				main.OdwaznikTakeOff(_id, lastId, main.ruryId[lastId]);
				renderQeue.ChangeRenderQueue(602);
			}
			// canAttachLast opens once the pointer is 0.6 units from the socket left, letting the
			// weight snap back into it.
			if(isMoving == true && Vector2.Distance(_targetPosition ,main.kranSocket[lastId].position) > 0.6f && canAttachLast == false){
				canAttachLast = true;
			}
		}
	}
}
