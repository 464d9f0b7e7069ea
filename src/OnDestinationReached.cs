/// <summary>
/// Parameterless, void-returning callback signature named for reaching a destination.
/// </summary>
public delegate void OnDestinationReached();
