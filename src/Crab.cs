/*
 * Places a touchable object at sourcePosition's pose on start and turns off its collider on the
 * first touch, so it reacts once. Falling blends position, rotation and scale toward fallingTarget
 * over fallingTime seconds, then starts Floating, which waits floatingTime seconds.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BroadcastCollider))]
public class Crab : MonoBehaviour
{
	private void Start()
	{
		this.broadcast = base.GetComponent<BroadcastCollider>();
		this.broadcast.Input += this.OnInput;
		base.transform.localPosition = this.sourcePosition.localPosition;
		base.transform.localRotation = this.sourcePosition.localRotation;
		base.transform.localScale = this.sourcePosition.localScale;
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			// With the collider off, later touches no longer hit this object; the touch sends it
			// falling.
			base.GetComponent<Collider>().enabled = false;
			base.StartCoroutine(this.Falling());
		}
	}

	private IEnumerator Falling()
	{
		float travelled = 0f;
		while (travelled < this.fallingTime)
		{
			travelled += Time.deltaTime;
			// travelled / fallingTime is the progress fraction: with fallingTime 0.2, 0.1 s in
			// gives 0.5, halfway. The last frame can pass 1, which Lerp clamps.
			base.transform.localPosition = Vector3.Lerp(this.sourcePosition.localPosition, this.fallingTarget.localPosition, travelled / this.fallingTime);
			base.transform.localRotation = Quaternion.Slerp(this.sourcePosition.localRotation, this.fallingTarget.localRotation, travelled / this.fallingTime);
			base.transform.localScale = Vector3.Lerp(this.sourcePosition.localScale, this.fallingTarget.localScale, travelled / this.fallingTime);
			yield return 0;
		}
		base.StartCoroutine(this.Floating());
		yield break;
	}

	private IEnumerator Floating()
	{
		yield return new WaitForSeconds(this.floatingTime);
		yield break;
	}

	private IEnumerator Sinking()
	{
		yield return 0;
		yield break;
	}

	public Transform sourcePosition;

	public Transform fallingTarget;

	public float fallingTime = 0.2f;

	public float floatingTime = 5f;

	private BroadcastCollider broadcast;
}
