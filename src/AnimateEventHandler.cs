/// <summary>
/// Callback that receives only an integer id and returns nothing.
/// </summary>
public delegate void AnimateEventHandler(int id);
