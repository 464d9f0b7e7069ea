/*
 * Single footprint marker shown at the last clicked world point. SetPosition projects that point
 * from the scene camera onto the UI camera, activates the marker and restarts its animation.
 * Update re-projects the point every frame, fades the marker in over 0.3 s, fades it out, and
 * deactivates it after one second.
 */
using UnityEngine;

public class GuiFootsteps : MonoBehaviour
{
	public static GuiFootsteps Instance { get; private set; }

	public static void SetPosition(Vector3 pos, Camera cam = null) 
	{
		if (Instance != null && Instance.cam != null)
			Instance.SetFootstepsPosition(pos, cam);
	}

	public Renderer f1;
	public Renderer f2;
	public Renderer gfx;
	public Animation anim;

	private Camera cam;
	private Camera sourceCam;
	private float elapsed;
	private float alpha;
	private Material[] mats;
	private Vector3 position;
	private const float timeVisibility = 0.30f;


	private void Awake()
	{
		if(AdventureScene.Exists == true)
		{
			AdventureScene ad = AdventureScene.Instance;
			Instance = this;
			Instance.cam = ad.gameUI.cam;
		}
		else
		{
			// Without an AdventureScene the marker stays disabled and SetPosition does nothing.
			Instance = null;
			gameObject.SetActive(false);
			return;
		}

		mats = new Material[] { gfx.material };
		alpha = 0.0f;
		gameObject.SetActive(false);

		position = cam.transform.position;
	}

	private void SetFootstepsPosition(Vector3 pos, Camera srcCam) 
	{
		position = pos;
		sourceCam = srcCam == null ? Camera.main : srcCam;

		transform.position = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(pos));

		elapsed = 0.0f;
		alpha = 0.0f;

		if (!gameObject.activeInHierarchy) 
		{
			gameObject.SetActive(true);
		} 
		else 
		{
			// A marker already on screen skips the fade-in and restarts at full alpha.
			alpha = 1.0f;
			elapsed = 0.3f;
		}

		anim.Rewind(anim.clip.name);
		anim.Play();
		SetAlpha(alpha);
	}

	private void SetAlpha(float a) 
	{
		for (int i = 0; i < mats.Length; i++) 
		{
			Color color = mats[i].color;
			color.a = a;
			mats[i].color = color;
		}
	}

	private void SetFoot(bool f1visible) 
	{
		if (f1visible && f1.enabled == false) 
		{
			f1.enabled = true;
			f2.enabled = false;
		} 
		else if (!f1visible && f1.enabled) 
		{
			f1.enabled = false;
			f2.enabled = true;
		}
	}

	private void Update() 
	{
		// Update runs only after SetFootstepsPosition has activated the object, so sourceCam is
		// set by then.
		transform.position = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(position));
		elapsed += Time.deltaTime;

		// After 0.3 s, alpha is (1 - elapsed) / 0.7 scaled by 0.7. For example, it is 0.35 at 0.65
		// s and 0 at 1 s.
		if (elapsed < timeVisibility)
			SetAlpha(Mathf.Lerp(0.0f, 1.0f, Mathf.Clamp01(elapsed / timeVisibility)));
		else if (elapsed > timeVisibility)
			SetAlpha(Mathf.Lerp(0.0f, 1.0f, Mathf.Clamp01((1f - elapsed) / 0.7f)) * 0.7f);
		else if (elapsed < 1.0f)
			SetAlpha(1.0f);
		else
			SetAlpha(0.0f);

		if (elapsed > 1.0f)
			gameObject.SetActive(false);
	}
}
