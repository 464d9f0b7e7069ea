/*
 * Keeps one manager, which lives across scene loads, holding a list of BroadcastColliders so that
 * a single call can reset every one of them for an input type.
 */
using UnityEngine;
using System.Collections.Generic;

public class BroadcastColliderManager : MonoBehaviour
{
	private static BroadcastColliderManager instance = null;
	private List<BroadcastCollider> broadcastList;

	public static bool HasInstance { get { return instance != null; } }
	public static BroadcastColliderManager Instance
	{
		get
		{
			// The first read reuses a manager already in the scene or creates one. Intialize runs
			// only here, so broadcastList exists only after Instance has been read.
			if (instance == null)
			{
				instance = FindObjectOfType<BroadcastColliderManager>();
				if (instance == null)
				{
					var obj = new GameObject("BroadcastColliderManager");
					instance = obj.AddComponent<BroadcastColliderManager>();
				}
				instance.Intialize();
			}
			return instance;
		}
	}


	// Use this for initialization
	void Intialize()
	{
		broadcastList = new List<BroadcastCollider>();
		DontDestroyOnLoad(gameObject);
	}

	public void AddBroadcastCollider(BroadcastCollider bCollider)
	{
		// Duplicates are allowed, and RemoveBroadcastCollider removes only the first match.
		broadcastList.Add(bCollider);
	}

	public void RemoveBroadcastCollider(BroadcastCollider bCollider)
	{
		if (broadcastList.Contains(bCollider))
		{
			broadcastList.Remove(bCollider);
		}
	}

	public void ClearBroadcastColliders(InputType inputType)
	{
		// ClearObject changes only the collider's own state, so iterating the list directly is
		// fine.
		foreach(BroadcastCollider bc in broadcastList)
		{
			bc.ClearObject(inputType);
		}
	}
}
