/// <summary>
/// Turns fast-forward on or off for the root cutscene, whose Start resets it to off.
/// </summary>
public class SetFastForwardCutscene : Cutscene
{
	public SetFastForwardCutscene(GameBinaryReader reader) : base(reader) {
		state = reader.ReadBoolean();
	}

	public override void Start() {
		IsPlaying = false;
		Root.CanFastForward = state;
	}

	public bool state;
}
