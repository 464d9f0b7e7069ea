/// <summary>
/// Callback given a single `Cutscene` and returning nothing.
/// </summary>
public delegate void CutsceneFinishedEventHandler(Cutscene cut);
