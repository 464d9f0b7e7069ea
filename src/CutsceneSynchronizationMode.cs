/// <summary>
/// Synchronization choice for a cutscene; `None`, the default, is zero.
/// </summary>
public enum CutsceneSynchronizationMode
{
    None = 0,
    Synchornize = 1,
    SynchronizeCustom = 2
}
