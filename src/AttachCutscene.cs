/// <summary>
/// Attaches one scene item to a named socket on another when started, then finishes at once; both
/// items are looked up by id while the data is read.
/// </summary>
public class AttachCutscene : Cutscene
{
	public BaseAdventureItem sourceItem;
	public BaseAdventureItem targetItem;
	public string socketName;

	public AttachCutscene(GameBinaryReader reader) : base(reader)
	{
		var sourceId = reader.ReadInt32();
		var targetId = reader.ReadInt32();
		socketName = reader.ReadString();

		sourceItem = AdventureScene.Instance.GetAdventureItem(sourceId);
		targetItem = AdventureScene.Instance.GetAdventureItem(targetId);
	}

	public override void Start()
	{
		if (sourceItem == null || targetItem == null)
		{
			IsPlaying = false;
			return;
		}
		sourceItem.Attach(targetItem.GetSocketByName(socketName));
		IsPlaying = false;
	}
}
