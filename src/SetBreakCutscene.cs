/// <summary>
/// Changes whether the whole root cutscene can be broken. RootCutscene.Start restores the start
/// value.
/// </summary>
public class SetBreakCutscene : Cutscene
{
	public SetBreakCutscene(GameBinaryReader reader) : base(reader) {
		state = reader.ReadBoolean();
	}

	public override void Start() {
		IsPlaying = false;
		Root.IsBreakable = state;
	}

	public bool state;
}
