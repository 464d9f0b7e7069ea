/*
 * Plays a custom animation by id on an item or a character. If the id resolves to an item or
 * character that has an animator, the step only sets that animator's CustomAnimation integer and
 * finishes. Otherwise it goes through the character's NPCController and may wait for a matching
 * AnimationFinished event. When isVariable is set, the id read from the data names an adventure
 * variable, and that variable's current value becomes the animation id at start.
 */
using UnityEngine;

public class AvatarAnimationCutscene : SynchronizedCutscene
{
	public int itemId;
	public int animationId;
	public bool isVariable;
	public AdventureVariable variable;
	public bool Wait;

	public AdventureNPC npc;
	public AdventureItem it;

	public AvatarAnimationCutscene(GameBinaryReader reader) : base(reader)
	{
		itemId = reader.ReadInt32();
		Wait = reader.ReadBoolean();
		isVariable = reader.ReadBoolean();
		animationId = reader.ReadInt32();
		if (isVariable)
		{
			variable = AdventureManager.Instance.GetAdventureVariable(animationId);
		}
	}

	public override void Start()
	{
		// The item is cached after the first successful lookup, so repeated starts skip the
		// search.
		if (it == null)
		{
			it = AdventureScene.Instance.GetAdventureItem<AdventureItem>(itemId);

			if (it == null)
			{
				Debug.LogWarning(string.Format("AvatarAnimationCutscene: Item not found, id {0}, root {1}", Id, Root.Id));
				IsPlaying = false;
				return;
			}
		}

		if (it.animator != null)
		{
			// This uses Unity's object-to-bool conversion, which is false for a destroyed
			// animator; in either case the step finishes without waiting.
			if (it.animator)
			{
				var customId = variable != null ? variable.value : animationId;
				it.animator.SetInteger("CustomAnimation", customId);
				if (DebuggerLog.Cutscenes)
				{
					Debug.Log("AvatarAnimationCutscnen: Item Custom Animation: " + customId);
				}
			}

			IsPlaying = false;

			return;
		}



		if (npc == null)
		{
			npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(itemId);

			if (npc == null)
			{
				Debug.LogWarning(string.Format("AvatarAnimationCutscene: NPC not found, id {0}, root {1}", Id, Root.Id));
				IsPlaying = false;
				return;
			}
		}

		if (npc.animator != null)
		{
			if (npc.animator)
			{
				npc.animator.SetInteger("CustomAnimation", animationId);
				if (DebuggerLog.Cutscenes)
				{
					Debug.Log("AvatarAnimationCutscnen: NPC Custom Animation: " + animationId);
				}
			}

			IsPlaying = false;

			return;
		}

		if (npc.NPCController == null || npc.NPCController.Agent == null)
		{
			Debug.LogWarning(string.Format("AvatarAnimationCutscene: NPC does not have npccontroller nor agent, id {0}, root {1}", Id, Root.Id));
			IsPlaying = false;
			return;
		}


		if (isVariable && variable == null)
		{
			Debug.LogWarning(string.Format("AvatarAnimationCutscnen: variable id {0} not found, root {1}", animationId, Root.Id));
			IsPlaying = false;
			return;
		}

		if (variable != null)
		{
			// animationId is overwritten here, so the variable's value at start, for example 7, is
			// what later finished events are compared against.
			animationId = variable.value;
		}


		base.Start();
		if (Wait && !IsPlaying) return;

		// Without Wait, the animation still plays but the step ends on the next Update and no
		// controller events are subscribed.
		IsPlaying = Wait;

		npc.NPCController.StopAnimation();

		SetupAnimation();

		if (IsPlaying)
		{
			npc.NPCController.AnimationFinished += NPCController_AnimationFinished;
			npc.NPCController.UnblockCutscene += OnBlockerEvent;
		}

		npc.NPCController.PlayAnimation(animationId);


	}

	/// <summary>
	/// Clears only the Blocker bit in Flags; IsPlaying is left unchanged.
	/// </summary>
	private void OnBlockerEvent()
	{
		IsBlocker = false;
	}

	public virtual void SetupAnimation()
	{

	}




	void NPCController_AnimationFinished(int i)
	{
		if (DebuggerLog.NPCController)
		{
			Debug.Log("FINISH " + i);
		}

		// A finished event for another id, for example 3 while waiting on 7, is ignored and the
		// step keeps playing.
		if (i != animationId)
		{
			if (DebuggerLog.NPCController)
			{
				Debug.LogWarning(string.Format("Invalid finished avatar animation id {0} =? {1}", i, animationId));
			}

			return;
		}

		IsPlaying = false;
	}

	/// <summary>
	/// Both handlers are removed and animation id 1 is played on the controller, replacing the
	/// custom animation.
	/// </summary>
	public override void OnSync(bool preSync)
	{
		if (DebuggerLog.Cutscenes)
		{
			Debug.Log("Animation on sync " + preSync);
		}

		base.OnSync(preSync);
		npc.NPCController.AnimationFinished -= NPCController_AnimationFinished;
		npc.NPCController.UnblockCutscene -= OnBlockerEvent;
		npc.NPCController.PlayAnimation(1);
	}

	public override void FinalizeCutscene()
	{
		if (npc != null && npc.NPCController != null)
		{
			npc.NPCController.AnimationFinished -= NPCController_AnimationFinished;
			npc.NPCController.UnblockCutscene -= OnBlockerEvent;
		}
		base.FinalizeCutscene();
	}


	/// <summary>
	/// Plays animation id 1 only when the step was still waiting, as OnSync does.
	/// </summary>
	public override void Stop()
	{
		var playing = IsPlaying;

		base.Stop();

		if (playing)
		{
			npc.NPCController.PlayAnimation(1);
		}
	}

}
