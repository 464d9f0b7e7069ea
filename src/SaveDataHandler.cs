/*
 * Keeps a single SaveDataHandler in a static instance; Awake destroys the GameObject of any later
 * duplicate.
 */

using UnityEngine;

public class SaveDataHandler : MonoBehaviour
{
	//singleton stuff
	private static SaveDataHandler instance;
	
	public static SaveDataHandler Instance { get { return instance; } }

	private void Awake()
	{
		if ((instance != null) && (instance != this))
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}
}
