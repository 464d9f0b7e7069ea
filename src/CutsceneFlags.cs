/*
 * Bit flags for a cutscene, with low bits 1 to 16 and high bits 4096 to 16384, leaving a gap
 * between them.
 */
using System;

[Flags]
public enum CutsceneFlags
{
    Default = 0,
    Blocker = 1,
    AllowFastForward = 2,
    FastForwardMarker = 4,
    CanBreak = 8, // 0x00000008
    ElseCutscene = 16, // 0x00000010
    GroupCutscene = 4096, // 0x00001000
    RootCutscene = 8192, // 0x00002000
    AmbientCutscene = 16384 // 0x00004000
}
