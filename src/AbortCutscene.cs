/// <summary>
/// Ends the whole cutscene tree at once by aborting its root when started.
/// </summary>
public class AbortCutscene : Cutscene
{
	public AbortCutscene(GameBinaryReader reader) : base(reader)
	{
	}

	public override void Start()
	{
		IsPlaying = false;

		Root.Abort();
	}
}
