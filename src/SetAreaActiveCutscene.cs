/// <summary>
/// Turns the scene area with the given id on or off according to the read flag, and finishes at
/// once.
/// </summary>
public class SetAreaActiveCutscene : Cutscene
{
	public SetAreaActiveCutscene(GameBinaryReader reader) : base(reader) {
		areaId = reader.ReadInt32();
		state = reader.ReadBoolean();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureScene.Instance.SetAreaActive(areaId, state);
	}

	public int areaId;

	public bool state;
}
