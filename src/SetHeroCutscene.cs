/// <summary>
/// Makes the given id the scene's current hero and finishes at once.
/// </summary>
public class SetHeroCutscene : Cutscene
{
	public SetHeroCutscene(GameBinaryReader reader) : base(reader) {
		heroId = reader.ReadInt32();
	}

	public override void Start() {
		IsPlaying = false;
		AdventureScene.Instance.CurrentHeroId = heroId;
	}

	public int heroId;
}
