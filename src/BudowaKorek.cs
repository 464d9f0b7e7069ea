/*
 * Lets the player move one of two plugs between the sockets held by BudowaKorki, either by
 * dragging it or by a short click that sends it along a curved path. AdventureItem_Drag records
 * the grab offset and, once the pointer has moved far enough, frees the plug's socket and
 * recomputes water flow. While the drag lasts, Update either follows the pointer or snaps toward a
 * nearby free socket. Release either seats the plug at once or hands it to the CurvePathMover,
 * whose end-waypoint event finishes the move. Every completed placement ends in main.KorekOnPlace,
 * which stores the socket index in the korekState array shared by both plugs.
 */
using UnityEngine;

public class BudowaKorek : AdventureItem
{
	/// <summary>
	/// dragStart counts frames from the press, and isDrag turns true once the press has lasted long
	/// enough to count as a drag rather than a click.
	/// </summary>
	private bool dragStart;
	private bool isDrag;
	private float dragCounter;

	public BudowaKorki main;
	public NPCHeadController lookAt;
	public GameObject rotateTarget;
	public Transform defaultPos;
	public int _id;

	public MaterialRenderQueue renderQeue;

	public CurvePathMover pathMover;
	public CurvePaths path;

	/// <summary>
	/// Index of the other plug in main.korekState, set in OnBeforeEnter, which assumes _id is 0 or
	/// 1.
	/// </summary>
	private int secondId;

	bool isAttached = false;
	bool wasAttached = false;
	/// <summary>
	/// Socket snapped to while dragging, or -1 when free; also the starting point of the click
	/// cycle in Move.
	/// </summary>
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
	/// <summary>
	/// canAttachLast stays false until the pointer is more than 0.6 units from the socket just
	/// left, so the plug is not snapped straight back into it; lastId holds that socket and is also
	/// the target of path flights.
	/// </summary>
	private bool canAttachLast;
	private int lastId;

	public bool IsMoving
	{
		get
		{
			return isMoving;
		}
	}

	public override int OnBeforeEnter(bool play)
	{
		if (_id == 0)
		{
			secondId = 1;
		}
		else
		{
			secondId = 0;
		}
		return -1;
	}

	public int GetSocketID()
	{
		return socketId;
	}

	public override void Update()
	{
		if (dragStart){
			// Counts frames, not time: on the 15th Update after the press the counter passes 14
			// and the press becomes a drag.
			dragCounter+= 1f;
			if (dragCounter > 14f){
				dragCounter = 0f;
				dragStart = false;
				isDrag = true;
			}
		}
		if(isMoving){
			if(_dragging){
				isAttached = false;
				socketId = -1;
				// Takes the first socket within 0.5 units of the pointer, comparing x and y only,
				// and skips the socket the other plug occupies.
				for( int i = 0; i < main.korekSocket.Length; i++)
				{
					
					if(canAttachLast == false && lastId == i){
						continue;
					}
					if(Vector2.Distance(_targetPosition, main.korekSocket[i].position) < 0.5f && i != main.korekState[secondId]){	
						// Entering snap range plays ghost once, and leaving it plays show, so the
						// pair toggles the plug's look.
						if(wasAttached == false)
						{
							PlayGhostAnimation();
						}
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
						PlayShowAnimation();
						wasAttached = false;
					}
					// Free movement eases toward the pointer and the default pose at rate 8, while
					// a snapped plug is pulled into its socket at rate 16.
					transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 8);
					transform.rotation = Quaternion.Lerp(transform.rotation, defaultPos.rotation, Time.deltaTime * 8);
					transform.localScale = Vector3.Lerp(transform.localScale, defaultPos.localScale, Time.deltaTime * 8);
				}
				else
				{
					transform.position = Vector3.Lerp(transform.position, main.korekSocket[socketId].position, Time.deltaTime * 16);
					transform.rotation = Quaternion.Lerp(transform.rotation, main.korekSocket[socketId].rotation,  Time.deltaTime * 16);
					transform.localScale = Vector3.Lerp(transform.localScale, main.korekSocket[socketId].localScale, Time.deltaTime * 16);
				}
				
			}
		}
		if(isAproaching){
			// While pathMover.index is below 1, rotation and scale blend from the take-off pose to
			// the target socket by pathMover.procent. The speed multiplier ramps from 0.005 to
			// 0.05 over the first quarter because Mathf.Lerp clamps procent*4 at 1, so procent
			// 0.125 gives 0.0275.
			if(pathMover.index < 1){
				transform.rotation = Quaternion.Lerp(startRotation, main.korekSocket[lastId].rotation,  pathMover.procent);
				transform.localScale = Vector3.Lerp(startScale, main.korekSocket[lastId].localScale,  pathMover.procent);
				pathMover.speedMult = Mathf.Lerp(0.005f, 0.05f, pathMover.procent * 4);
			}
		}
	}

	void Move()
	{
		// Past the end of the array it restarts at socketId 1 with lastId 0; otherwise lastId is
		// one below the new socketId, and SetOnPath flies to that socket.
		socketId ++;
		if(socketId > main.korekSocket.Length)
		{
			socketId = 1;
			lastId = 0;
		}else{
			lastId = socketId > 0 ? socketId - 1 : 0;
		}
		int id;
		if(_id == 0)
		{
			id = 1;
		}
		else
		{
			id = 0;
		}
		// If the other plug reports the same socketId, Move steps again.
		if(main.korekState[id] == lastId){
			Move();
		}else{
			SetOnPath();
		}
	}

	/// <summary>
	/// Builds a three-point curve from the current position to socket lastId, with the middle point
	/// 0.1 left of and 0.6 below the target. The speed starts at 0 and Update ramps it while
	/// isAproaching holds.
	/// </summary>
	void SetOnPath()
	{
		renderQeue.ChangeRenderQueue(601);
		isAproaching = true;
		startRotation = transform.rotation;
		startScale = transform.localScale;
		path.waypoints[0].transform.position = transform.position;
		path.waypoints[2].transform.position = main.korekSocket[lastId].position;
		Vector3 loc = main.korekSocket[lastId].position;
		loc.x -= 0.1f;
		loc.y -= 0.6f;
		path.waypoints[1].transform.position = loc;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add(path);
		path.waypoints[2].operations.ExecuteOperation += WaitPointReached;
	}

	void WaitPointReached(){
		renderQeue.ChangeRenderQueue(600);
		// The handler removes itself when it fires, so each flight adds exactly one subscription.
		path.waypoints[2].operations.ExecuteOperation -= WaitPointReached;
		isAproaching = false;
		main.KorekOnPlace(_id, lastId, main.dziuraId[lastId]);
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isMoving = false;
	}
		
	void PlayGhostAnimation()
	{
		// Switching clips mid-play starts the new clip at 1 minus the old clip's normalized time,
		// so ghost at 0.3 starts show at 0.7; Sample applies that pose at once.
		if(!GetComponent<Animation>().IsPlaying("ghost")){
			if(GetComponent<Animation>().IsPlaying("show")){
				float normTime = GetComponent<Animation>()["show"].normalizedTime;
				GetComponent<Animation>().Play("ghost", PlayMode.StopAll);
				GetComponent<Animation>()["ghost"].normalizedTime = 1f - normTime;
				GetComponent<Animation>().Sample();
				
			}else{
				GetComponent<Animation>().Play("ghost");
			}				
		}		
	}


	void PlayShowAnimation()
	{
		if(!GetComponent<Animation>().IsPlaying("show")){
			if(GetComponent<Animation>().IsPlaying("ghost")){
				float normTime = GetComponent<Animation>()["ghost"].normalizedTime;
				GetComponent<Animation>().Play("show", PlayMode.StopAll);
				GetComponent<Animation>()["show"].normalizedTime = 1f - normTime;
				GetComponent<Animation>().Sample();
				
			}else{
				GetComponent<Animation>().Play("show");
			}				
		}		
	}
	public override void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == (InputPhase.InputBegan))
		{
			// A press acts only while the scene refuses direct dragging and allows a cutscene, and
			// only on the bike does it arm _startDragging for the next drag callback.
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
				if(_dragging){
					// A release before the frame threshold counts as a click and runs Move.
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
						// Released within snap range, the plug is set exactly on the socket and
						// reported as placed; otherwise it flies back to the socket it left.
						if (isAttached)
						{
							transform.position = main.korekSocket[socketId].position;
							transform.rotation = main.korekSocket[socketId].rotation;
							transform.localScale = main.korekSocket[socketId].localScale;
							PlayShowAnimation();
							main.KorekOnPlace(_id, socketId, main.dziuraId[socketId]);
							renderQeue.ChangeRenderQueue(600);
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
						// Reached when the pointer never moved 0.35 units, so the plug never left
						// its socket and only hint and cutscene state are restored.
						AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
						CutsceneManager.Instance.cutscenesBlockCursor = true;
						renderQeue.ChangeRenderQueue(600);
						if(!main.IsMoving){
							if(main.scene.CanViolettDragg == false)
							{
								main.scene.CurrentHero.NPCController.Stop(false);
								CutsceneManager.Instance.StopCutscene();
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
	}

	public override void AdventureItem_Drag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if (_startDragging)
		{
			// The grab offset keeps the plug at its distance from the pointer instead of jumping
			// its pivot to it.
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
			if(Vector2.Distance(_targetPosition ,transform.position) > 0.35f && isMoving == false && main.scene.CanViolettDragg){
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/korek");
				isMoving = true;
				canAttachLast = false;
				lookAt.SetTarget(transform);
				renderQeue.ChangeRenderQueue(602);
				lastId = main.korekState[_id];
				// 99 marks the plug as off every socket, so the other plug's snap check excludes
				// no real socket; water flow is then recomputed for the hole just vacated.
				main.korekState[_id] = 99;
				main.scene.CalculateWaterFlow(string.Empty, main.dziuraId[lastId]);
			}
			if(isMoving == true && Vector2.Distance(_targetPosition ,main.korekSocket[lastId].position) > 0.6f && canAttachLast == false){
				canAttachLast = true;
			}
		}
	}
}
