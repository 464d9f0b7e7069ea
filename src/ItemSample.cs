/*
 * Poses an adventure item's animation at one point in a clip without playing it. Start enables the
 * clip at full weight, seeks it according to the flags, samples it once, disables it again and
 * then finishes.
 */
using UnityEngine;

public class ItemSample : Cutscene
{
	public ItemSample(GameBinaryReader reader) : base(reader) {
		clipName = reader.ReadString();
		int id = reader.ReadInt32();
		item = AdventureScene.Instance.GetAdventureItem(id);
		if (item == null) {
			Debug.LogWarning(string.Format("ItemSample: object with id {0} cannot be found", id));
			IsPlaying = false;
		}
		clipParameters = (ClipParameters)reader.ReadByte();
		time = reader.ReadSingle();
	}

	public override void Start() {
		if (item == null) {
			IsPlaying = false;
			return;
		}
		item.GetComponent<Animation>()[clipName].enabled = true;
		item.GetComponent<Animation>()[clipName].weight = 1;
		// If both flags are set, time is applied after normalizedTime and wins. A time of 0.5
		// means halfway through the clip with NormalizedStart, but half a second in with Start.
		if ((clipParameters & ClipParameters.NormalizedStart) == ClipParameters.NormalizedStart) {
			item.GetComponent<Animation>()[clipName].normalizedTime = time;
		}
		if ((clipParameters & ClipParameters.Start) == ClipParameters.Start) {
			item.GetComponent<Animation>()[clipName].time = time;
		}
		item.GetComponent<Animation>().Sample();
		item.GetComponent<Animation>()[clipName].enabled = false;
		if (DebuggerLog.Cutscenes) {
			Debug.Log("Sample = " + clipName + " == " + item.name);
		}
		IsPlaying = false;
		return;
	}

	public string clipName;

	public BaseAdventureItem item;

	public ClipParameters clipParameters;

	public float time;
}
