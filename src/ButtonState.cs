/// <summary>
/// Display states for a button; the default zero value is `Enabled`.
/// </summary>
public enum ButtonState
{
    Enabled = 0,
    EnabledWithGlow = 1,
    Disabled = 2,
    Normal = 3,
    NormalWithoutScale = 4
}
