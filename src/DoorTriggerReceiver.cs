/*
 * Passes enter and exit events of this trigger collider on to its Door; Reset links the component
 * to a Door on the parent.
 */
using UnityEngine;

public class DoorTriggerReceiver : MonoBehaviour
{
	public Door door;

	private void Reset()
	{
		Door parentDoor = base.transform.parent.GetComponent<Door>();
		if (parentDoor != null)
		{
			door = parentDoor;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		door.OnEnter(other, this);
	}

	private void OnTriggerExit(Collider other)
	{
		door.OnExit(other, this);
	}
}
