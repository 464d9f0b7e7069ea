/// <summary>
/// Tells whether adventure item data describes an item or an NPC.
/// </summary>
public enum AdventureItemDataType
{
    Item = 0,
    NPC = 1
}
