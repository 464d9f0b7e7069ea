/*
 * Keeps this object at a fixed z offset from the main camera, measured once in Start, and leaves x
 * and y untouched.
 */
using UnityEngine;

/// <summary>
/// Script che fa seguire sull'asse delle Z l'oggetto a cui è attaccato
/// </summary>

public class FollowCameraZ : MonoBehaviour {
	Transform target;

	float delta; //distanza deltaZ

	// Use this for initialization
	void Start () {
		target = Camera.main.transform;
		delta = target.position.z - this.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			Vector3 position = this.transform.position;
			// Delta keeps its sign, so the object stays on the same side of the camera
			// that it started on.
			position.z = target.position.z - delta;
			this.transform.position = position;
		}
	}
}
