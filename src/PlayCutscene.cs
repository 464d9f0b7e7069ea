/// <summary>
/// Starts another cutscene by id through the manager's checked play call and finishes at once.
/// </summary>
public class PlayCutscene : Cutscene
{
	public PlayCutscene(GameBinaryReader reader) : base(reader) {
		cutsceneId = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		CutsceneManager.Instance.PlayCutsceneChecked(cutsceneId, true);
	}

	public int cutsceneId;
}
