/*
 * Drives the swinging rope that the hero crosses on. linaState blends from the still pose to the
 * swing animation. Swipes raise a target that Update eases linaState toward, and without swipes
 * linaState decays to zero. A strong enough swing toward the far side queues the catch cutscene.
 * CatchRope and Update then wait for the right swing phase and call controller.ViolettJump with
 * the opposite position.
 */
using UnityEngine;

public class LinaHak : AdventureItem {

	AnimationState bujanieState;
	AnimationState idleState;

	public enum LinaDir {
		Left = 0,
		Right = 1
	}

	float linaState;
	float targetState;

	public ControllerRury controller;

	public enum ViolettRuryState {
		None = 0,
		Catching = 1,
		Flying = 2,
		Dropping = 3,
		WaitForCatch = 4
	}

	public ViolettRuryState violettState = ViolettRuryState.None;

	public AdventureItem leftItem;
	public AdventureItem rightItem;

	public override void OnInitialize() {
		base.OnInitialize();
		leftItem.SetActive(false, true);
		rightItem.SetActive(false, true);
		linaState = 0;
		idleState = GetComponent<Animation>()["ProstaLina"];
		bujanieState = GetComponent<Animation>()["BujanieLinyStrong"];
	    GetComponent<Animation>()["Rozwijanie"].speed = 0.5f;
		GetComponent<Animation>().Blend(idleState.name, 1.0f, 0.0f);
		GetComponent<Animation>().Blend(bujanieState.name, 0.0f, 0.0f);
	}

	public void HangOn(string s, int p) {
		GetComponent<Animation>().Play("Rozwijanie");
		GetComponent<Animation>().Blend(bujanieState.name, 0.0f, 0.0f);
		GetComponent<Animation>().Blend(idleState.name, 1.0f, 3.0f);
	}

	public void RopeJumpOff(string s, int p) {
		violettState = ViolettRuryState.Dropping;
	}

	float lastSwipeTime;
	bool leftSwiped;
	bool rightSwiped;

	bool canCatch;
	bool blendWeight;

	public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider) {
		int temp = -1;

		if (violettState == ViolettRuryState.None) {
			if (controller.Violett_Position == 9) {
				temp = 37;
				CutsceneManager.Instance.PlayCutscene(37);
			}
			if (controller.Violett_Position == 10) {
				temp = 38;
				CutsceneManager.Instance.PlayCutscene(38);
			}
			swipeDirection = AdventureManager.Instance.GetVariable(successVariable);
		}


		return temp;
	}

	int swipeDirection = -1;

	/// <summary>
	/// Without swipe input, this swipes toward the current half at most every 0.2 s, once per half
	/// until the other half is swiped, and clears both flags after 1.5 s. Otherwise it repeats the
	/// direction stored by OnSwipeSuccess, where 1 is right and 0 is left.
	/// </summary>
	public void RopeForceMove(string s, int p) {

		if (ViolettPlayerPrefs.NoSwipe) {

			float swipeTime = Time.time - lastSwipeTime;
			float waitTime = 0.2f;

			if (swipeTime > 1.5f) {
				leftSwiped = false;
				rightSwiped = false;
			}

			if (swipeTime > waitTime) {

				lastSwipeTime = Time.time;

				if (LinaDirection == LinaDir.Right && !rightSwiped) {
					SwipeRight();
					rightSwiped = true;
					leftSwiped = false;
				} else if (LinaDirection == LinaDir.Left && !leftSwiped) {
					SwipeLeft();
					leftSwiped = true;
					rightSwiped = false;
				}

			}

		} else {

			if (swipeDirection == 1) {
				SwipeRight();
			}

			if (swipeDirection == 0) {
				SwipeLeft();
			}

		}

	}

	/// <summary>
	/// A rope that is nearly still (linaState below 0.05) restarts at phase 0.5. If it is slightly
	/// swinging right, it is mirrored into the left half, so phase 1.2 becomes 0.8. Swiping left
	/// while the rope swings right before phase 1.85 lowers the target by 0.25; otherwise the
	/// target rises by 0.25.
	/// </summary>
	private void SwipeLeft() {
		blendWeight = true;
		if (linaState < 0.05f) {
				if (linaState > 0.01f) {
					if (LinaDirection == LinaDir.Right) {
						bujanieState.normalizedTime = 0.5f + (1.5f - LinaNormalizedTime);
					}
				} else {
					bujanieState.normalizedTime = 0.5f;
				}
				targetState = linaState + 0.25f;
		} else if (LinaDirection == LinaDir.Right && LinaNormalizedTime < 1.85f) {
			targetState = linaState - 0.25f;
		} else {
			targetState = linaState + 0.25f;
		}
	}

	/// <summary>
	/// Mirrors SwipeLeft: 1.5 is the still start, phase 0.3 mirrors to 1.7, and the damping window
	/// is the left half before 0.85.
	/// </summary>
	private void SwipeRight() {
		blendWeight = true;
		if (linaState < 0.05f) {
				if (linaState > 0.01f) {
					if (LinaDirection == LinaDir.Left) {
							bujanieState.normalizedTime = 1.5f - (LinaNormalizedTime - 0.5f);
					}
				} else {
					bujanieState.normalizedTime = 1.5f;
				}
				targetState = linaState + 0.25f;
		} else if (LinaDirection == LinaDir.Left && LinaNormalizedTime < 0.85f) {
			targetState = linaState - 0.25f;
		} else {
			targetState = linaState + 0.25f;
		}
	}

	public void CatchRope(string s, int p) {
		violettState = ViolettRuryState.Catching;
		canCatch = false;

		if (controller.Violett_Position == 9 && LinaDirection == LinaDir.Left) {
			canCatch = true;
		}
		if (controller.Violett_Position == 10 && LinaDirection == LinaDir.Right) {
			canCatch = true;
		}
	}

	public override void Update() {
		base.Update();
		if (violettState == ViolettRuryState.None) {
			if (blendWeight) {
				linaState = Mathf.Lerp(linaState, targetState, Time.deltaTime * 1.2f);
				// Lerp only approaches the target, so linaState passes 1.0 only if the target is
				// above about 1.025, which takes stacked swipes.
				if (Mathf.Abs(linaState - targetState) < 0.025f) {
					blendWeight = false;
				}
			} else {
				linaState = Mathf.Lerp(linaState, 0.0f, Time.deltaTime * 0.5f);
			}
			if (linaState >= 1.0f) {
				if (controller.Violett_Position == 9 && LinaDirection == LinaDir.Left) {
					CutsceneManager.Instance.QueueCutscene(39);
					violettState = ViolettRuryState.WaitForCatch;
				}
				if (controller.Violett_Position == 10 && LinaDirection == LinaDir.Right) {
					CutsceneManager.Instance.QueueCutscene(40);
					violettState = ViolettRuryState.WaitForCatch;
				}
			}
		}
		
		// The jump needs canCatch and the far half. CatchRope sets canCatch only if the rope is
		// already in the start-side half; otherwise it is set here once the rope gets there.
		// Returning skips this frame's weight update.
		if (violettState == ViolettRuryState.Catching) {
			if (controller.Violett_Position == 9) {
				if (LinaNormalizedTime >= 1.0f && LinaDirection == LinaDir.Right && canCatch) {
					violettState = ViolettRuryState.Flying;
					controller.ViolettJump(10);
					return;
				}
				if (LinaDirection == LinaDir.Left && !canCatch) {
					canCatch = true;
				}
			}
			if (controller.Violett_Position == 10) {
				if (LinaNormalizedTime >= 0.175f && LinaDirection == LinaDir.Left && canCatch) {
					violettState = ViolettRuryState.Flying;
					controller.ViolettJump(9);
					return;
				}
				if (LinaDirection == LinaDir.Right && !canCatch) {
					canCatch = true;
				}
			}
		}
		idleState.weight = 1.0f - linaState;
		bujanieState.weight = linaState;
	}

	/// <summary>
	/// Restarts the rope from 0.95, so after landing it decays from an almost full swing.
	/// </summary>
	public void ViolettDetached() {
		violettState = ViolettRuryState.None;
		blendWeight = false;
		linaState = 0.95f;
	}

	/// <summary>
	/// The swing phase lies in [0, 2), so a time of 3.3 gives 1.3. LinaDirection floors it: [0, 1)
	/// is Left and [1, 2) is Right.
	/// </summary>
	public float LinaNormalizedTime {
		get {
			return bujanieState.normalizedTime % 2f;
		}
	}

	public LinaDir LinaDirection {
		get {
			return (LinaDir)Mathf.Floor(LinaNormalizedTime);
		}
	}

}
