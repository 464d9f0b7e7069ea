/*
 * The top node of a cutscene tree, read with its name, item id, mode, start breakability and area
 * name. It owns the per-run records that other steps report into: which cutscenes finished, which
 * custom events each one reached, and which NPCs must return to idle. Start wipes these records
 * before the group runs. FinalizeCutscene sends the listed NPCs back to idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RootCutscene : GroupCutscene
{
	public RootCutscene(GameBinaryReader reader) : base(reader) {
		cutsceneName = reader.ReadString();
		itemId = reader.ReadInt32();
		mode = (AdventureCutsceneMode)reader.ReadInt16();
		canBreakOnStart = reader.ReadBoolean();
		areaName = reader.ReadString();
	}

	public override void Initialize() {
		idleNPCs = new List<AdventureNPC>();
		finishedCutscenes = new HashSet<Cutscene>();
		finishedCustomEvents = new Dictionary<Cutscene, HashSet<int>>();
		// Set before base.Initialize, so anything it runs already sees this node as the root, with
		// its collections allocated.
		Root = this;
		Parent = null;
		base.Initialize();
	}

	public override void Start() {
		// Resets the per-run flags that SetBreakCutscene and SetFastForwardCutscene may have
		// changed during an earlier run.
		IsBreakable = canBreakOnStart;
		CanFastForward = false;
		finishedCutscenes.Clear();
		finishedCustomEvents.Clear();
		idleNPCs.Clear();
		base.Start();
	}

	/// <summary>
	/// A finished cutscene counts as having reached every custom event. After AddCustomEvent(c, 3),
	/// the call (c, 3) returns true and (c, 4) returns false until c finishes.
	/// </summary>
	public virtual bool HasCustomFinished(Cutscene cut, int custom) {
		if (HasCutsceneFinished(cut)) {
			return true;
		}
		HashSet<int> hashSet = null;
		if (finishedCustomEvents.TryGetValue(cut, out hashSet)) {
			return hashSet.Contains(custom);
		}
		return false;
	}

	public virtual bool HasCutsceneFinished(Cutscene cut) {
		return finishedCutscenes.Contains(cut);
	}

	public void AddCustomEvent(Cutscene cut, int customId) {
		if (DebuggerLog.Cutscenes) {
			Debug.Log(string.Format("Adding custom cutId {0}, custom {1}", cut.Id, customId));
		}
		HashSet<int> hashSet = null;
		if (!finishedCustomEvents.TryGetValue(cut, out hashSet)) {
			hashSet = new HashSet<int>();
			finishedCustomEvents.Add(cut, hashSet);
		}
		hashSet.Add(customId);
	}

	public void AddFinishedCutscene(Cutscene cut) {
		finishedCutscenes.Add(cut);
	}

	public void Abort() {
		Stop();
	}

	public override void FinalizeCutscene() {
		base.FinalizeCutscene();
		for (int i = 0; i < idleNPCs.Count; i++) {
			idleNPCs[i].StartIdle(null);
		}
		idleNPCs.Clear();
		CutsceneManager.Instance.CursorLockCheck();
	}

	public void AddIdleNPC(AdventureNPC adventureNPC) {
		if (!idleNPCs.Contains(adventureNPC)) {
			idleNPCs.Add(adventureNPC);
		}
	}

	public int itemId;

	public AdventureCutsceneMode mode;

	public string areaName;

	public string cutsceneName;

	private List<AdventureNPC> idleNPCs;

	private HashSet<Cutscene> finishedCutscenes;

	private Dictionary<Cutscene, HashSet<int>> finishedCustomEvents;

	protected bool canBreakOnStart;

	public bool CanFastForward;
}
