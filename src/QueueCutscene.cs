/// <summary>
/// Adds a cutscene id to the manager's queue instead of playing it now, and finishes at once.
/// </summary>
public class QueueCutscene : Cutscene
{
	public QueueCutscene(GameBinaryReader reader) : base(reader) {
		cutsceneId = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		CutsceneManager.Instance.QueueCutscene(cutsceneId);
	}

	public int cutsceneId;
}
