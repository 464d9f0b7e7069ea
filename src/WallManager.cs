/*
 * Maps wall colliders to their WallContainer so a physics hit can find its outlines. Containers
 * register their colliders in Awake. GetWallContainer falls back to searching the collider and its
 * parent, and caches whatever it finds. The Instance getter finds an existing manager or creates
 * one on a new GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallManager : MonoBehaviour
{
	private static WallManager _instance;

	public Dictionary<Collider, WallContainer> wallContainerDict;

	public static WallManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<WallManager>();
				if (_instance == null)
				{
					GameObject gameObject = new GameObject("WallManager");
					_instance = gameObject.AddComponent<WallManager>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		wallContainerDict = new Dictionary<Collider, WallContainer>();
	}

	/// <summary>
	/// Looks on the collider's own GameObject and then on its direct parent only; when neither has
	/// a container it returns null and caches nothing, so a later lookup searches again.
	/// </summary>
	public WallContainer AddWallContainer(Collider coll)
	{
		WallContainer wallContainer = coll.GetComponent<WallContainer>();
		if (wallContainer == null && coll.transform.parent != null)
		{
			wallContainer = coll.transform.parent.GetComponent<WallContainer>();
		}
		if (wallContainer != null)
		{
			AddWallContainer(coll, wallContainer);
		}
		return wallContainer;
	}

	/// <summary>
	/// Registering a collider again replaces its container instead of throwing.
	/// </summary>
	public void AddWallContainer(Collider coll, WallContainer wallContainer)
	{
		if (!wallContainerDict.ContainsKey(coll))
		{
			wallContainerDict.Add(coll, wallContainer);
		}
		else
		{
			wallContainerDict[coll] = wallContainer;
		}
	}

	public WallContainer GetWallContainer(Collider coll)
	{
		WallContainer value = null;
		if (!wallContainerDict.TryGetValue(coll, out value))
		{
			value = AddWallContainer(coll);
		}
		return value;
	}

	public bool RemoveWallContainer(Collider coll)
	{
		if (wallContainerDict.ContainsKey(coll))
		{
			wallContainerDict.Remove(coll);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keys are collected first because removing entries while enumerating a Dictionary throws; the
	/// result tells whether any collider was removed.
	/// </summary>
	public bool RemoveWallContainer(WallContainer wallContainer)
	{
		List<Collider> list = new List<Collider>();
		foreach (KeyValuePair<Collider, WallContainer> item in wallContainerDict)
		{
			if (item.Value == wallContainer)
			{
				list.Add(item.Key);
			}
		}
		for (int i = 0; i < list.Count; i++)
		{
			wallContainerDict.Remove(list[i]);
		}
		return list.Count > 0;
	}
}
