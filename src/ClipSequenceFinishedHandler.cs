/// <summary>
/// Callback with no parameters and no return value, carrying no sequence data.
/// </summary>
public delegate void ClipSequenceFinishedHandler();
