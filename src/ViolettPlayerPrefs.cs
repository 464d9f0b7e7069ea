/*
 * Holds the player's settings in static fields and keeps them in one binary file. Initialize loads
 * once, and a missing, unreadable or unknown-version file falls back to SetDefaults. Each setter
 * calls Commit, which rewrites the whole file at once; while a commit group is open, the write is
 * held until EndCommitGroup. On platforms that require it, the file is written to a temporary path
 * and then moved into place, and LoadPrefs recovers that temporary file if the move never
 * finished.
 */
using System;
using System.IO;
using System.Collections;

public static class ViolettPlayerPrefs {
    public const int _BestiaryPageCount = 21;
    public const int MAX_SAVES = 10;
    /// <summary>
    /// Written as the first int of the file; version 13 files are still read and upgraded, and any
    /// other value causes defaults.
    /// </summary>
    public const int VERSION_CURRENT = 14;

    /// <summary>
    /// Set when Commit is called while inCommit is true, so EndCommitGroup knows a write is owed.
    /// </summary>
    static bool commitedInGroup = false;

    // Ustawienia
    static BitArray bestiaryPages = null;
    static float musicVol = 0.0f;
    static float sfxVol = 0.0f;
    static ViolettPlayerPrefsFlags flags = (ViolettPlayerPrefsFlags)0;
    static int languageID = 0;

    public static bool isFullscreen = false;
    public static int resX;
    public static int resY;

    static int lastSaveGameSlot;

    static bool prefsInitialized = false;

    public static bool IsFlagEnabled(ViolettPlayerPrefsFlags flag) {
        // True when any bit of flag is set, unlike the property getters below, which need every
        // bit of their flag.
        return ((flags & flag) != 0);
    }

    public static bool IsBestiaryPageAvailable(int page) {
        // Throws before Initialize, while bestiaryPages is null, and for a page outside 0 to
        // BestiaryPageCount - 1.
        return bestiaryPages.Get(page);
    }
    public static int BestiaryPageCount
    {
        get
        {
            if(bestiaryPages==null)
                return 0;
            return bestiaryPages.Length;
        }
    }

    public static void SetBestiaryPageAvailability(int page, bool state = true) {
        // Skips when the pages are missing or empty. It does not commit, so the change is saved by
        // the next setter that does.
        if(BestiaryPageCount>0)
        bestiaryPages.Set(page, state);
    }

    public static bool AllBestiaryPagesUnlocked() {
        int counter = 0;

        // Page 0 is skipped, since SetDefaults always unlocks it. With 21 pages, all of pages 1 to
        // 20 must be set, giving 20 >= 21 - 1.
        for (int i = 1; i < bestiaryPages.Length; i++) {
            if(bestiaryPages[i]) {
                counter++;
            }
        }

        return counter >= _BestiaryPageCount - 1;
    }

    public static void EnableFlag(ViolettPlayerPrefsFlags flag, bool state) {
        if (state) {
            Flags |= flag;
        } else {
            Flags &= ~flag;
        }

        Commit();

    }

    #region USTAWIENIA

    public static float MusicVolume {
        get {
            return musicVol;
        }

        set {
            musicVol = value;
            Commit();
        }
    }

    public static float SfxVolume {
        get {
            return sfxVol;
        }

        set {
            sfxVol = value;
            Commit();
        }
    }

    public static bool FullScreen {
        get {
            return (flags & ViolettPlayerPrefsFlags.FullScreen) == ViolettPlayerPrefsFlags.FullScreen;
        }

        set {
            EnableFlag(ViolettPlayerPrefsFlags.FullScreen, value);
        }
    }

    public static bool AllowHelpHints
    {
        get
        {
            return (flags & ViolettPlayerPrefsFlags.AllowHelpHints) == ViolettPlayerPrefsFlags.AllowHelpHints;
        }

        set
        {
            EnableFlag(ViolettPlayerPrefsFlags.AllowHelpHints, value);
        }
    }

    public static bool SocialAutoLogin {
        get {
            return (flags & ViolettPlayerPrefsFlags.SocialAutoLogin) == ViolettPlayerPrefsFlags.SocialAutoLogin;
        }

        set {
            EnableFlag(ViolettPlayerPrefsFlags.SocialAutoLogin, value);
        }
    }

    public static bool LanguageForced {
        get {
            return (flags & ViolettPlayerPrefsFlags.LanguageForced) == ViolettPlayerPrefsFlags.LanguageForced;
        }

        set {
            EnableFlag(ViolettPlayerPrefsFlags.LanguageForced, value);
        }
    }

    public static bool LowestQuality {
        get {
            return (flags & ViolettPlayerPrefsFlags.LowestQuality) == ViolettPlayerPrefsFlags.LowestQuality;
        }

        set {
            EnableFlag(ViolettPlayerPrefsFlags.LowestQuality, value);
        }
    }

    public static bool NoSwipe
    {
        get
        {
            // A gamepad forces no-swipe, whatever the stored flag says.
            if (Platform.InputManagerScript.UseGamePad)
                return true;

            return (flags & ViolettPlayerPrefsFlags.NoSwipe) == ViolettPlayerPrefsFlags.NoSwipe;
        }

        set
        {
            EnableFlag(ViolettPlayerPrefsFlags.NoSwipe, value);
        }
    }

    public static bool NewHints
    {
        get
        {
            // Always true; the setter still stores the bit in the file.
            return true;
        }

        set
        {
            EnableFlag(ViolettPlayerPrefsFlags.NewHints, value);
        }
    }

    public static ViolettPlayerPrefsFlags Flags {
        get {
            return flags;
        }

        set {
            flags = value;
            Commit();
        }
    }

    public static int LanguageID {
        get {
            return languageID;
        }

        set {
            languageID = value;
            Commit();
        }
    }    

    #endregion

    public static int LastSaveGameSlot
    {
        get
        {
            return lastSaveGameSlot;
        }

        set
        {
            // Writes only when the slot actually changes.
            if (lastSaveGameSlot != value)
            {
                lastSaveGameSlot = value;
                Commit();
            }
        }
    }

    public static void Initialize() {
        if (!prefsInitialized) {
            if(DebuggerLog.PlayerPrefs)
                UnityEngine.Debug.Log("LOADING PREFS");
            UnityEngine.Debug.Log("Initialize() -> Load()");
            Load();
        }
    }

    public static void Load() {
        // Set before reading, so a failing load is not retried by later Initialize calls.
        prefsInitialized = true;

        bool result = false;

        try {
            result = LoadPrefs();
        } catch(Exception) {
            // Clears inCommit, so an exception thrown inside SetDefaults, between its
            // BeginCommitGroup and EndCommitGroup, cannot leave later Commits held back.
            inCommit = false;
        }

        if (!result) {
            SetDefaults();
        }
    }

    public static void SetDefaults() {
        // Fields are assigned directly, not through the setters, so nothing is committed inside
        // the group and EndCommitGroup writes nothing. The defaults reach the file with the next
        // setter call.
        BeginCommitGroup();

        isFullscreen = false;
        resX = 1280;
        resY = 720;
        languageID = 0;
        flags = ((ViolettPlayerPrefsFlags)0);
        musicVol = 0.9f;
        sfxVol = 0.9f;
        lastSaveGameSlot = -1;

        // Replaces the zero flags above, so defaults have AllowHelpHints and NoSwipe set.
        flags = ViolettPlayerPrefsFlags.AllowHelpHints | ViolettPlayerPrefsFlags.NoSwipe;

        // Bestiarium
        bestiaryPages = new BitArray(_BestiaryPageCount);
        bestiaryPages.Set(0, true);


        EndCommitGroup();
    }

    public static void BeginCommitGroup() {
        if(DebuggerLog.PlayerPrefs)
            UnityEngine.Debug.Log("BEGIN COMMIT GROUP");
        inCommit = true;
        // Groups are not counted, so a nested Begin is closed by the first EndCommitGroup.
        commitedInGroup = false;
        if (DebuggerLog.PlayerPrefs)
            UnityEngine.Debug.Log("END COMMIT GROUP");
    }

    public static void EndCommitGroup() {
        inCommit = false;
        // One write covers every Commit made inside the group.
        if (commitedInGroup) {
            Commit();
            commitedInGroup = false;
        }
    }

    public static void Commit() {
        if (inCommit) {
            commitedInGroup = true;
            return;
        }
        // Write failures are swallowed, leaving the values changed in memory but not on disk. This
        // includes a Commit before Initialize, which fails on the null bestiaryPages.
        try {

            CommitPrefs();
        } catch (Exception) {
            // Nie można zapisać ustawień. Błąd.
        }
    }

    static bool inCommit = false;

    static bool LoadPrefs() {
        // A missing main file beside an existing temporary one means the last write stopped
        // between deleting and moving, so the temporary copy is promoted first.
        if (Platform.Current.ShouldWriteTempFirst && !Platform.Current.IsFileExists(Platform.Current.GetViolettPrefsPath(false)) && Platform.Current.IsFileExists(Platform.Current.GetViolettPrefsPath(true))) {
            Platform.Current.MoveFile(Platform.Current.GetViolettPrefsPath(true), Platform.Current.GetViolettPrefsPath(false));
        }

        byte[] data = null; ;

        if (Platform.Current.IsFileExists(Platform.Current.GetViolettPrefsPath(false))) {
            Platform.Current.ReadFile(Platform.Current.GetViolettPrefsPath(false), out data);
        } else {
            return false; // no prefs file
        }

        MemoryStream ms = new MemoryStream(data);
        GameBinaryReader reader = new GameBinaryReader(ms);

        int version = reader.ReadInt32();
        bool doFlagFix = false;

        // Version 13 has the same layout as version 14; it is read the same way and then gets
        // NoSwipe added.
        if (version == 13) {
            doFlagFix = true;
        } else if (version != VERSION_CURRENT) {
            reader.Close();
            SetDefaults();
            return false;
        }

        // Layout after the version: int32 language, int32 flags, float music volume, float sfx
        // volume, int32 last save slot, int32 page count, then one boolean per page. CommitPrefs
        // writes the same order.
        languageID = reader.ReadInt32();
        flags = (ViolettPlayerPrefsFlags)reader.ReadInt32();

        musicVol = reader.ReadSingle();
        sfxVol = reader.ReadSingle();

        lastSaveGameSlot = reader.ReadInt32();

        int bestiaryCount = reader.ReadInt32();
        // The page count comes from the file, so it may differ from _BestiaryPageCount. A
        // truncated file throws while reading, and Load falls back to defaults.
        bestiaryPages = new BitArray(bestiaryCount);

        for (int i = 0; i < bestiaryCount; i++) {
            bestiaryPages.Set(i, reader.ReadBoolean());
        }

        if (doFlagFix) {
            flags = flags | ViolettPlayerPrefsFlags.NoSwipe;
        }

        reader.Close();

        return true;
    }

    static void CommitPrefs() {
        if (DebuggerLog.PlayerPrefs)
            UnityEngine.Debug.Log("WRITING PREFS");
        using (MemoryStream ms = new MemoryStream()) {
            byte[] saveData = new byte[0];

            using (GameBinaryWriter writer = new GameBinaryWriter(ms)) {

                // Field order must match LoadPrefs exactly, and any layout change needs a new
                // VERSION_CURRENT.
                writer.Write(VERSION_CURRENT);
                writer.Write(languageID);
                writer.Write((int)flags);

                writer.Write(musicVol);
                writer.Write(sfxVol);

                writer.Write(lastSaveGameSlot);

                writer.Write(bestiaryPages.Length);

                for (int i = 0; i < bestiaryPages.Length; i++) {
                    writer.Write(bestiaryPages.Get(i));
                }

                writer.Close();

                saveData = ms.ToArray();
            }

            if (Platform.Current.ShouldWriteTempFirst) {
                // Writing the temporary file before deleting the main one keeps a complete copy on
                // disk at every step. LoadPrefs restores from the temporary path if the move never
                // happened.
                Platform.Current.WriteFile(Platform.Current.GetViolettPrefsPath(true), saveData);

                if (Platform.Current.IsFileExists(Platform.Current.GetViolettPrefsPath(false))) {
                    Platform.Current.DeleteFile(Platform.Current.GetViolettPrefsPath(false));
                }

                Platform.Current.MoveFile(Platform.Current.GetViolettPrefsPath(true), Platform.Current.GetViolettPrefsPath(false));
            } else {
                Platform.Current.WriteFile(Platform.Current.GetViolettPrefsPath(false), saveData);
            }
        }
    }
}
