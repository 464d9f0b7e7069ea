/*
 * An item whose CutRope forwards to the assigned RopeSpring's CutOff.
 */
using UnityEngine;

public class NozItem : AdventureItem {

	public RopeSpring rope;

	public void CutRope() {
		rope.CutOff();
	}
}
