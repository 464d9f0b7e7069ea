/*
 * Copies its two flags onto the NavMeshAgent once at start, then disables the component.
 */
using UnityEngine;

public class NavMeshPosUpdater : MonoBehaviour {
    public bool updatePosition;
    public bool updateRotation;
	// Use this for initialization
	void Start () {
        GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = updateRotation;
        GetComponent<UnityEngine.AI.NavMeshAgent>().updatePosition = updatePosition;
        enabled = false;
	}
}
