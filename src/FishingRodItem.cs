/// <summary>
/// An AdventureItem whose OnTouchDown is overridden with an empty body, so touching it does nothing
/// here.
/// </summary>
public class FishingRodItem : AdventureItem
{
	public override void OnInitialize()
	{
		base.OnInitialize();
	}

	public override void OnTouchDown(BroadcastCollider broadcastCollider)
	{
	}
}
