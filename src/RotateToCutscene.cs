/*
 * Rotates an NPC toward a named scene object and keeps the step playing until the NPC's controller
 * raises WalkFinished. The NPC and the target are resolved when the step is read, and Start looks
 * the target up again if it is still missing. Stop detaches the handler and halts the controller
 * only if the rotation was interrupted.
 */
using System;
using UnityEngine;

public class RotateToCutscene : Cutscene
{
	public RotateToCutscene(GameBinaryReader reader) : base(reader) {
		npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(reader.ReadInt32());
		rotationTo = reader.ReadString();
		needStop = reader.ReadBoolean();
		FindParams();
	}

	public override void Initialize()
	{
		base.Initialize();
		if (npc == null)
		{
            Debug.LogWarning("[WalkCutscene::Initialize] NPC item not found");
        }
	}

	protected void FindParams()
    {
		if (String.IsNullOrEmpty(rotationTo))
		{
			return;
		}
        // The found object is cached, so GameObject.Find runs only until it succeeds.
        if (rotateToGameObject == null) {
            rotateToGameObject = GameObject.Find(rotationTo);
            if (rotateToGameObject == null) {
                Debug.LogWarning(string.Format("[WalkCutscene::WalkCutscene] cannot find rotate to target gameobject: \"{0}\"", rotationTo));
            }
        }
    }

	public override void Start()
	{
		base.Start();
        FindParams();
        if (npc != null && npc.NPCController != null && rotateToGameObject != null)
        {
			IsPlaying = true;
			if (needStop)
			{
				npc.NPCController.Stop(true);
			}
			// Subscribed before RotateTo, so a rotation that finishes during that call still
			// clears IsPlaying.
			npc.NPCController.WalkFinished += OnWalkFinished;
			npc.NPCController.RotateTo(rotateToGameObject, needStop);
        }
        else
        {
			Debug.LogWarning("rotateto cutscene failed");
			IsPlaying = false;
        }
    }

	public override void Stop()
	{
		// Captured before base.Stop, so the check below still knows whether the rotation was
		// running.
		bool isPlaying = IsPlaying;
		base.Stop();
		if (npc != null && npc.NPCController != null)
		{
			npc.NPCController.WalkFinished -= OnWalkFinished;
		}
		if (isPlaying && npc != null && npc.NPCController != null)
		{
			npc.NPCController.Stop(false);
		}
	}

    void OnWalkFinished()
    {
		if (DebuggerLog.Cutscenes) {
            Debug.Log("[RotateToCutscene] OnWalkFinished");
        }
        IsPlaying = false;
        if (npc != null && npc.NPCController != null)
        {
            npc.NPCController.WalkFinished -= OnWalkFinished;
        }
    }

    public GameObject rotateToGameObject;
    public AdventureNPC npc;
    public string rotationTo;
    public bool needStop;
}
