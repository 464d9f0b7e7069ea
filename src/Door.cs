/*
 * Turns the order in which tagged colliders enter a door's child trigger volumes into story
 * events. Each receiver reports an entry to OnEnter, which appends the receiver to a history for
 * that tag, capped at the longest configured path. It then compares the end of that history with
 * every TriggerList that has the same tag. On the first match the tag's history is cleared, the
 * trigger's variable is set through AdventureManager, and AdventureScene is told which mode fired.
 */
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{
	public DoorTriggerReceiver[] receivers;
	public TriggerList[] triggers;
	/// <summary>
	/// Entry history for each collider tag; it is created in Awake, so Awake must run before any
	/// OnEnter call.
	/// </summary>
	private Dictionary<string, List<DoorTriggerReceiver>> doorPaths;
	private int longestPath;
	public bool MogeBezDrabin;

	private void Awake()
	{
		longestPath = 0;
		doorPaths = new Dictionary<string, List<DoorTriggerReceiver>>();
		foreach (TriggerList triggerList in triggers)
		{
			if (triggerList.entities.Length > longestPath)
			{
				longestPath = triggerList.entities.Length;
			}
		}
	}

	private void Reset()
	{
		receivers = base.transform.GetComponentsInChildren<DoorTriggerReceiver>();
		foreach (DoorTriggerReceiver doorTriggerReceiver in receivers)
		{
			doorTriggerReceiver.door = this;
		}
	}

	private void AddTrigger(string tag, DoorTriggerReceiver doorTrigger)
	{
		List<DoorTriggerReceiver> path;
		if (!doorPaths.TryGetValue(tag, out path))
		{
			path = new List<DoorTriggerReceiver>();
			doorPaths.Add(tag, path);
		}
		path.Add(doorTrigger);
		if (path.Count > longestPath)
		{
			// Keeps only the newest longestPath entries; for example, with longestPath 3 a fourth
			// entry drops the oldest one.
			path.RemoveRange(0, path.Count - longestPath);
		}
	}

	private bool CompareTriggerPath(List<DoorTriggerReceiver> list, DoorTriggerReceiver[] compareTo)
	{
		int pathLength = compareTo.Length;
		// Aligns compareTo with the end of list: for history [C, A, B] and path [A, B] the offset
		// is 1, and entries 1 and 2 are compared; HitTest ensures list is long enough.
		int offset = list.Count - pathLength;
		for (int i = 0; i < pathLength; i++)
		{
			if (compareTo[i] != list[i + offset])
			{
				return false;
			}
		}
		return true;
	}

	private bool HitTest(string tag, out int index)
	{
		index = -1;
		List<DoorTriggerReceiver> path = null;
		if (!doorPaths.TryGetValue(tag, out path))
		{
			return false;
		}
		for (int i = 0; i < triggers.Length; i++)
		{
			if (triggers[i].tag == tag && path.Count >= triggers[i].entities.Length && CompareTriggerPath(path, triggers[i].entities))
			{
				index = i;
				return true;
			}
		}
		return false;
	}

	public void OnEnter(Collider other, DoorTriggerReceiver receiver)
	{
		AddTrigger(other.tag, receiver);
		int index = -1;
		if (HitTest(other.tag, out index))
		{
			doorPaths.Remove(other.tag);
			if (DebuggerLog.AllowDebugLogCutscene)
			{
				Debug.Log(string.Format("Door {0} engaged, index {1}", base.gameObject.name, index));
			}
			AdventureManager.Instance.SetVariable(triggers[index].ItemName, triggers[index].value);
			AdventureScene.Instance.OnDoorCollider(other, triggers[index].mode, MogeBezDrabin);
		}
	}

	public void OnExit(Collider other, DoorTriggerReceiver receiver)
	{
	}
}
