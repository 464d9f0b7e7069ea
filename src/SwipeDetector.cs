/*
 * Turns drags on broadcast colliders into swipe outcomes. Attach subscribes OnInput and OnDrag to
 * each collider. InputBegan arms startDragging, the next drag records the start point, and later
 * drags measure the swipe angle in the object's local XY plane against each SwipeData sector. A
 * matching swipe writes its story variable and raises the success event, while a release without
 * one can write a fail variable and raise the failed event. In tap-only mode a press picks the
 * swipe directly, and PlaySwipeSuccess lets other code trigger the same outcomes without input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	/// <summary>
	/// One accepted swipe: a drag longer than length whose angle falls in the startAngle to
	/// endAngle sector, together with the story variable it sets on success.
	/// </summary>
	[Serializable]
	public class SwipeData
	{
		[HideInInspector]
		public string name;

		[HideInInspector]
		public Vector3 start;

		[HideInInspector]
		public float angle;

		public float length;

		public Color color;

		[HideInInspector]
		public string successVarName;

		[HideInInspector]
		public int successVarValue;

		/// <summary>
		/// Degrees as returned by AngleBetween, measured from the object's local up: 90 is left,
		/// 180 is down, 270 is right, and straight up is 360 rather than 0.
		/// </summary>
		public float startAngle;

		/// <summary>
		/// When endAngle is not greater than startAngle the sector wraps past 360, so 315 to 45
		/// accepts 315 through 360 and 0 through 45.
		/// </summary>
		public float endAngle;

		public SwipeData()
		{
			start = new Vector3(1f, 0f, 0f);
			angle = 45f;
			length = 1f;
			color = Color.white;
		}

		public void OnSuccess()
		{
			AdventureManager.Instance.SetVariable(successVarName, successVarValue);
		}
	}

	/// <summary>
	/// The values double as swipeData indices in MoveObjectTo: Up selects entry 1 and Down selects
	/// entry 0.
	/// </summary>
	private enum Direction
	{
		Up = 1,
		Down = 0
	}

	/// <summary>
	/// The returned int is ignored by OnSwipeSuccess and OnSwipeFailed; detectedSwipe is null for
	/// failures, and bcoll is null when the swipe comes through PlaySwipeSuccess.
	/// </summary>
	public delegate int OnSwipeCallback(SwipeDetector.SwipeData detectedSwipe, BroadcastCollider bcoll);

	public List<SwipeData> swipeData;

	[HideInInspector]
	public string failVarName;

	[HideInInspector]
	public int failVarValue;

	[HideInInspector]
	public bool canFailSwipe;

	protected bool startDragging;

	protected bool dragging;

	protected bool swipeSuccess;

	protected Vector3 startDragPosition;

	public bool overrideNoSwipe;

	private bool cursorLocked;

	/// <summary>
	/// Alternates Up and Down on successive taps for multi-swipe objects in tap-only mode that have
	/// no special case.
	/// </summary>
	private bool toggled;

	private Vector3 vStart;

	private Vector3 vEnd;

	private Vector3 vLocalStart;

	private Vector3 vLocalEnd;

	/// <summary>
	/// Last position chosen in the Drabina_5 branch (0, 1 or 2); starting at 2 means the num == 2
	/// case goes Down until another branch changes it.
	/// </summary>
	private int tempPosition = 2;

	public bool showGizmos;

	public event OnSwipeCallback SwipeSuccessCallbackEventHandler;

	public event OnSwipeCallback SwipeFailedCallbackEventHandler;

	protected void OnSwipeSuccess(SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		if (this.SwipeSuccessCallbackEventHandler != null)
		{
			this.SwipeSuccessCallbackEventHandler(detectedSwipe, bcoll);
		}
	}

	protected void OnSwipeFailed(SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		if (this.SwipeFailedCallbackEventHandler != null)
		{
			this.SwipeFailedCallbackEventHandler(detectedSwipe, bcoll);
		}
	}

	/// <summary>
	/// Each call adds another subscription, so attaching the same colliders twice fires the
	/// handlers twice until Detach is called as often.
	/// </summary>
	public void Attach(BroadcastCollider[] colliders)
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].Input += OnInput;
			colliders[i].DragInput += OnDrag;
		}
	}

	public void Detach(BroadcastCollider[] colliders)
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].Input -= OnInput;
			colliders[i].DragInput -= OnDrag;
		}
	}

	private void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		// In tap-only mode with swipes defined, drags are ignored because OnInput resolves the
		// swipe on press.
		if (ViolettPlayerPrefs.NoSwipe && swipeData.Count > 0)
		{
			return;
		}
		// The first drag after InputBegan fixes the start point; startDragging is then cleared so
		// later drags only move the end.
		if (startDragging)
		{
			startDragging = false;
			startDragPosition = position;
			vStart = position;
			vLocalStart = base.transform.InverseTransformPoint(vStart);
			// Zeroing local z keeps only movement across the object's local XY plane.
			vLocalStart.z = 0f;
			dragging = true;
			swipeSuccess = false;
		}
		if (!dragging)
		{
			return;
		}
		vEnd = position;
		vLocalEnd = base.transform.InverseTransformPoint(vEnd);
		vLocalEnd.z = 0f;
		// Builds world points one unit along the drag direction and one unit along the object's
		// up; AngleBetweenEx turns both back into local directions.
		Vector3 to = base.transform.position + base.transform.TransformDirection((vLocalEnd - vLocalStart).normalized);
		Vector3 from = base.transform.position + base.transform.up;
		float swipeAngle = AngleBetweenEx(to, from);
		for (int i = 0; i < swipeData.Count; i++)
		{
			// Drags not yet longer than length (world distance from the start) are not judged, so
			// a short drag can still become a swipe as it continues.
			if (Vector3.Distance(startDragPosition, position) <= swipeData[i].length)
			{
				continue;
			}
			// The first entry in list order whose sector matches wins, and clearing dragging stops
			// any further match until the next press.
			if (swipeData[i].startAngle < swipeData[i].endAngle)
			{
				if (swipeAngle >= swipeData[i].startAngle && swipeAngle <= swipeData[i].endAngle)
				{
					swipeData[i].OnSuccess();
					dragging = false;
					swipeSuccess = true;
					OnSwipeSuccess(swipeData[i], broadcastCollider);
					break;
				}
			}
			else if (swipeAngle >= swipeData[i].startAngle || swipeAngle <= swipeData[i].endAngle)
			{
				swipeData[i].OnSuccess();
				dragging = false;
				swipeSuccess = true;
				OnSwipeSuccess(swipeData[i], broadcastCollider);
				break;
			}
		}
	}

	/// <summary>
	/// Both points are taken relative to this object and flattened onto its local XY plane before
	/// measuring, so the result does not depend on the object's orientation in the world.
	/// </summary>
	public float AngleBetweenEx(Vector3 v1, Vector3 v2)
	{
		Vector3 localDir1 = base.transform.InverseTransformDirection((v1 - base.transform.position).normalized);
		localDir1.z = 0f;
		localDir1.Normalize();
		Vector3 localDir2 = base.transform.InverseTransformDirection((v2 - base.transform.position).normalized);
		localDir2.z = 0f;
		localDir2.Normalize();
		return AngleBetween(localDir1, localDir2);
	}

	/// <summary>
	/// Vector3.Angle is unsigned (0 to 180), so the sign of the 2D cross product picks the side.
	/// With v2 as up (0,1), v1 left (-1,0) gives a cross of -1 and stays 90, v1 right (1,0) gives 1
	/// and becomes 360 - 90 = 270, parallel vectors give 360 and opposite vectors give 180.
	/// </summary>
	public static float AngleBetween(Vector3 v1, Vector3 v2)
	{
		float num = Vector3.Angle(v1, v2);
		if (v1.x * v2.y >= v1.y * v2.x)
		{
			num = 360f - num;
		}
		return num;
	}

	/// <summary>
	/// Up needs at least two swipeData entries; the callers pass Up only when Count &gt; 1.
	/// </summary>
	private void MoveObjectTo(Direction dir, BroadcastCollider bc)
	{
		if (dir == Direction.Up)
		{
			swipeData[1].OnSuccess();
			OnSwipeSuccess(swipeData[1], bc);
		}
		else
		{
			swipeData[0].OnSuccess();
			OnSwipeSuccess(swipeData[0], bc);
		}
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// In tap-only mode only the press matters; every other phase returns here, so the fail
		// handling below never runs in this mode.
		if (ViolettPlayerPrefs.NoSwipe && swipeData.Count > 0)
		{
			if (inputPhase != InputPhase.InputBegan)
			{
				return;
			}
			if (swipeData.Count > 1)
			{
				// Drabina_5 chooses its direction from three adventure variables and tempPosition
				// instead of toggling. When the first variable is 1 and the second is not, a num
				// other than 1, 2 or 4, or num 2 with tempPosition 1, fires nothing.
				if (base.gameObject.name == "Drabina_5")
				{
					int variable = AdventureManager.Instance.GetVariable(3022);
					int variable2 = AdventureManager.Instance.GetVariable(3037);
					int num = AdventureManager.Instance.GetVariable(30025) >> 6;
					if (variable == 0)
					{
						MoveObjectTo(Direction.Up, broadcastCollider);
						tempPosition = 0;
					}
					else if (variable == 1)
					{
						if (variable2 == 1)
						{
							MoveObjectTo(Direction.Down, broadcastCollider);
							tempPosition = 1;
						}
						else
						{
							if (num == 2)
							{
								if (tempPosition == 2)
								{
									MoveObjectTo(Direction.Down, broadcastCollider);
								}
								else if (tempPosition == 0)
								{
									MoveObjectTo(Direction.Up, broadcastCollider);
								}
							}
							else if (num == 4)
							{
								MoveObjectTo(Direction.Up, broadcastCollider);
							}
							else if (num == 1)
							{
								MoveObjectTo(Direction.Down, broadcastCollider);
							}
							tempPosition = 1;
						}
					}
					else if (variable == 2)
					{
						MoveObjectTo(Direction.Down, broadcastCollider);
						tempPosition = 2;
					}
				}
				else if (base.gameObject.name == "CylinderSwipe")
				{
					MoveObjectTo(Direction.Up, broadcastCollider);
				}
				else if (!toggled)
				{
					MoveObjectTo(Direction.Up, broadcastCollider);
					toggled = true;
				}
				else
				{
					MoveObjectTo(Direction.Down, broadcastCollider);
					toggled = false;
				}
			}
			else
			{
				MoveObjectTo(Direction.Down, broadcastCollider);
			}
			// Ends the press as a completed swipe so no drag continues from it.
			dragging = false;
			swipeSuccess = true;
			return;
		}
		switch (inputPhase)
		{
		case InputPhase.InputBegan:
			startDragging = true;
			// The cursor is locked only when a cutscene can play; cursorLocked records this so
			// InputEnded unlocks only what it locked.
			if (AdventureScene.Instance.CanPlayCutscene)
			{
				CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
				cursorLocked = true;
			}
			break;
		case InputPhase.InputEnded:
			if (cursorLocked)
			{
				CursorScript.Instance.UnlockCursor();
				cursorLocked = false;
			}
			dragging = false;
			startDragging = false;
			// A release without a matched swipe counts as a failure only when canFailSwipe is set;
			// the fail variable is written only if it is named, and handlers receive null swipe
			// data.
			if (canFailSwipe && !swipeSuccess)
			{
				if (!string.IsNullOrEmpty(failVarName))
				{
					AdventureManager.Instance.SetVariable(failVarName, failVarValue);
				}
				OnSwipeFailed(null, broadcastCollider);
			}
			break;
		}
	}

	/// <summary>
	/// Fires a swipe without input, using a null collider. In tap-only mode it repeats OnInput's
	/// press choice and ignores swipeIndex; otherwise it fires swipeData[swipeIndex]. It returns -1
	/// when swipeIndex is at or past the list end, and 0 after a tap-only choice or an in-range
	/// index.
	/// </summary>
	public int PlaySwipeSuccess(int swipeIndex)
	{
		int result = -1;
		BroadcastCollider bcoll = null;
		if (ViolettPlayerPrefs.NoSwipe && swipeData.Count > 0)
		{
			if (swipeData.Count > 1)
			{
				result = 0;
				if (base.gameObject.name == "Drabina_5")
				{
					int variable = AdventureManager.Instance.GetVariable(3022);
					int variable2 = AdventureManager.Instance.GetVariable(3037);
					int num = AdventureManager.Instance.GetVariable(30025) >> 6;
					if (variable == 0)
					{
						MoveObjectTo(Direction.Up, bcoll);
						tempPosition = 0;
					}
					else if (variable == 1)
					{
						if (variable2 == 1)
						{
							MoveObjectTo(Direction.Down, bcoll);
							tempPosition = 1;
						}
						else
						{
							if (num == 2)
							{
								if (tempPosition == 2)
								{
									MoveObjectTo(Direction.Down, bcoll);
								}
								else if (tempPosition == 0)
								{
									MoveObjectTo(Direction.Up, bcoll);
								}
							}
							else if (num == 4)
							{
								MoveObjectTo(Direction.Up, bcoll);
							}
							else if (num == 1)
							{
								MoveObjectTo(Direction.Down, bcoll);
							}
							tempPosition = 1;
						}
					}
					else if (variable == 2)
					{
						MoveObjectTo(Direction.Down, bcoll);
						tempPosition = 2;
					}
				}
				else if (base.gameObject.name == "CylinderSwipe")
				{
					MoveObjectTo(Direction.Up, bcoll);
				}
				else if (!toggled)
				{
					MoveObjectTo(Direction.Up, bcoll);
					toggled = true;
				}
				else
				{
					MoveObjectTo(Direction.Down, bcoll);
					toggled = false;
				}
			}
			else
			{
				result = 0;
				MoveObjectTo(Direction.Down, bcoll);
			}
			dragging = false;
			swipeSuccess = true;
		}
		else if (swipeIndex < swipeData.Count)
		{
			UnityEngine.Debug.Log("Swipe Success 2");
			swipeData[swipeIndex].OnSuccess();
			swipeSuccess = true;
			OnSwipeSuccess(swipeData[swipeIndex], bcoll);
			result = 0;
		}
		return result;
	}
}
