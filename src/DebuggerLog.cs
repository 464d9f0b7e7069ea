/*
 * Global switches that turn debug logging for each subsystem on or off. Callers check a flag
 * before logging, as CursorScript does with Cursors around its lock and unlock messages. Most
 * flags start off, with CutsceneManager and Cutscenes on. LogMePlenty turns every flag on at once
 * and has no matching reset.
 */
using UnityEngine;
public static class DebuggerLog
{
    
    // Debug Switches
    public static bool  PlayerPrefs = false;
    public static bool  AdventureManager = false;
    public static bool  AdventureScene = false;
    public static bool  CutsceneManager = true;
    public static bool  Cutscenes = true;
    public static bool  WalkCutscene = false;
    public static bool  NPCController = false;
    public static bool  Platform = false;
    public static bool  SoundSystem = false;
    public static bool  AllowDebugLogCutscene = false;
    public static bool  AdventureItem = false;
    public static bool  SaveGameSystem = false;
    public static bool  Cursors = false;
    public static bool  CameraCourtains = false;
    public static bool  Input = false;
    public static bool  FinalScene = false;
    public static bool TextureLoader = false;
    public static bool TorberaSceny = false;
    
    public static void LogMePlenty()
    {
        PlayerPrefs = true;
        AdventureManager = true;
        AdventureScene = true;
        CutsceneManager = true;
        Cutscenes = true;
        WalkCutscene = true;
        NPCController = true;
        Platform = true;
        SoundSystem = true;
        AllowDebugLogCutscene = true;
        AdventureItem = true;
        SaveGameSystem = true;
        Cursors = true;
        CameraCourtains = true;
        Input = true;
        FinalScene = true;
        TorberaSceny = true;
        TextureLoader = true;
    }

}
