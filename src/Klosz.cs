/*
 * Shows the blueberry item and turns off the BoxCollider on its parent, if the parent has one.
 */
using UnityEngine;


public class Klosz : MonoBehaviour {

	public GameObject blueberryItem;

	public void ActivateBlueberryGamepadCollider() {
		Debug.Log ("ActivateBlueberryGamepadCollider");
		blueberryItem.SetActive (true);
		BoxCollider col = blueberryItem.transform.parent.GetComponent<BoxCollider>();
		if (col != null)
			col.enabled = false;
	}

}
