/*
 * Shows a collectible page over the game with time paused, and hides it when the player taps a
 * full-screen input blocker. Showing sets a localized texture, may record the page as unlocked,
 * sets Time.timeScale to zero, and plays the show animation while the backdrop fades. The
 * blocker's collider is enabled only after that animation ends. Hiding disables the collider,
 * plays the hide animation and fades back. Time resumes and the page counts as hidden only when
 * that fade finishes.
 */
using UnityEngine;

public class FlyingPage : MonoBehaviour
{
	private bool _status;
	private int pageId;

	public bool Status
	{
		get
		{
			return _status;
		}
	}

	public GameObject Page;
	public Material mat;
	public BroadcastCollider InputBlocker;
	public Fade fade;

	// Use this for initialization
	void Start ()
	{
		if(InputBlocker != null)
		{
			InputBlocker.Input += OnInput;
		}
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			SetPageVisible(false);
		}
	}

	public void SetPageVisible(bool status, int pageId = -1)
	{
		if(status == true) // show page
		{
			if(_status == false)
			{
				AdventureScene.Instance.gameUI.UnlockBusyCursor();

				// Ids past the bestiary's pages only get their texture. The bestiary's own pages
				// are also stored as available and can grant the all-pages achievement.
				if(pageId >= ViolettPlayerPrefs.BestiaryPageCount)
				{
					mat.mainTexture = Localization.current.GetLocalizedBestiaryTexture(pageId);
				}
				else
				{
					mat.mainTexture = Localization.current.GetLocalizedBestiaryTexture(pageId);

					ViolettPlayerPrefs.SetBestiaryPageAvailability(pageId, true);

					if(ViolettPlayerPrefs.AllBestiaryPagesUnlocked())
					{
						AdventureScene.Instance.SetAchievement(string.Empty, (int)AchievementType.SkompletujBestiariusz);
					}
				}

				Time.timeScale = 0.0f;
				
				// rnd visual rotation
				if(Random.value > 0.5f)
				{
					Page.transform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(-6.0f, -2.0f));
				}
				else
				{
					Page.transform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(2.0f, 6.0f));
				}

				Page.GetComponent<AnimationPlayer>().Play("ShowPage");
				Page.GetComponent<AnimationPlayer>().onAnimationEnded += OnShowed;

				fade.FadeOut(4.0f);

				_status = true;
			}
		}
		else // hide page
		{
			// _status stays true until the fade finishes, so a show request made during the hide
			// is ignored.
			if(_status == true)
			{
				InputBlocker.GetComponent<Collider>().enabled = false;

				Page.GetComponent<AnimationPlayer>().Play("HidePage");
				fade.FadeIn(3.0f);

				fade.FadeFinished += OnFinished;
			}
		}
	}

	private void OnShowed(string name)
	{
		InputBlocker.GetComponent<Collider>().enabled = true;

		Page.GetComponent<AnimationPlayer>().onAnimationEnded -= OnShowed;
	}

	private void OnFinished(FadeType fadeType)
	{
		fade.FadeFinished -= OnFinished;

		Time.timeScale = 1.0f;

		_status = false;

		AdventureScene.Instance.gameUI.ShowMobileBusyIcon();
	}
}
