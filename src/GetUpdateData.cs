/*
 * On a configurable key, logs how many MonoBehaviours are loaded. For each enabled one on an
 * active object, it then logs one line per instance member named Update, LateUpdate or
 * FixedUpdate. The line shows the object name, the type and the member, and passes the component
 * as log context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public class GetUpdateData : MonoBehaviour
{
	public KeyCode keyCode = KeyCode.L;

	void Update()
	{
		if (Input.GetKeyDown(keyCode))
		{
			DumpUpdates();
		}
	}

	void DumpUpdates()
	{
		var monobehaviours = FindObjectsOfType(typeof(MonoBehaviour));
		var ignore = new HashSet<string>
		{
			"Update",
			"LateUpdate",
			"FixedUpdate",
		};

		Debug.Log("MonoBehs " + monobehaviours.Length);
		foreach (MonoBehaviour mb in monobehaviours)
		{
			if (!mb.enabled)
			{
				continue;
			}
			if (!mb.gameObject.activeInHierarchy)
			{
				continue;
			}
			// A null filter returns every member, and the NonPublic flag means the usual private
			// Update methods are found too.
			var memberInfos = mb.GetType().FindMembers(MemberTypes.All,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null);
			foreach (var memberInfo in memberInfos)
			{
				// Despite the set's name, only members whose names are in it get logged, and each
				// overload logs a separate line.
				if (ignore.Contains(memberInfo.Name))
				{
					Debug.Log(string.Format("\"{0}\" {1}.{2}", mb.name, mb.GetType().Name, memberInfo.Name), mb);
				}
			}
		}
	}
}
