/*
 * Turns an NPC to face a scene object found by its hierarchy path. The path is resolved with
 * GameObject.Find on the first Start and the transform is cached. The NPC is looked up again if it
 * was missing when the step was read.
 */
using System;
using UnityEngine;

public class LookAtObjectCutscene : Cutscene
{
	public LookAtObjectCutscene(GameBinaryReader reader) : base(reader) {
		npcId = reader.ReadInt32();
		objPath = reader.ReadString();
		now = reader.ReadBoolean();
		npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(npcId);
	}

	public override void Start() {
		IsPlaying = false;
		if (!String.IsNullOrEmpty(objPath) && (lookAtTr == null)) {
			if (DebuggerLog.Cutscenes) Debug.Log("Looking for Look...");
			// GameObject.Find returns only active objects, so the target must be active when this
			// step starts.
			GameObject lookAtGO = GameObject.Find(objPath);
			if (lookAtGO != null) {
                lookAtTr = lookAtGO.transform;
                if (DebuggerLog.Cutscenes) Debug.Log("...Found..." + lookAtTr.name);
            }
			if (lookAtTr == null) {
				Debug.LogWarning(string.Format("LookAtObjectCutscene::object \"{0}\" not found", objPath));
				return;
			}
		} else {
			if (DebuggerLog.Cutscenes) Debug.Log("...Theres no need to look for target...");
		}

		if ((npcId != -1) && (npc == null)) {
			npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(npcId);
			if (npc == null) {
				Debug.LogWarning(string.Format("LookAtObjectCutscene::npc \"{0}\" not found", npcId));
				return;
			}
		}

		if (npc == null) {
			Debug.LogWarning(string.Format("LookAtObjectCutscene::npc \"{0}\" not found", npcId));
			return;
		}

		// With an empty objPath, lookAtTr stays null at this point.
		npc.LookAt(lookAtTr, now);
	}

	public int npcId;

	public AdventureNPC npc;

	public string objPath;

	public bool now;

	public Transform lookAtTr;
}
