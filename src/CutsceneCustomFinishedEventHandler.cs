/// <summary>
/// Callback given the cutscene and an integer custom event code.
/// </summary>
public delegate void CutsceneCustomFinishedEventHandler(Cutscene cut, int customEvent);
