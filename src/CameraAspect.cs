/// <summary>
/// Screen aspect ratios by name; the default zero value is `ASPECT_16_9`.
/// </summary>
public enum CameraAspect
{
    ASPECT_16_9 = 0,
    ASPECT_16_96 = 1,
    ASPECT_16_10 = 2,
    ASPECT_4_3 = 3,
    ASPECT_3_2 = 4
}
