/// <summary>
/// Callback told which `FadeType` has finished.
/// </summary>
public delegate void FadeFinishedEventHandler(FadeType fadeType);
