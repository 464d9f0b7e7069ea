/*
 * Gamepad shortcut hint pinned to an object's broadcast collider plus an offset, pulled toward an
 * optional source transform, and projected from the scene camera onto the UI camera. Show resets
 * the run. Update re-projects the hint every frame while fading it in and growing it from 1 to 1.5
 * times its size.
 */
using io;
using UnityEngine;

public class GuiGamepadHint : GuiUseHint
{
	public Transform source;
	public Transform broadcastColliderTr;
	public Vector3 displacement;
	public float dist =0.25f;
	//-------------------------------------------------------------------------
	public override void Show(AdventureItemHintIcon icon, Vector3 worldPos, System.Action<GuiUseHint> onFinished, float speed = 1f, float distance = .2f, bool nswitchHint = false)
	{
		if (DebuggerLog.Cursors)
		{
			Debug.Log("SHOW GAMEPAD HINT " + icon);
		}
		this.speed = speed;
		onFinishedHandler = onFinished;
		elapsed = 0f;
		isRunning = true;
		dist = distance;
		hintWorldPos = displacement + broadcastColliderTr.position;

		Vector3 pos = hintWorldPos;

		//Direct vector
		if (source != null)
		{
			Vector3 vec = source.position - hintWorldPos;
			// dist is the fraction of the way toward source. With the anchor at (0,0,0), source at
			// (10,0,0) and dist 0.2, the hint sits at (2,0,0).
			vec *= dist;

			pos += vec;
		}

		targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(pos));
		targetPos.z = 5f;
		transform.position = targetPos;
		repeated = 0;
		Restart();
		this.nswitchHint = nswitchHint;


	}

	//-------------------------------------------------------------------------

	private void SetAnimationClip(string clipName)
	{

	}
	//-------------------------------------------------------------------------
	protected override void Update()
	{
		hintWorldPos = broadcastColliderTr.position + displacement;

		Vector3 pos = hintWorldPos;

		//Direct vector
		if (source != null)
		{
			Vector3 vec = source.position - pos;
			vec *= dist;

			pos += vec;
		}

		targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(pos));

		targetPos.z = 24f;
		transform.position = targetPos;

		if (isRunning)
		{		
			elapsed += Time.deltaTime * speed;

			//fix last frame jump, when camera moves and counter is restarted
			if (elapsed > 2.167f)
			{
				elapsed = 2.167f;
				isRunning = false;
			}

			// Mathf.Lerp clamps t, so alpha and scale stop changing once elapsed reaches 1; at
			// speed 2 that takes half a second.
			float alpha = Mathf.Lerp(0f, 1f, elapsed);
			float scale = Mathf.Lerp(1f, 1.5f, elapsed);
			
			SetAlpha(alpha);
			SetScale(scale);
		}
	}
}
