/// <summary>
/// Fade direction or `None`; `FadeIn` is the default zero value.
/// </summary>
public enum FadeType
{
    FadeIn = 0,
    FadeOut = 1,
    None = 2
}
