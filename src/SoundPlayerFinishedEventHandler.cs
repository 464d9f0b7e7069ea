/// <summary>
/// Callback signature receiving the SoundPlayer instance that is its source.
/// </summary>
public delegate void SoundPlayerFinishedEventHandler(SoundPlayer source);
