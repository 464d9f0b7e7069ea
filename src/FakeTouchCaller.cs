/*
 * Sends coll a touch-began as if it were tapped, either on the Fire3_Linux button while violett is
 * within 9.4 units, or when something enters this object's trigger if onCollCaller is set.
 */
using UnityEngine;

public class FakeTouchCaller : MonoBehaviour
{
	private void Start()
	{
		// Disabling stops only Update; Unity still delivers trigger messages to disabled
		// behaviours, so the trigger path works either way.
		if (!this.onYButtonCaller)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		if (Input.GetButtonDown("Fire3_Linux") && Vector3.Distance(this.violett.transform.position, this.coll.transform.position) < 9.4f)
		{
			this.coll.OnInputBegan();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!this.onCollCaller)
		{
			return;
		}
		this.coll.OnInputBegan();
	}

	public GameObject violett;

	public BroadcastCollider coll;

	public bool onCollCaller;

	public bool onYButtonCaller = true;
}
