/// <summary>
/// Four sequence play modes numbered 0 to 3: Play, Blend, Cross, CrossQueue.
/// </summary>
public enum SequencePlayMode
{
	Play = 0,
	Blend = 1,
	Cross = 2,
	CrossQueue = 3
}
