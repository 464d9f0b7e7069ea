/*
 * Moves the hero between numbered pipe positions by ladder walks and rope jumps, and filters taps
 * on position colliders through CanMove. For a walk or a jump it disables the NPCController and
 * hooks its animator and update events, so animator root motion drives the hero until
 * EnableController hands control back. currAnimationId is written to the animator on every
 * UpdateAnimation call. It acts as a request that is held until the animator reaches the matching
 * tagged state. currPosition becomes the destination as soon as a move starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControllerRury : MonoBehaviour {

	public NPCController npcController;
	Animator animator;

	public enum ControllerState {
		None = 1,
		Skok = 2,
		Lot = 3,
		Zeskok = 4
	}

	ControllerState controllState = ControllerState.None;

	bool isFlying;
	bool isMoving;
	bool isRotating;

	/// <summary>
	/// The index in this list is the position number. CanMove compares IndexOf(hit) with
	/// currPosition, so the order must match the numbering used by point targets, activeLayers and
	/// the cutscene pairs.
	/// </summary>
	public List<Collider> colliderList;
	
	int customAnimationId;
	int currAnimationId;
	int rotateToId;
	
	int targetPoint = 1;
	
	[System.Serializable]
	public class LadderPoint {
		public string name;
		public int reversed;
		public int target;
		public Transform start;
		public Transform end;
	}
	
	public LadderPoint[] point;

	int currPosition;
	/// <summary>
	/// The ladder index that CanMove pairs with two neighbouring positions to choose the cutscene
	/// for a blocked tap.
	/// </summary>
	public int ladderPosition;

	public LinaHak rope;

	public SoundPlayer bamSfx;

	[System.Serializable]
	public class ActiveLayers {
		public int[] moves;
	}

	int prevPoint;

	public ActiveLayers[] activeLayers;
	
	Quaternion lookRotation;
	Quaternion modelRotation;

	void Awake() {
		npcController = GetComponent<NPCController>();
		animator = GetComponent<Animator>();
		customAnimationId = Animator.StringToHash("CustomAnimation");
	}

	/// <summary>
	/// Must run before any move. It subscribes OnPointReached and enables the walk mesh for the
	/// starting position, which must be a valid index into activeLayers.
	/// </summary>
	public void Initialize(int currPosition, int ladderPosition) {
		this.currPosition = currPosition;
		this.ladderPosition = ladderPosition;
		npcController.PointReached += OnPointReached;
		SetActiveWalkMesh(currPosition);

	}

	public bool IsFlying {
		get {
			return isFlying;
		}
	}

	public bool IsMoving {
		get {
			return isMoving;
		}
	}

	/// <summary>
	/// A turn finishes only after UpdateAnimation has cleared id 74 in the "180" state and the
	/// animator is back in a ladderHorizontal state, so the segment is never swapped mid-turn.
	/// </summary>
	public void UpdateLadder() {
		if (isMoving) {
			UpdateAnimation();
		}
		if (isRotating) {
			if (animator.GetCurrentAnimatorStateInfo(0).IsTag("ladderHorizontal") && currAnimationId != 74) {
				OnRotationFinished();
			}
		}
	}

	public void UpdateRope() {
		UpdateAnimation();
	}

	/// <summary>
	/// The rope passes the landing side: 10 requests animation 71 and 9 requests 72. currPosition
	/// is set before the jump plays, so ViolettOnLand reads the new side.
	/// </summary>
	public void ViolettJump(int direction) {
		isFlying = true;
		DisableController();
		if (direction == 10) {
	    	currAnimationId = 71;
	    }
	    if (direction == 9) {
	    	currAnimationId = 72;
	    }
		UpdateAnimation();
		currPosition = direction;
		controllState = ControllerState.Skok;
	}

	/// <summary>
	/// Runs once the jump animation is back in idle. Only a landing on 10 saves the game, and only
	/// when its cutscene finishes.
	/// </summary>
	private void ViolettOnLand() {
		controllState = ControllerState.None;
		isFlying = false;
		EnableController();
		npcController.SetPosition(transform.position);
		AdventureManager.Instance.SetVariable(30408, 0);
		AdventureManager.Instance.SetVariable(30412, 0);
		AdventureManager.Instance.SetVariable(30406, currPosition);
		rope.ViolettDetached();
		SetActiveWalkMesh(currPosition);

		if (Violett_Position == 9) {
			CutsceneManager.Instance.PlayCutscene(42);
		}
		if (Violett_Position == 10) {
			CutsceneManager.Instance.PlayCutscene(41).Finished += JumpFinished;
		}
	}

	private void JumpFinished(Cutscene cutscene) {
		AdventureScene.Instance.SaveGameNow(true);
	}

	/// <summary>
	/// Each call adds the two handlers again, and EnableController removes one copy, so the calls
	/// pair one to one.
	/// </summary>
	public void DisableController() {
		npcController.Reset();
		npcController.DisableController();
		npcController.AnimatorUpdated += OnAnimatorMoveEvent;
		npcController.ObjectUpdated += OnObjectUpdateEvent;
	}
	
	public void EnableController() {
		isMoving = false;
		npcController.Reset();
		npcController.EnableController();
		npcController.AnimatorUpdated -= OnAnimatorMoveEvent;
		npcController.ObjectUpdated -= OnObjectUpdateEvent;
	}

	public void BamSfx() {
		bamSfx.Play();
	}

	/// <summary>
	/// 73 and 74 clear once ladderHorizontal or "180" is reached. 71 and 72 become 10000 inside the
	/// Skok state, and 10000 back in idle ends the jump. Clearing stops the animator from
	/// re-entering a transition that the parameter would keep requesting.
	/// </summary>
	private void UpdateAnimation() {
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("ladderHorizontal") && currAnimationId == 73) {
			currAnimationId = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("180") && currAnimationId == 74) {
			currAnimationId = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("Skok")) {
			if (currAnimationId == 71 || currAnimationId == 72) {
				currAnimationId = 10000;
			}
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && currAnimationId == 10000) {
			currAnimationId = 0;
			ViolettOnLand();
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && currAnimationId == 1) {
			currAnimationId = 0;
			EnableController();
		}
		animator.SetInteger(customAnimationId, currAnimationId);		
	}

	/// <summary>
	/// currPosition takes the segment's target at once, so CanMove treats the destination as
	/// current while isMoving blocks further taps.
	/// </summary>
	public void SetPath(int id) {

		Debug.Log("SET PATH!");

		targetPoint = id;
		DisableController();
		currAnimationId = 73;
		UpdateAnimation();
		currPosition = point[targetPoint].target;
		isMoving = true;
	}

	public void ChangeDirection() {
		isRotating = true;
		currAnimationId = 74;
		UpdateAnimation();
	}

	private void OnRotationFinished() {
		targetPoint = point[targetPoint].reversed;
		currPosition = point[targetPoint].target;
		isRotating = false;
	}

	private void OnPathFinished() {
		isMoving = false;
		currAnimationId = 1;
		UpdateAnimation();
		SetActiveWalkMesh(currPosition);
	}

	private void OnPointReached(int i) {
    	if (i == 1) {
    		SetActiveWalkMesh(currPosition);
    	}
	}

	/// <summary>
	/// For position 3 with moves {1, 4}, this plays cutscene 24, then queues 8, 10 and 13.
	/// </summary>
	private void SetActiveWalkMesh(int newPosition) {
    	CutsceneManager.Instance.PlayCutscene(21 + newPosition);
    	CutsceneManager.Instance.QueueCutscene(8);
    	for (int i = 0; i < activeLayers[newPosition].moves.Length; i++) {
    		CutsceneManager.Instance.QueueCutscene(9 + activeLayers[newPosition].moves[i]);
    	}
    }

    public int Violett_Position {
    	get {
    		return currPosition;
    	}
    	set {
    		currPosition = value;
    	}
    }

	/// <summary>
	/// Root motion moves the hero, but height follows the segment. p is the share of the
	/// start-to-end x distance covered, and y is lerped by it. With start (0, 0), end (10, 5) and x
	/// at 4, p is 0.4 and y is 2. Mathf.Lerp clamps p, so y stays on the segment.
	/// </summary>
	public void LadderMove() {
		UpdateRotation();
		Vector3 position = transform.position + animator.deltaPosition;

  		float p = (transform.position.x - point[targetPoint].start.position.x) /
  		( point[targetPoint].end.position.x - point[targetPoint].start.position.x  );

  		position.y = Mathf.Lerp(point[targetPoint].start.position.y, point[targetPoint].end.position.y, p);

  		transform.position = position;

  		if (p >= 1) {
  			OnPathFinished();
  			return;
  		}

		// During a turn the animator owns the rotation; otherwise the hero faces the segment end.
		if (isRotating) {
		    transform.rotation = animator.rootRotation;
		} else {
		    transform.rotation = modelRotation;
		}

	}

	public void FlyMove() {
		if (controllState == ControllerState.Skok || controllState == ControllerState.Zeskok) {
			Vector3 position = transform.position + animator.deltaPosition;
			transform.position = position;
		}
		if (controllState == ControllerState.Skok) {
			transform.rotation = animator.rootRotation;
		}
	}

	private void UpdateRotation() {
		lookRotation = Quaternion.LookRotation(point[targetPoint].end.position - transform.position, Vector3.up);
		modelRotation = lookRotation;
		modelRotation.x = transform.rotation.x;
		modelRotation.z = transform.rotation.z;
	}

	/// <summary>
	/// Colliders outside colliderList always pass. A different position while idle never passes:
	/// the ladder cutscene plays when the position pair matches ladderPosition, otherwise cutscene
	/// 1 plays if nothing is playing. A different position while walking starts one turn. The
	/// current position passes only when not walking.
	/// </summary>
	public bool CanMove(Collider hitCollider) {

		int colliderIndex = colliderList.IndexOf(hitCollider);
		if (colliderIndex == -1) {
			return true;
		}

		if (colliderIndex != currPosition) {
			if (!isMoving) {
				// Each ladder appears twice, once per direction, with the same ladderPosition:
				// from 0 to 1 on ladder 0 plays 43, and from 1 to 0 plays 44.
				if (currPosition == 0 && colliderIndex == 1 && ladderPosition == 0) {
					CutsceneManager.Instance.PlayCutsceneChecked(43, true);
				}
				if (currPosition == 1 && colliderIndex == 0 && ladderPosition == 0) {
					CutsceneManager.Instance.PlayCutsceneChecked(44, true);
				}
				if (currPosition == 1 && colliderIndex == 2 && ladderPosition == 1) {
					CutsceneManager.Instance.PlayCutsceneChecked(45, true);
				}
				if (currPosition == 2 && colliderIndex == 1 && ladderPosition == 1) {
					CutsceneManager.Instance.PlayCutsceneChecked(46, true);
				}
				if (currPosition == 2 && colliderIndex == 3 && ladderPosition == 2) {
					CutsceneManager.Instance.PlayCutsceneChecked(47, true);
				}
				if (currPosition == 3 && colliderIndex == 2 && ladderPosition == 2) {
					CutsceneManager.Instance.PlayCutsceneChecked(48, true);
				}
				if (currPosition == 4 && colliderIndex == 5 && ladderPosition == 5) {
					CutsceneManager.Instance.PlayCutsceneChecked(49, true);
				}
				if (currPosition == 5 && colliderIndex == 4 && ladderPosition == 5) {
					CutsceneManager.Instance.PlayCutsceneChecked(50, true);
				}
				if (currPosition == 7 && colliderIndex == 8 && ladderPosition == 9) {
					CutsceneManager.Instance.PlayCutsceneChecked(51, true);
				}
				if (currPosition == 8 && colliderIndex == 7 && ladderPosition == 9) {
					CutsceneManager.Instance.PlayCutsceneChecked(52, true);
				}
				if (currPosition == 8 && colliderIndex == 9 && ladderPosition == 10) {
					CutsceneManager.Instance.PlayCutsceneChecked(53, true);
				}
				if (currPosition == 9 && colliderIndex == 8 && ladderPosition == 10) {
					CutsceneManager.Instance.PlayCutsceneChecked(54, true);
				}
				if (currPosition == 3 && colliderIndex == 11 && ladderPosition == 12) {
					CutsceneManager.Instance.PlayCutsceneChecked(55, true);
				}
				if (currPosition == 11 && colliderIndex == 3 && ladderPosition == 12) {
					CutsceneManager.Instance.PlayCutsceneChecked(56, true);
				}
				if (currPosition == 2 && colliderIndex == 4 && ladderPosition == 3) {
					CutsceneManager.Instance.PlayCutsceneChecked(59, true);
				}
				if (currPosition == 4 && colliderIndex == 2 && ladderPosition == 3) {
					CutsceneManager.Instance.PlayCutsceneChecked(60, true);
				}
				if (currPosition == 1 && colliderIndex == 4 && ladderPosition == 4) {
					CutsceneManager.Instance.PlayCutsceneChecked(57, true);
				}
				if (currPosition == 4 && colliderIndex == 1 && ladderPosition == 4) {
					CutsceneManager.Instance.PlayCutsceneChecked(58, true);
				}
				if (currPosition == 4 && colliderIndex == 6 && ladderPosition == 6) {
					CutsceneManager.Instance.PlayCutsceneChecked(61, true);
				}
				if (currPosition == 6 && colliderIndex == 4 && ladderPosition == 6) {
					CutsceneManager.Instance.PlayCutsceneChecked(62, true);
				}
				if (currPosition == 5 && colliderIndex == 6 && ladderPosition == 11) {
					CutsceneManager.Instance.PlayCutsceneChecked(63, true);
				}
				if (currPosition == 6 && colliderIndex == 5 && ladderPosition == 11) {
					CutsceneManager.Instance.PlayCutsceneChecked(64, true);
				}
				if (currPosition == 6 && colliderIndex == 7 && ladderPosition == 8) {
					CutsceneManager.Instance.PlayCutsceneChecked(65, true);
				}
				if (currPosition == 7 && colliderIndex == 6 && ladderPosition == 8) {
					CutsceneManager.Instance.PlayCutsceneChecked(66, true);
				}
				if (!CutsceneManager.Instance.IsPlaying) {
					CutsceneManager.Instance.PlayCutscene(1);
				}
				return false;
			} else {
				Debug.Log("CHANGE DIRECTION");
				if (!isRotating) ChangeDirection();
				return false;
			}
		} else {
			if (isMoving) {
				return false;
			}
		}
		return true;
	}

	public void CheckLadders() {
	}

	/// <summary>
	/// IsMoving is checked first, so a ladder walk takes priority over a jump.
	/// </summary>
	private void OnAnimatorMoveEvent() {
		if (IsMoving) {
			LadderMove();
		} else if (IsFlying) {
			FlyMove();
		}
	}
	
	private void OnObjectUpdateEvent() {
		if (IsMoving) {
			UpdateLadder();
		} else if (IsFlying) {
			UpdateRope();
		} else if (currAnimationId == 1) {
			UpdateAnimation();
		}
	}

}
