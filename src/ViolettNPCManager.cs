/*
 * Lets the player move a ladder between fixed sockets in two ways: hold then drag a see-through
 * ghost copy, or tap to step through the sockets until one is accepted. BroadcastCollider events
 * hooked in Start reach OnInput and OnDrag, which set the flags that Update turns into ghost
 * movement and snapping. A socket is accepted only when three tests pass: it lies within 0.15 ×
 * dragMod of the target point, it is not the ladder's current socket, and posible lists it for
 * controller.Violett_Position. LadderMove then plays a socket-to-socket clip, and LadderOnPlace,
 * timed from Update, commits the new socket to controller and to game variable 30410.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ViolettNPCManager : AdventureItem 
{
	/// <summary>
	/// Socket index walked by the tap path in TryToMove; it is separate from
	/// controller.ladderPosition and only changes while stepping.
	/// </summary>
	private int curPosLadder;
	/// <summary>
	/// Set on press; while it holds, Update counts frames and turns the press into a drag after
	/// more than 15.
	/// </summary>
	private bool canDrag = false;
    private bool drag = false;
	private bool isMoving;
	private float dragCounter;
	
	public NPCHeadController lookAt;
	public ControllerRury controller;
	public SwietlikTheFollower follower;
	public BroadcastCollider broadcastCollider;

	public GameObject ladder;
	public GameObject ghost;
	/// <summary>
	/// Socket ids index this array, name the ladder clips drabina_{from}_{to}, and are the values
	/// kept in controller.ladderPosition.
	/// </summary>
	public LadderSocket[] ladderSocket;
	/// <summary>
	/// Indexed by controller.Violett_Position; each entry lists the socket ids the ladder may move
	/// to from that position.
	/// </summary>
	public PosibleMoves[] posible;

	/// <summary>
	/// Scales both the 0.15 snapping radius and the 0.05 distance at which a drag starts showing
	/// the ghost.
	/// </summary>
	public float dragMod = 1f;

	/// <summary>
	/// Step direction for TryToMove, +1 or -1, reversed at either end of ladderSocket so stepping
	/// bounces back and forth.
	/// </summary>
	private int dir = 1;
	/// <summary>
	/// Socket chosen by the last snap, -1 when none; LadderMove and LadderOnPlace both read it, so
	/// it must not change until the ladder lands.
	/// </summary>
	private int socketId = -1;

	[System.Serializable]
	public class LadderSocket
	{
		public Transform socket;
	}

	[System.Serializable]
	public class PosibleMoves
	{
		public List<int> moves;
	}
	
	public Transform defaultPos;

	/// <summary>
	/// The ladder is parented to parent_2 while its move clip plays and back to parent_1 once it
	/// lands.
	/// </summary>
	public Transform parent_1;
	public Transform parent_2;
	void Start()
	{
        broadcastCollider.Input += OnInput;
        broadcastCollider.DragInput += OnDrag;
	}

	/// <summary>
	/// Rebuilds controller from game variables 30406 and 30410. The ladder is then set straight
	/// onto the socket in controller.ladderPosition, with no clip; returns -1.
	/// </summary>
	public override int OnBeforeEnter(bool play)
	{
		controller.Initialize(AdventureManager.Instance.GetVariable(30406), AdventureManager.Instance.GetVariable(30410));
		ladder.transform.position = ladderSocket[controller.ladderPosition].socket.position;
		ladder.transform.rotation = ladderSocket[controller.ladderPosition].socket.rotation;

		return -1;
	}

	/// <summary>
	/// Ignores both arguments and repeats OnBeforeEnter's controller initialization without moving
	/// the ladder.
	/// </summary>
	public void SetActiveWalkMesh(string s, int p)
	{
		controller.Initialize(AdventureManager.Instance.GetVariable(30406), AdventureManager.Instance.GetVariable(30410));
	}

	public void SetOnLadderHorizontal(string path, int id)
	{
		controller.SetPath(id);
	}

	/// <summary>
	/// Tap path: every 0.1 s it moves curPosLadder one socket and calls Move, stopping when Move
	/// accepts a socket; isMoving keeps a second run from overlapping. With four sockets, starting
	/// at 0 with dir 1, it tries 1, 2 and 3, then 2, 1 and 0.
	/// </summary>
	IEnumerator TryToMove()
	{


		if (isMoving)
		{
			yield break;
		}

		GameObject violett = GameObject.Find("Violett");

		if (violett != null)
		{
			Debug.Log(Vector3.Distance(violett.transform.position, ladderSocket[1].socket.position));
		}

		// From socket 0 stepping is refused unless Violett is within 20 units of socket 1.
		if (curPosLadder == 0)
		{
			if (Vector3.Distance(violett.transform.position, ladderSocket[1].socket.position) > 20)
			{
				yield break;
			}
		}


		isMoving = true;
		int steps = 0;

		do
		{
			canDragg = true;
			curPosLadder += dir;
			
			// Reaching the last index turns the walk back; reaching 0 or below clamps to 0 and
			// turns it forward.
			if (curPosLadder == ladderSocket.Length - 1)
				dir = -1;
			if (curPosLadder <= 0)
			{
				dir = 1;
				curPosLadder = 0;
			}
			
			yield return new WaitForSeconds(0.1f);
		} while (!Move(ladderSocket[curPosLadder].socket.position) && ++steps < ladderSocket.Length * 2);
		
		isMoving = false;
		
	}
	
	/// <summary>
	/// Each frame runs three independent stages: the hold counter, ghost tracking during a drag,
	/// and the landing countdown of a moving ladder.
	/// </summary>
	public override void Update () 
	{

	    // The B key starts the same stepping as a short tap.
	    if (Input.GetKeyDown(KeyCode.B))
		{
			StartCoroutine(TryToMove());
		}

		if (canDrag)
		{
			dragCounter += 1;
			// Counts frames, not time: at 60 fps, 16 frames (about 0.27 s) of holding switch to
			// drag mode and start showing the ghost.
			if (dragCounter > 15)
			{
				Debug.Log("COUNTER!!!");
				dragCounter = 0;
				canDrag = false;
				drag = true; 
				dragg = true;
				ghost.GetComponent<Animation>().Play("ghostShow");
			}
		}


		// While dragging, the ghost snaps to the first socket that passes the same three tests as
		// in Move; otherwise it eases toward the pointer and the default rotation.
		if (drag)
		{
			attached = false;
			socketId = -1;
			for (int i = 0; i < ladderSocket.Length; i++)
			{
				if (Vector2.Distance(targetPosition, ladderSocket[i].socket.position) < 0.15f * dragMod)
				{
					if (controller.ladderPosition != i)
					{
						if (posible[controller.Violett_Position].moves.Contains(i))
						{
							attached = true;
							socketId = i;
							ghost.transform.position = ladderSocket[i].socket.position;
							break;
						}
					}
				}
			}
			if (!attached)
			{
				Vector3 pos = targetPosition;
				// In the scene named rury the free ghost is held at depth 26 instead of the 2.2
				// given to targetPosition.
				if (SceneManager.GetActiveScene().name == "rury")
					pos.z = 26;
				// A factor of Time.deltaTime * 10 closes about a sixth of the gap per frame at 60
				// fps, so the ghost trails the pointer.
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, pos, Time.deltaTime * 10);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, defaultPos.rotation, Time.deltaTime * 8);
			}
			else
			{
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, ladderSocket[socketId].socket.rotation, Time.deltaTime * 8);
			}
		}
		
		// moveTime counts down from the clip length plus 0.5 s set in LadderMove; once it goes
		// negative the ladder is treated as landed.
		if (movingLadder)
		{
			moveTime -= Time.deltaTime;
			if (moveTime < 0)
			{
				LadderOnPlace();
			}
		}
	}
	
	private bool movingLadder;
	private bool attached;
	private float moveTime;
	
	/// <summary>
	/// Tap attempt: shows the ghost at socket curPosLadder and runs the drag's snapping tests on
	/// position. It then starts hiding the ghost; an accepted socket starts LadderMove and returns
	/// true, otherwise the look target is cleared and false tells TryToMove to keep stepping.
	/// </summary>
	private bool Move(Vector3 position)
	{
		targetPosition = position;
		// Uses the same depth as OnDrag; the distance checks use Vector2 and ignore z.
		targetPosition.z = 2.2f;
		ghost.GetComponent<MeshRenderer>().enabled = false;
		if (Vector2.Distance(targetPosition, ladder.transform.position) > 0.05f * dragMod)
		{
			ghost.SetActive(true);
			ghost.GetComponent<Animation>().Play("ghostShow");
			ghost.GetComponent<Animation>().Sample();
			lookAt.SetTarget(ghost.transform, false);
		}
		ghost.transform.position = ladderSocket[curPosLadder].socket.position;
		ghost.transform.rotation = ladderSocket[curPosLadder].socket.rotation;
		
		canDragg = true;
		
		for (int i = 0; i < ladderSocket.Length; i++)
		{
			if (Vector2.Distance(targetPosition, ladderSocket[i].socket.position) < 0.15f * dragMod)
			{
				if (controller.ladderPosition != i)
				{
					if (posible[controller.Violett_Position].moves.Contains(i))
					{
						Debug.Log(ladderSocket[i].socket.name);
						attached = true;
						socketId = i;
						ghost.transform.position = ladderSocket[i].socket.position;
						break;
					}
				}
			}
		}

		// ghostHide starts at the normalized time ghostShow had reached, so a half-shown ghost
		// hides from midway rather than from the start.
		if (ghost.GetComponent<Animation>().isPlaying)
		{
			float normalizedTime = ghost.GetComponent<Animation>()["ghostShow"].normalizedTime;
			ghost.GetComponent<Animation>().Play("ghostHide");
			ghost.GetComponent<Animation>()["ghostHide"].normalizedTime = normalizedTime;
		}
		else
		{
			ghost.GetComponent<Animation>().Play("ghostHide");
		}
		ghost.GetComponent<Animation>().Sample();
		
		if (attached)
		{
			StartCoroutine("LadderMove");
			return true;
		}
		else
		{
			lookAt.SetTarget(null, false);
			return false;
		}
		
	}
	
	/// <summary>
	/// Blocks cutscenes, reparents the ladder, plays NPC animation 60 and turns the head to the
	/// ladder. After 0.5 s it plays the clip named from the old and new socket, e.g. drabina_2_0
	/// for 2 to 0. moveTime is set before the wait, so Update's countdown covers the delay and the
	/// clip.
	/// </summary>
	IEnumerator LadderMove()
	{
        AdventureScene.Instance.AllowCutscene =  false;
		ladder.transform.parent = parent_2.transform;
		controller.npcController.PlayAnimation(60);
		lookAt.SetTarget(ladder.transform, false);
		movingLadder = true;
		attached = false;
		string animationName = string.Format("drabina_{0}_{1}", controller.ladderPosition, socketId);
		if (controller.ladderPosition == -1) yield break;
		Debug.Log(animationName);
		moveTime = ladder.GetComponent<Animation>()[animationName].length + 0.5f;
		yield return new WaitForSeconds(0.5f);
		ladder.GetComponent<Animation>().Play(animationName);
		ghost.GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Undoes LadderMove's setup, makes socketId the ladder's position and stores it in variable
	/// 30410, which OnBeforeEnter and SetActiveWalkMesh read back.
	/// </summary>
	void LadderOnPlace()
	{
        AdventureScene.Instance.AllowCutscene = true;
		ladder.transform.parent = parent_1.transform;
		controller.npcController.PlayAnimation(1);
		lookAt.SetTarget(null, false);
		controller.ladderPosition = socketId;
		movingLadder = false;
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, 
            "19/metal szczebel drabina");
		AdventureManager.Instance.SetVariable(30410, controller.ladderPosition);
	}

	void SetLadderOn(int id)
	{
		ladder.transform.position = ladderSocket[id].socket.position;
		ladder.transform.rotation = ladderSocket[id].socket.rotation;
	}

    bool dragg;
    bool startDragg;
	Vector3 delta;
	Vector3 targetPosition;
	bool canDragg;
	
    /// <summary>
    /// Press arms the hold counter and the drag start, but only while neither Violett nor the
    /// ladder is moving. Release always starts the delayed cursor unlock and resets the hold state;
    /// a release before drag mode counts as a tap. canDragg is set once the target moved 0.05 ×
    /// dragMod off the ladder or by the tap path; without it the release only requests an input
    /// hint.
    /// </summary>
    private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (!AdventureScene.Instance.CanPlayCutscene)
            return;

        if (inputPhase == InputPhase.InputBegan)
        {

			if (!controller.IsMoving && !movingLadder)
			{
                ghost.GetComponent<MeshRenderer>().enabled = true;
				dragCounter = 0;
				canDrag = true;
				drag = false;
				startDragg = true;
				AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = false;
			}
        }

        if (inputPhase == InputPhase.InputEnded)
        {
			StartCoroutine(ReleaseViolett());
			
            if (!drag)
            {
                StartCoroutine(TryToMove());
            }
			
			
			
			dragCounter = 0;
			canDrag = false;
			drag = false;
			
			if (_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}

			AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = true;

			if (canDragg)
			{
				if (ghost.GetComponent<Animation>().isPlaying)
				{
					float normalizedTime = ghost.GetComponent<Animation>()["ghostShow"].normalizedTime;
					ghost.GetComponent<Animation>().Play("ghostHide");
					ghost.GetComponent<Animation>()["ghostHide"].normalizedTime = normalizedTime;
				}
				else
				{
					ghost.GetComponent<Animation>().Play("ghostHide");
				}
				ghost.GetComponent<Animation>().Sample();

				if (attached)
				{
					StartCoroutine("LadderMove");
				}
				else
				{
					lookAt.SetTarget(null, false);
				}
			}
			else
			{
				RequestHint(AdventureItemHintType.Input);
			}
			
			dragg = false;
        }
    }

	private bool _cursorLocked;

	/// <summary>
	/// Unlocks the cursor two seconds after every release, whatever _cursorLocked holds.
	/// </summary>
	IEnumerator ReleaseViolett()
	{
		yield return new WaitForSeconds(2f);
		_cursorLocked = false;
		CursorScript.Instance.UnlockCursor();
	}

    /// <summary>
    /// The first event after a press stores the pointer's offset from the ladder, so the grab point
    /// is kept: ladder at (0,0), press at (1,0), pointer at (3,1) gives target (2,1). Past 0.05 ×
    /// dragMod from the ladder the ghost is shown once and watched.
    /// </summary>
    private void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
    {
        if (startDragg)
        {
            dragg = true;
            startDragg = false;
            delta = position - ladder.transform.position;
			ghost.transform.position = ladder.transform.position;
			ghost.transform.rotation = ladder.transform.rotation;
        }
		
        if (dragg)
        {
			targetPosition = position - delta;
			targetPosition.z = 2.2f;
			
			if (Vector2.Distance(targetPosition, ladder.transform.position) > 0.05f * dragMod)
			{
				if (!canDragg)
				{
					ghost.SetActive(true);
					ghost.GetComponent<Animation>().Play("ghostShow");
					ghost.GetComponent<Animation>().Sample();
					canDragg = true;
					lookAt.SetTarget(ghost.transform, false);
				}
			}

        }
    }

    /// <summary>
    /// CutOnLeaveArea and CutOnEnterArea pick the follower socket by id and differ only in the flag
    /// passed to SetFollowTarget.
    /// </summary>
    public void CutOnLeaveArea(string s, int id)
    {

        follower.SetFollowTarget(followerSockets[id], true);
    }

    public Transform[] followerSockets;

    public void CutOnEnterArea(string s, int id)
    {
        follower.SetFollowTarget(followerSockets[id], false);
    }

    public void ViolettPosition(string s, int poz)
    {
        controller.Violett_Position = poz;
    }

	public GameObject ruryLina;
	/// <summary>
	/// Handles exactly one pickup: RopePicked removes itself, which works with a new delegate
	/// because delegates compare by target and method.
	/// </summary>
	public void WaitForRopeTake(string s, int p)
	{
		controller.npcController.ItemPicked += new NPCController.ItemPickedEventHandler(RopePicked);
	}

	void RopePicked()
	{
		controller.npcController.ItemPicked -= new NPCController.ItemPickedEventHandler(RopePicked);
		AdventureScene.Instance.InventorySet(3603, "kabel", 0);
		ruryLina.SetActive(false);
	}
}
