/// <summary>
/// Callback signature taking the ButtonBase instance it concerns, returning nothing.
/// </summary>
public delegate void OnButtonBegin(ButtonBase button);
