/// <summary>
/// Four corners, `TopLeft` first and `BottonRight` last, numbered 0 to 3.
/// </summary>
public enum CloudOrientation
{
    TopLeft = 0,
    TopRight = 1,
    BottonLeft = 2,
    BottonRight = 3
}
