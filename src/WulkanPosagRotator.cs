/*
 * Turns the statue in 90-degree steps about its local Y axis. A step comes from a call to Rot_Left
 * or Rot_Right, or from the Left and Right inspector toggles that Update polls. Set_Rot snaps
 * straight to a quarter with no motion. Each step first snaps Y to a known starting angle, then
 * stores the new quarter in direction and its target angle in angle_Y, and then restarts the
 * Rotate_Courtine coroutine. That coroutine eases Y toward angle_Y and finally calls
 * violett.LookAt. The coroutine is started and stopped by its string name, so a new step cancels
 * one still in progress.
 */
using UnityEngine;

public class WulkanPosagRotator : MonoBehaviour
{
	public enum Direction
	{
		Dir_0,
		Dir_90,
		Dir_180,
		Dir_270
	}

	/// <summary>
	/// Quarter the statue is facing or heading toward; its index 0 to 3 is what GetDirectionVal
	/// returns and Set_Rot accepts.
	/// </summary>
	public WulkanPosagRotator.Direction direction;

	/// <summary>
	/// Target Y angle the coroutine eases toward; it can be 360 after a right turn from Dir_270.
	/// </summary>
	private float angle_Y;

	public bool Left;

	public bool Right;

	public AdventureNPC violett;

	private void Start()
	{
	}

	private void Update()
	{
		// Right is handled before Left, and each flag is cleared after one step, so setting a
		// toggle once gives exactly one quarter turn.
		if (this.Right)
		{
			this.Rot_Right();
			this.Right = false;
		}
		if (this.Left)
		{
			this.Rot_Left();
			this.Left = false;
		}
	}

	public int GetDirectionVal
	{
		get
		{
			return (int)this.direction;
		}
	}

	public void Rot_Left()
	{
		base.StopCoroutine("Rotate_Courtine");
		switch (this.direction)
		{
		case WulkanPosagRotator.Direction.Dir_0:
			// Snapping to 359 rather than 0 keeps the ease going downward from 359 to 270 instead
			// of sweeping up through 90 and 180.
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 359f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_270;
			this.angle_Y = 270f;
			break;
		case WulkanPosagRotator.Direction.Dir_90:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_0;
			this.angle_Y = 0f;
			break;
		case WulkanPosagRotator.Direction.Dir_180:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 180f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_90;
			this.angle_Y = 90f;
			break;
		case WulkanPosagRotator.Direction.Dir_270:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 270f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_180;
			this.angle_Y = 180f;
			break;
		}
		base.StartCoroutine("Rotate_Courtine");
	}

	public void Rot_Right()
	{
		base.StopCoroutine("Rotate_Courtine");
		switch (this.direction)
		{
		case WulkanPosagRotator.Direction.Dir_0:
			// Ends a step still in progress by snapping to this quarter's exact angle before the
			// new target is set.
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 0f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_90;
			this.angle_Y = 90f;
			break;
		case WulkanPosagRotator.Direction.Dir_90:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_180;
			this.angle_Y = 180f;
			break;
		case WulkanPosagRotator.Direction.Dir_180:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 180f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_270;
			this.angle_Y = 270f;
			break;
		case WulkanPosagRotator.Direction.Dir_270:
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 270f, base.transform.localEulerAngles.z);
			this.direction = WulkanPosagRotator.Direction.Dir_0;
			// A target of 360 rather than 0 lets Y climb from 270 to 360 instead of swinging back
			// down through 180.
			this.angle_Y = 360f;
			break;
		}
		base.StartCoroutine("Rotate_Courtine");
	}

	/// <summary>
	/// Values outside 0 to 3 leave direction and angle_Y as they were but still reapply angle_Y; no
	/// coroutine runs, so violett.LookAt is not called.
	/// </summary>
	public void Set_Rot(int val)
	{
		switch (val)
		{
		case 0:
			this.direction = WulkanPosagRotator.Direction.Dir_0;
			this.angle_Y = 0f;
			break;
		case 1:
			this.direction = WulkanPosagRotator.Direction.Dir_90;
			this.angle_Y = 90f;
			break;
		case 2:
			this.direction = WulkanPosagRotator.Direction.Dir_180;
			this.angle_Y = 180f;
			break;
		case 3:
			this.direction = WulkanPosagRotator.Direction.Dir_270;
			this.angle_Y = 270f;
			break;
		}
		base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, this.angle_Y, base.transform.localEulerAngles.z);
	}

	private System.Collections.IEnumerator Rotate_Courtine()
	{
		// Each frame covers about deltaTime*3 of the remaining gap, which gives an ease-out (near
		// 5% per frame at 60 fps); the loop ends within 1 degree of the target.
		while (Mathf.Abs(base.transform.localEulerAngles.y - this.angle_Y) > 1f)
		{
			base.transform.localEulerAngles = Vector3.Lerp(base.transform.localEulerAngles, new Vector3(base.transform.localEulerAngles.x, this.angle_Y, base.transform.localEulerAngles.z), Time.deltaTime * 3f);
			yield return 0;
		}
		// Snaps the last fraction of a degree so the final angle is exact.
		base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, this.angle_Y, base.transform.localEulerAngles.z);
		this.violett.LookAt(null, false);
		base.StopCoroutine("Rotate_Courtine");
		yield return 0;
	}
}
