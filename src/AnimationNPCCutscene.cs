/*
 * Plays a clip sequence on a character's master object and always waits for it. Start subscribes
 * to the sequencer's finished event and keeps IsPlaying true until that event fires, or ends at
 * once when there are no clips. The constructor reads the item id, clip count, clips and play
 * mode from the binary data.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationNPCCutscene : Cutscene
{

	public BaseAdventureItem item;
	public List<BaseAnimationCutsceneClip> clips;
	public SequencePlayMode playMode;

	public AnimationSequencer animationSequencer;

	public AnimationNPCCutscene(GameBinaryReader reader) : base(reader)
	{
		var id = reader.ReadInt32();
		item = AdventureScene.Instance.GetAdventureItem(id);

		if (item == null)
		{
			Debug.LogWarning(string.Format("AnimationNPCCut: object with id {0} cannot be found", id));
			IsPlaying = false;
		}

		var numClips = reader.ReadInt32();

		clips = new List<BaseAnimationCutsceneClip>();
		for (var i = 0; i < numClips; i++)
		{
			clips.Add(new BaseAnimationCutsceneClip(reader));
		}

		playMode = (SequencePlayMode)reader.ReadInt32();
	}

	public override void Start()
	{
		if (item == null)
		{
			IsPlaying = false;
			return;
		}
		base.Start();

		//Get the AnimationSequencer from the object
		animationSequencer = item.GetMasterGameObject().GetComponent<AnimationSequencer>();

		//If not, add one
		if (animationSequencer == null)
		{
			animationSequencer = item.GetMasterGameObject().AddComponent<AnimationSequencer>();
		}

		animationSequencer.PlaySequence(clips, playMode, item.gameObject);
		animationSequencer.sequenceFinished += OnAnimationFinished;

		IsPlaying = clips.Count > 0;
	}
	void OnAnimationFinished()
	{
		// Unsubscribing keeps a sequencer that is reused on the same object from calling this step
		// again when a later sequence finishes.
		animationSequencer.sequenceFinished -= OnAnimationFinished;
		IsPlaying = false;
	}
	/// <summary>
	/// The sequencer is halted only when the step was still waiting; otherwise the finished handler
	/// has already cleared IsPlaying.
	/// </summary>
	public override void Stop()
	{
		var playing = IsPlaying;
		base.Stop();
		if (playing)
		{
			animationSequencer.Stop();
		}
	}
}
