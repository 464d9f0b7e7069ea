/*
 * Checks that the player settings survive a round trip through the settings file on disk. Setters
 * change ViolettPlayerPrefs, SetDefaults clears memory, and Load or Platform.Initialize read the
 * file back. Unreadable files fall back to defaults, and a version 13 file gains NoSwipe. A
 * leftover temp file becomes the save file, a commit group defers writing, and a gamepad overrides
 * NoSwipe.
 */
using System.IO;
using Xunit;

public class SettingsTests : FreshRunTest
{
    [Fact]
    public void J05_SettingsAreWrittenToTheSettingsFileAndReadBack()
    {
        Platform.Initialize();

        ViolettPlayerPrefs.MusicVolume = 0.4f;
        ViolettPlayerPrefs.SfxVolume = 0.7f;
        ViolettPlayerPrefs.AllowHelpHints = false;
        ViolettPlayerPrefs.LanguageForced = true;
        ViolettPlayerPrefs.LanguageID = Localization.LanguageID.Polish;
        ViolettPlayerPrefs.NoSwipe = false;
        ViolettPlayerPrefs.LowestQuality = true;
        ViolettPlayerPrefs.LastSaveGameSlot = 7;
        // SetDefaults wipes the values just set, so the asserts below can only pass if Load takes
        // them from the file rather than from memory.
        ViolettPlayerPrefs.SetDefaults();

        ViolettPlayerPrefs.Load();

        // After the write only the save file remains; the temp path is expected to be gone.
        Assert.True(File.Exists(AndroidPlatform.ProfileSavePath));
        Assert.False(File.Exists(AndroidPlatform.ProfileTempPath));
        Assert.Equal(0.4f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(0.7f, ViolettPlayerPrefs.SfxVolume);
        Assert.False(ViolettPlayerPrefs.AllowHelpHints);
        Assert.True(ViolettPlayerPrefs.LanguageForced);
        Assert.Equal(Localization.LanguageID.Polish, ViolettPlayerPrefs.LanguageID);
        Assert.False(ViolettPlayerPrefs.NoSwipe);
        Assert.True(ViolettPlayerPrefs.LowestQuality);
        Assert.Equal(7, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    /// <summary>
    /// Each case names a file Initialize cannot use; a null content means no file is written at
    /// all.
    /// </summary>
    public static TheoryData<string, byte[]> UnreadableFiles = new TheoryData<string, byte[]>
    {
        { "missing", null },
        { "empty", new byte[0] },
        { "cut short", new byte[] { 14, 0, 0, 0, 3, 0, 0, 0, 2 } },
        { "unknown version", new byte[] { 99, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0 } },
    };

    [Theory]
    [MemberData(nameof(UnreadableFiles))]
    public void AnUnreadableSettingsFileGivesTheDefaults(string file, byte[] content)
    {
        if (content != null)
        {
            File.WriteAllBytes(AndroidPlatform.ProfileSavePath, content);
        }

        Platform.Initialize();

        // These are the defaults every unreadable case must give: both volumes 0.9, no last slot
        // (-1), language 0, and only AllowHelpHints and NoSwipe set. Page 0 is available and the
        // page count is back at _BestiaryPageCount.
        Assert.Equal(0.9f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(0.9f, ViolettPlayerPrefs.SfxVolume);
        Assert.Equal(-1, ViolettPlayerPrefs.LastSaveGameSlot);
        Assert.Equal(0, ViolettPlayerPrefs.LanguageID);
        Assert.Equal(ViolettPlayerPrefsFlags.AllowHelpHints | ViolettPlayerPrefsFlags.NoSwipe, ViolettPlayerPrefs.Flags);
        Assert.True(ViolettPlayerPrefs.IsBestiaryPageAvailable(0));
        Assert.Equal(ViolettPlayerPrefs._BestiaryPageCount, ViolettPlayerPrefs.BestiaryPageCount);
    }

    [Fact]
    public void AVersion13FileIsReadAndGetsNoSwipe()
    {
        // This writes a version 13 file whose flags hold only LowestQuality, with music 0.3, sfx
        // 0.6 and slot 5.
        WriteSettingsFile(AndroidPlatform.ProfileSavePath, 13, 2, ViolettPlayerPrefsFlags.LowestQuality, 0.3f, 0.6f, 5);

        Platform.Initialize();

        Assert.Equal(0.3f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(5, ViolettPlayerPrefs.LastSaveGameSlot);
        // Reading a version 13 file adds NoSwipe to the stored flags.
        Assert.Equal(ViolettPlayerPrefsFlags.LowestQuality | ViolettPlayerPrefsFlags.NoSwipe, ViolettPlayerPrefs.Flags);
    }

    [Fact]
    public void ATempFileLeftByAnUnfinishedWriteIsTakenAsTheSettings()
    {
        // Only the temp file exists, as an unfinished write would leave it; Initialize should read
        // it and leave it as the save file, with the temp path empty.
        WriteSettingsFile(AndroidPlatform.ProfileTempPath, ViolettPlayerPrefs.VERSION_CURRENT, 1, ViolettPlayerPrefsFlags.AllowHelpHints, 0.2f, 0.1f, 3);

        Platform.Initialize();

        Assert.Equal(0.2f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(3, ViolettPlayerPrefs.LastSaveGameSlot);
        Assert.True(File.Exists(AndroidPlatform.ProfileSavePath));
        Assert.False(File.Exists(AndroidPlatform.ProfileTempPath));
    }

    [Fact]
    public void ACommitGroupWritesOnceAtItsEnd()
    {
        Platform.Initialize();

        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.MusicVolume = 0.1f;
        ViolettPlayerPrefs.SfxVolume = 0.2f;
        // Inside the group the setters write nothing; EndCommitGroup does the one write.
        Assert.False(File.Exists(AndroidPlatform.ProfileSavePath));
        ViolettPlayerPrefs.EndCommitGroup();

        ViolettPlayerPrefs.SetDefaults();
        ViolettPlayerPrefs.Load();
        Assert.Equal(0.1f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(0.2f, ViolettPlayerPrefs.SfxVolume);
    }

    [Fact]
    public void AGamepadForcesNoSwipeWhateverTheSetting()
    {
        Platform.Initialize();
        ViolettPlayerPrefs.NoSwipe = false;

        // Switching to a gamepad makes NoSwipe read true even though it was just set false.
        Platform.InputManagerScript.SwitchToGamePad();

        Assert.True(ViolettPlayerPrefs.NoSwipe);
    }
}
