/*
 * Keeps a companion floating beside followTarget. Each LateUpdate picks a side, then eases x and y
 * toward the target minus offset while keeping its own z, and drags hole along.
 */
using UnityEngine;

public class SwietlikTheFollower : MonoBehaviour {

	private const float FOLLOW_SPEED = 5f;

	public Transform followTarget;
	public GameObject hole;
	public Vector3 offset;
	int sidePosition;
	Vector3 targetPosition;
	public Collider meshCollider;
	int mask;
	bool useOffset;

	void Start () {
		// The offset is subtracted, so 9.6 places the follower 9.6 left of and 2.56 above the
		// target.
		mask = 1 << LayerMask.NameToLayer("Tag_1");
		useOffset = true;
		SetOffset(new Vector3(9.6f, -2.56f, 0f));
	}

	public Vector3 FollowerTargetPosition() {
		float resultX, resultY, resultZ;
		resultX = followTarget.position.x;
		resultY = followTarget.position.y - offset.y;
		resultZ = followTarget.position.z;
		return new Vector3(resultX, resultY, resultZ);
	}

	void LateUpdate() {
		if (useOffset) {
			CalculateOffset();
		} else {
			SetOffset(Vector3.zero);
		}
		float resultX, resultY, resultZ;
		// Mathf.SmoothStep clamps t. At 60 frames per second t is about 0.083, so the follower
		// closes roughly 2% of the gap each frame.
		resultX = Mathf.SmoothStep(transform.position.x, followTarget.position.x - offset.x, Time.deltaTime * FOLLOW_SPEED);
		resultY = Mathf.SmoothStep(transform.position.y, followTarget.position.y - offset.y, Time.deltaTime * FOLLOW_SPEED);
		resultZ = transform.position.z;
		transform.position = new Vector3(resultX, resultY, resultZ);
		hole.transform.position = new Vector3(transform.position.x, transform.position.y, hole.transform.position.z);
	}

	public void SetOnTarget() {
		hole.SetActive(true);
		transform.position = new Vector3(followTarget.position.x - offset.x, followTarget.position.y - offset.y, transform.position.z);
		hole.transform.position = new Vector3(transform.position.x, transform.position.y, hole.transform.parent.localPosition.z);
	}

	public void SetFollowTarget(Transform followTarget, bool useOffset) {
		this.useOffset = useOffset;
		this.followTarget = followTarget;
	}

	public void SetOffset(Vector3 offset) {
		this.offset = offset;
	}

	bool CanMove(Vector3 position) {
	    RaycastHit hitInfo;
	    if (Physics.Raycast(position, Vector3.forward, out hitInfo, 3200, mask)) {
			return true;
	    } 

	    return false;
	}

	/// <summary>
	/// A yaw between 180 and 360 prefers the left side. A ray along +z, from a point 8.32 left of
	/// and 0.64 above the hero, must hit the Tag_1 layer within 3200, or the follower switches
	/// sides. Other facings mirror this.
	/// </summary>
	void CalculateOffset() {
		if (followTarget.transform.rotation.eulerAngles.y > 180 && followTarget.transform.rotation.eulerAngles.y < 360) {
			SetOffset(new Vector3(9.6f, -2.56f, 0f));
			if (!CanMove(followTarget.position - new Vector3(8.32f, -0.64f, 0f))) {
				SetOffset(new Vector3(-9.6f, -2.56f, 0f));
			} 
		} else {
			SetOffset(new Vector3(-9.6f, -2.56f, 0f));
			if (!CanMove(followTarget.position - new Vector3(-8.32f, -0.64f, 0f))) {
				SetOffset(new Vector3(9.6f, -2.56f, 0f));
			}
		} 

	}

}
