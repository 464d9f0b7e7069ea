/// <summary>
/// Enables the walk surface with the script's index in the scene and finishes at once.
/// </summary>
public class SetActiveMeshCutscene : Cutscene
{
    public SetActiveMeshCutscene(GameBinaryReader reader) : base(reader)
    {
        walkIdx = reader.ReadInt32();
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.EnableSurface(walkIdx);
    }

    public int walkIdx;
}
