/*
 * Plays a list of animation clips on a scene item through an AnimationSequencer on the item's
 * master object. It can hold the cutscene open until the sequence reports that it has finished.
 * The constructor reads the item id, wait flag, clip count, clips and play mode in that order from
 * the binary data. Start repeats the item lookup if it failed while the data was read.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationItemCutscene : Cutscene
{
	public BaseAdventureItem item;
	public List<BaseAnimationCutsceneClip> clips;
	public SequencePlayMode playMode;

	public AnimationSequencer animationSequencer;
	public int itemId;
	public bool Wait;

	public AnimationItemCutscene(GameBinaryReader reader) : base(reader)
	{
		itemId = reader.ReadInt32();
		Wait = reader.ReadBoolean();

		item = AdventureScene.Instance.GetAdventureItem(itemId);

		if (item == null)
		{
			Debug.LogWarning(string.Format("AnimationItemCut: object with id {0} cannot be found", itemId));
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
		base.Start();

		// The item may not exist yet when the scene data is read, so it is looked up again here; a
		// second miss ends the step at once.
		if (item == null)
		{
			item = AdventureScene.Instance.GetAdventureItem(itemId);

			if (item == null)
			{
				Debug.LogWarning(string.Format("AnimationItemCut: object with id {0} cannot be found", itemId));
				IsPlaying = false;
				return;
			}
		}

		//Get the AnimationSequencer from the object
		animationSequencer = item.GetMasterGameObject().GetComponent<AnimationSequencer>();

		//If not, add one
		if (animationSequencer == null)
		{
			animationSequencer = item.GetMasterGameObject().AddComponent<AnimationSequencer>();
		}

		if (Wait)
		{
			animationSequencer.sequenceFinished += OnAnimationFinished;
		}

		animationSequencer.PlaySequence(clips, playMode, item.gameObject);

		// With Wait false the sequence keeps running, but the step ends on the next Update and no
		// finished handler is attached.
		IsPlaying = Wait && clips.Count > 0;
	}

	void OnAnimationFinished()
	{
		animationSequencer.sequenceFinished -= OnAnimationFinished;

		IsPlaying = false;
	}

	public override void Stop()
	{
		var playing = IsPlaying;

		base.Stop();

		// Only a sequence still being waited on is stopped, because base.Stop has already cleared
		// IsPlaying by this point.
		if (playing)
		{
			animationSequencer.Stop();
		}
	}

	public override bool Update()
	{
		return base.Update();
	}
}
