/*
 * Forwards the OnAntCollision message to the assigned ant's OnCorkCollision.
 */
using UnityEngine;

public class CollidingCork : AdventureItem
{
	public LockingAntNPC Ant;

	void OnAntCollision()
	{
		Ant.OnCorkCollision();
	}
}
