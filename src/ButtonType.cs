/// <summary>
/// Button behaviour variant, either `Default` at zero or `FocusColorMove`.
/// </summary>
public enum ButtonType
{
    Default = 0,
    FocusColorMove = 1
}
