/// <summary>
/// Input gesture a hint refers to: none, drag or swipe.
/// </summary>
public enum AdvenutreItemInputHintType
{
    None = 0,
    Drag = 1,
    Swipe = 2
}
