/*
 * Turns press, hold and release on the clip's collider into either a tap that advances the clip
 * one socket or a drag of a ghost copy that snaps to sockets. A press counts twelve frames before
 * dragging starts, OnDrag turns pointer positions into a target, and Update moves the ghost toward
 * it or toward the nearest socket. On release the ghost hides and the chosen from-to move plays
 * through PoczatekManager and a cutscene. spinaczPos is cached at press time from variable 30137.
 */
using UnityEngine;

public class SpinaczDrag : MonoBehaviour
{
	public BroadcastCollider broadcastCollider;

	public GameObject spinacz;

	public GameObject ghost;

	public Transform[] spinaczSocket;

	public PoczatekManager manager;

	/// <summary>
	/// 1-based socket chosen for the next move, or -1 when none is in snapping range.
	/// </summary>
	private int socketId = -1;

	private bool attached;

	public GameObject ghostLookAt;

	public GameObject spinaczLookAt;

	public Transform ghostDefault;

	private int attachId;

	private bool dragg;

	/// <summary>
	/// Counts frames, not seconds, so the delay before a drag depends on frame rate.
	/// </summary>
	private float dragCounter;

	private bool startDragg;

	private Vector3 dragPos;

	private Vector3 delta;

	private Vector3 targetPosition;

	private int spinaczPos;

	private bool _cursorLocked;

	private bool touchDown;

	private bool canDrag;

	private void Start()
	{
		broadcastCollider.Input += OnInput;
		broadcastCollider.DragInput += OnDrag;
		ghost.SetActive(false);
	}

	public void LateUpdate()
	{
		// Any ended touch, or a mouse release, cancels the pending or active drag so a new press
		// starts from zero.
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					dragCounter = 0f;
					startDragg = false;
					dragg = false;
					break;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			dragCounter = 0f;
			startDragg = false;
			dragg = false;
		}
	}

	public void Update()
	{
		if (startDragg)
		{
			dragCounter += 1f;
			// After 12 frames of holding, the press becomes a drag.
			if (dragCounter >= 12f)
			{
				dragCounter = 0f;
				startDragg = false;
				dragg = true;
			}
		}
		if (dragg && canDrag)
		{
			attached = false;
			socketId = -1;
			// A socket other than the clip's own captures the ghost when its screen position is
			// within 30 pixels of the target; the first in array order wins and socketId becomes i+1.
			for (int i = 0; i < spinaczSocket.Length; i++)
			{
				Vector2 a = Camera.main.WorldToScreenPoint(targetPosition);
				Vector2 b = Camera.main.WorldToScreenPoint(spinaczSocket[i].position);
				if (Vector2.Distance(a, b) < 30f && spinaczPos != i + 1)
				{
					attached = true;
					socketId = 1 + i;
					attachId = i;
					break;
				}
			}
			if (attached)
			{
				// Lerp factors times deltaTime ease the ghost toward the socket each frame; at 1.4
				// times the socket's scale it reads as snapped.
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, spinaczSocket[attachId].position, Time.deltaTime * 20f);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, spinaczSocket[attachId].rotation, Time.deltaTime * 8f);
				ghost.transform.localScale = Vector3.Lerp(ghost.transform.localScale, spinaczSocket[attachId].localScale * 1.4f, Time.deltaTime * 8f);
			}
			else
			{
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, targetPosition, Time.deltaTime * 20f);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, ghostDefault.rotation, Time.deltaTime * 8f);
				ghost.transform.localScale = Vector3.Lerp(ghost.transform.localScale, ghostDefault.localScale, Time.deltaTime * 8f);
			}
			Vector3 position = ghost.transform.position;
			// The look target sits at z = -4 at the ghost's x and y.
			position.z = -4f;
			ghostLookAt.transform.position = position;
		}
		Vector3 position2 = spinacz.transform.position;
		// New z is z + (z + 0.7) * 1.2, so a clip at z = 0 puts its look target at 0.84.
		position2.z = spinacz.transform.position.z + (spinacz.transform.position.z + 0.7f) * 1.2f;
		spinaczLookAt.transform.position = position2;
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// A tap with no drag moves the clip to the next socket: 0 to 1, up to 3 to 4, and 4 back
		// to 1.
		if (inputPhase == InputPhase.InputEnded && AdventureManager.Instance.GetVariable(30137) >= 0 && !dragg)
		{
			if (spinaczPos == 0)
			{
				CutsceneManager.Instance.PlayCutscene(20);
				manager.SpinaczMove();
				// The character is held for the clip's move animation plus 0.8 s.
				manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_0_1"].length);
				socketId = 1;
			}
			if (spinaczPos == 1)
			{
				CutsceneManager.Instance.PlayCutscene(24);
				manager.SpinaczMove();
				manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_1_2"].length);
				socketId = 2;
			}
			if (spinaczPos == 2)
			{
				CutsceneManager.Instance.PlayCutscene(28);
				manager.SpinaczMove();
				manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_2_3"].length);
				socketId = 3;
			}
			if (spinaczPos == 3)
			{
				CutsceneManager.Instance.PlayCutscene(32);
				manager.SpinaczMove();
				manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_3_4"].length);
				socketId = 4;
			}
			if (spinaczPos == 4)
			{
				CutsceneManager.Instance.PlayCutscene(33);
				manager.SpinaczMove();
				manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_4_1"].length);
				socketId = 1;
			}
		}
		// A press counts only once the clip is placed (30137 at 0 or more) and a cutscene may
		// play.
		if (inputPhase == InputPhase.InputBegan && AdventureManager.Instance.GetVariable(30137) >= 0 && AdventureScene.Instance.CanPlayCutscene)
		{
			touchDown = true;
			startDragg = true;
			dragCounter = 0f;
			spinaczPos = AdventureManager.Instance.GetVariable(30137);
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			_cursorLocked = true;
		}
		if (inputPhase == InputPhase.InputEnded && AdventureManager.Instance.GetVariable(30137) >= 0 && touchDown)
		{
			dragCounter = 0f;
			touchDown = false;
			startDragg = false;
			if (_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			dragg = false;
			// A release before the ghost appeared shows the drag hint and stops; a tap also passes
			// through here after the block above.
			if (!canDrag)
			{
				AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
				return;
			}
			if (ghost.GetComponent<Animation>().isPlaying)
			{
				// Hide starts from the fraction the show clip reached, so an interrupted show
				// reverses without a jump.
				float normalizedTime = ghost.GetComponent<Animation>()["ghostShow"].normalizedTime;
				ghost.GetComponent<Animation>().Play("ghostHide");
				ghost.GetComponent<Animation>()["ghostHide"].normalizedTime = normalizedTime;
			}
			else
			{
				ghost.GetComponent<Animation>().Play("ghostHide");
			}
			ghost.GetComponent<Animation>().Sample();
			canDrag = false;
			spinaczPos = AdventureManager.Instance.GetVariable(30137);
			if (spinaczPos > -1)
			{
				ViolettCancelHeadTrack();
			}
			// Each from-to pair plays its own cutscene and pozycja_from_to clip; since socketId is
			// at least 1, no move returns to socket 0.
			if (spinaczPos != socketId && attached)
			{
				if (spinaczPos == 0 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(20);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_0_1"].length);
				}
				if (spinaczPos == 0 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(21);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_0_2"].length);
				}
				if (spinaczPos == 0 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(22);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_0_3"].length);
				}
				if (spinaczPos == 0 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(23);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_0_4"].length);
				}
				if (spinaczPos == 1 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(24);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_1_2"].length);
				}
				if (spinaczPos == 1 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(25);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_1_3"].length);
				}
				if (spinaczPos == 1 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(26);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_1_4"].length);
				}
				if (spinaczPos == 2 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(27);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_2_1"].length);
				}
				if (spinaczPos == 2 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(28);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_2_3"].length);
				}
				if (spinaczPos == 2 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(29);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_2_4"].length);
				}
				if (spinaczPos == 3 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(30);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_3_1"].length);
				}
				if (spinaczPos == 3 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(31);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_3_2"].length);
				}
				if (spinaczPos == 3 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(32);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_3_4"].length);
				}
				if (spinaczPos == 4 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(33);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_4_1"].length);
				}
				if (spinaczPos == 4 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(34);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_4_2"].length);
				}
				if (spinaczPos == 4 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(35);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.GetComponent<Animation>()["pozycja_4_3"].length);
				}
			}
		}
	}

	private void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		dragPos = position;
		if (startDragg)
		{
			ghost.transform.position = spinacz.transform.position;
			ghost.transform.rotation = spinacz.transform.rotation;
			// Offset stored while the hold is pending; later targets come out as clip position +
			// (first position − current position).
			delta = -position - ghost.transform.position;
		}
		if (dragg)
		{
			// Example: clip at (0,0,0), press at x = 1, pointer at x = 0.5 gives a target at x =
			// 0.5.
			targetPosition = -position - delta;
			// The ghost appears only after the target leaves the clip by more than 0.04 units,
			// which also starts the character's head tracking.
			if (Vector2.Distance(targetPosition, spinacz.transform.position) > 0.04f && !canDrag)
			{
				manager.violett.StartCoroutine("PlayIdle1");
				canDrag = true;
				ghost.SetActive(true);
				ghost.GetComponent<Animation>().Play("ghostShow");
				ghost.GetComponent<Animation>().Sample();
			}
		}
	}

	private void ViolettCancelHeadTrack()
	{
		// PlayIdle1 was started by name, so the string stop can end it.
		manager.violett.StopCoroutine("PlayIdle1");
		manager.violett.StartIdle(0f, 1);
	}
}
