/*
 * Poses a scene GameObject at one point of a named Animation clip without playing it; the object
 * is found by hierarchy path when the step is read. Start checks that the object and the clip
 * exist, enables the clip at full weight, seeks it, samples it once and disables it again.
 */
using System;
using UnityEngine;

public class SceneObjectSample : Cutscene
{
	public SceneObjectSample(GameBinaryReader reader) : base(reader) {
		clipName = reader.ReadString();
		string path = reader.ReadString();
		itemObject = GameObject.Find(path);
		if (itemObject == null) {
			Debug.LogWarning(string.Format("SceneObcjectSample: object {0} cannot be found", path));
			IsPlaying = false;
		}
		clipParameters = (ClipParameters)reader.ReadByte();
		time = reader.ReadSingle();
	}

	public override void Start() {
		IsPlaying = false;
		if (itemObject == null) {
			Debug.LogWarning("[SceneObjectSample] Item Object for animation " + clipName + " not exist");
			return;
		}

		// A missing clip logs a warning and ends the step without touching the pose.
		if (itemObject.GetComponent<Animation>()[clipName] == null) {
			Debug.LogWarning("[SceneObjectSample] Animation " + clipName + " is not attached to Item Object " + itemObject.name);
			return;
		}

		itemObject.GetComponent<Animation>()[clipName].enabled = true;
		itemObject.GetComponent<Animation>()[clipName].weight = 1f;
		if ((clipParameters & ClipParameters.NormalizedStart) == ClipParameters.NormalizedStart) {
			itemObject.GetComponent<Animation>()[clipName].normalizedTime = time;
		}
		// When both flags are set, time is written last and overrides normalizedTime.
		if ((clipParameters & ClipParameters.Start) == ClipParameters.Start) {
			itemObject.GetComponent<Animation>()[clipName].time = time;
		}
		itemObject.GetComponent<Animation>().Sample();
		itemObject.GetComponent<Animation>()[clipName].enabled = false;
	}

	public string clipName;

	public GameObject itemObject;

	public ClipParameters clipParameters;

	public float time;
}
