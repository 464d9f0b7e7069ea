/*
 * Follows the same flow as the item animation step but has no wait flag. Start plays the clip
 * sequence on the item's master object and stays playing until the sequencer's finished event
 * fires, or ends at once when there are no clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorItemCutscene : Cutscene
{

	public BaseAdventureItem item;
	public List<BaseAnimationCutsceneClip> clips;
	public SequencePlayMode playMode;
	public AnimationSequencer animationSequencer;

	/// <summary>
	/// The fields are read in order: item id, clip count, clips and play mode. The item is looked
	/// up only here, never in Start.
	/// </summary>
	public AnimatorItemCutscene(GameBinaryReader reader) : base(reader)
	{
		var id = reader.ReadInt32();
		item = AdventureScene.Instance.GetAdventureItem(id);

		if (item == null)
		{
			Debug.LogWarning(string.Format("AnimatorItemCut: object with id {0} cannot be found", id));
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
		IsPlaying = false;
	}

	/// <summary>
	/// Adds nothing of its own; the base finalizes once the finished event has cleared IsPlaying.
	/// </summary>
	public override bool Update()
	{
		return base.Update();
	}
}
