public enum DetectorMode
{
    /// <summary>
    /// `Both` is 3, which equals `WalkDir` OR `PadDir` bitwise, though the enum is not marked
    /// `Flags`.
    /// </summary>
    Any = 0,
    WalkDir = 1,
    PadDir = 2,
    Both = 3
}
