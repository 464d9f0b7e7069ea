/*
 * Plays a clip sequence on a scene object found by name with GameObject.Find, adding an
 * AnimationSequencer to it when it has none. The wait flag is read right after the name. When Wait
 * is set, Start subscribes to the finished event and the step stays playing until it fires;
 * otherwise, or with no clips, the step ends on the next update.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSceneObjectCutscene : Cutscene
{

	public GameObject itemObject;
	public List<BaseAnimationCutsceneClip> clips;
	public SequencePlayMode playMode;

	public AnimationSequencer animationSequencer;
	public bool Wait;

	public AnimationSceneObjectCutscene(GameBinaryReader reader) : base(reader)
	{
		var name = reader.ReadString();
		// The object is resolved only here at load time, and Start does not retry, so it must
		// already exist in the scene when the data is read.
		itemObject = GameObject.Find(name);

		Wait = reader.ReadBoolean();

		if (itemObject == null)
		{
			Debug.LogWarning(string.Format("AnimationSceneObjectCut: object {0} cannot be found", name));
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
		if (itemObject == null)
		{
			IsPlaying = false;
			return;
		}
		base.Start();

		//Get the AnimationSequencer from the object
		animationSequencer = itemObject.GetComponent<AnimationSequencer>();

		//If not, add one
		if (animationSequencer == null)
		{
			animationSequencer = itemObject.AddComponent<AnimationSequencer>();
		}

		if (Wait)
		{
			animationSequencer.sequenceFinished += OnAnimationFinished;
		}

		animationSequencer.PlaySequence(clips, playMode, itemObject);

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

		if (playing)
		{
			animationSequencer.Stop();
		}
	}
}
