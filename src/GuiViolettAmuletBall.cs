/*
 * The component type for the amulet's balls, referenced by GuiViolettAmulet; its Start does
 * nothing.
 */
using UnityEngine;

public class GuiViolettAmuletBall : MonoBehaviour {
	void Start () {
	
	}

}
