/// <summary>
/// Callback signature receiving the InputMode value for an input change.
/// </summary>
public delegate void OnInputChangedEventHandler(InputMode mode);
