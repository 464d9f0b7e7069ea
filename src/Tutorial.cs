/*
 * Shows a tutorial finger that follows a world point on the UI camera and runs a show, gesture,
 * hide animation chain. Click hints wait four seconds after the last cutscene and until cutscenes
 * may play. While the finger shows, cutscenes are blocked; FingerHide restores this and stamps the
 * cutscene time.
 */
using System.Collections;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public GameObject finger;

	public PoczatekManager manager;

	public Transform finger_pos1;

	public Transform finger_pos2;

	public Transform finger_pos3;

	private bool isFingerShown;

	private Transform fingerTarget;

	private void Start()
	{
		finger.SetActive(false);
	}

	private void Update()
	{
		if (isFingerShown)
		{
			// Recomputed each frame so the finger tracks its target as the game camera moves; 5
			// units forward places it in front of the UI camera.
			Vector3 cameUIPosition = GetCameUIPosition(fingerTarget.position);
			finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		}
	}

	public Vector3 GetCameUIPosition(Vector3 gamePosition)
	{
		// Projects through the main camera to screen space, then back out through the UI camera.
		Vector3 position = Camera.main.WorldToScreenPoint(gamePosition);
		return AdventureScene.Instance.gameUI.cam.ScreenToWorldPoint(position);
	}

	private IEnumerator ShowSwipeFinger()
	{
		// Waits one frame before showing.
		yield return null;
		ShowFingerSwipe(finger_pos1);
	}

	private IEnumerator ShowKartkaClickFinger()
	{
		do
		{
			yield return null;
		}
		while (CutsceneManager.Instance.LastCutsceneTime + 4f > Time.time || !AdventureScene.Instance.CanPlayCutscene);
		// Resetting the cutscene time delays the next hint that waits on it; the button hint below
		// does not reset it.
		CutsceneManager.Instance.SetLastCutsceneTime();
		ShowFingerClick(finger_pos2);
	}

	private IEnumerator ShowGuzikClickFinger()
	{
		do
		{
			yield return null;
		}
		while (CutsceneManager.Instance.LastCutsceneTime + 4f > Time.time || !AdventureScene.Instance.CanPlayCutscene);
		ShowFingerClick(finger_pos3);
	}

	public void ShowFingerClick(Transform target)
	{
		AdventureScene.Instance.AllowCutscene = false;
		fingerTarget = target;
		Vector3 cameUIPosition = GetCameUIPosition(target.position);
		finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		finger.SetActive(true);
		isFingerShown = true;
		finger.GetComponent<Animation>().GetClip("palec_click").SampleAnimation(finger, 0f);
		finger.GetComponent<AnimationPlayer>().Play("palec_on", 0f, 1f, -1f);
		// Each end handler removes itself before adding the next, so every animation end moves the
		// chain one step only.
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerClickShow;
	}

	public void FingerClickShow(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerClickShow;
		finger.GetComponent<AnimationPlayer>().Play("palec_click", 0f, 1f, 2.75f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerEnded;
	}

	public void ShowFingerSwipe(Transform target)
	{
		AdventureScene.Instance.AllowCutscene = false;
		fingerTarget = target;
		Vector3 cameUIPosition = GetCameUIPosition(target.position);
		finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		finger.SetActive(true);
		isFingerShown = true;
		finger.GetComponent<Animation>().GetClip("palec_swipe").SampleAnimation(finger, 0f);
		finger.GetComponent<AnimationPlayer>().Play("palec_on", 0f, 1f, -1f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerSwipeShow;
	}

	public void FingerSwipeShow(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerSwipeShow;
		finger.GetComponent<AnimationPlayer>().Play("palec_swipe", 0f, 1f, 4f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerEnded;
	}

	public void FingerEnded(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerEnded;
		finger.GetComponent<AnimationPlayer>().Play("palec_off", 0f, 1f, -1f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerHide;
	}

	public void FingerHide(string name)
	{
		CutsceneManager.Instance.SetLastCutsceneTime();
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerHide;
		finger.SetActive(false);
		AdventureScene.Instance.AllowCutscene = true;
		isFingerShown = false;
	}
}
