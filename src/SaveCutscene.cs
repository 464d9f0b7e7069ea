/// <summary>
/// Saves the game into the script's slot number through the manager and finishes at once.
/// </summary>
public class SaveCutscene : Cutscene
{
	public SaveCutscene(GameBinaryReader reader) : base(reader) {
		slot = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureManager.Instance.SaveGame(slot);
	}

	public int slot;
}
