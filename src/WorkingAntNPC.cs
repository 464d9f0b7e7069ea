/*
 * The clock tree's working ant. Its stalks and its cork are child colliders under the names that
 * ZegarScene lists (ColliderIgla1 to ColliderIgla4, ColliderKorek6). StalksCounter counts the stalk
 * colliders still switched on. OnTryRepairSave, called when the scene hands cork 6 to the player
 * again, switches the ant's cork 6 collider off, so the cork cannot be taken from the ant as well.
 * The events of its rotation clip, each carrying a locking ant's index, tell the Scene when the
 * rotation starts and when it has finished.
 */
using UnityEngine;

public class WorkingAntNPC : AdventureNPC
{
	public ZegarScene Scene;

	private static readonly string[] STALK_COLLIDERS = new string[]
	{
		ZegarScene.STALK_COLLIDER_0,
		ZegarScene.STALK_COLLIDER_1,
		ZegarScene.STALK_COLLIDER_2,
		ZegarScene.STALK_COLLIDER_3
	};

	public int StalksCounter
	{
		get
		{
			int count = 0;
			foreach (Collider c in GetComponentsInChildren<Collider>(true))
			{
				if (c.enabled && System.Array.IndexOf(STALK_COLLIDERS, c.gameObject.name) >= 0)
				{
					count++;
				}
			}
			return count;
		}
	}

	public void OnTryRepairSave()
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
		{
			if (c.gameObject.name == ZegarScene.CORK_COLLIDER_6)
			{
				c.enabled = false;
			}
		}
	}

	void OnRotationStarted(int whichAnt)
	{
		Scene.OnWorkingAntRotationStarted(whichAnt);
	}

	void OnRotationFinished(int whichAnt)
	{
		Scene.OnWorkingAntRotationFinished(whichAnt);
	}
}
