/*
 * Resets the game's process-wide statics before and after each test, so every test meets a first
 * run: platform and settings not yet set up, no settings file, and the device language English.
 * FreshRunTest also writes settings files field by field for tests that need saved values.
 * PlatformTests then check Platform.Initialize, the sign-in answer, achievements marked by the
 * story and by power levels, their reset and ids, and that marks outlive a scene load.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Starts each test as a new run of the game starts: no platform yet and its one-time set-up not
/// done, no settings file, the device in English; and leaves the settings, input mode and language
/// so. The game keeps these in statics for the whole process and has no call that starts them again.
/// </summary>
public abstract class FreshRunTest : EngineTest, IDisposable
{
    /// <summary>
    /// Read by the field initializer, which runs before the constructor body, so it holds the
    /// language from before this test.
    /// </summary>
    private readonly Language languageBefore = Localization.current;

    protected FreshRunTest()
    {
        DeleteSettingsFiles();
        // Clearing the instance and these flags makes the next Platform.Initialize and the next
        // settings read do their one-time set-up again.
        Platform._platform = null;
        SetStatic(typeof(Platform), "_platformInitialized", false);
        SetStatic(typeof(ViolettPlayerPrefs), "prefsInitialized", false);
        Application.systemLanguage = SystemLanguage.English;
    }

    /// <summary>
    /// Deletes the files again, puts the settings back to defaults, and returns input mode and
    /// language to what the next test expects.
    /// </summary>
    void IDisposable.Dispose()
    {
        DeleteSettingsFiles();
        ViolettPlayerPrefs.SetDefaults();
        Application.systemLanguage = SystemLanguage.English;
        InputManager.mode = InputMode.MouseAndKeyboard;
        Localization.current = languageBefore;
        if (languageBefore != null)
        {
            languageBefore.Load();
        }
        else
        {
            // No language was picked before this test: the next use of Localization picks one again.
            SetStatic(typeof(Localization), "instance", null);
        }
        // This does not call the method it sits in: an explicit interface implementation cannot be
        // called by simple name, so the call reaches an inherited Dispose.
        Dispose();
    }

    private static void SetStatic(Type type, string field, object value)
    {
        // Sets a non-public static field by name. A misspelt name makes GetField return null and
        // the call throw.
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    private static void DeleteSettingsFiles()
    {
        // File.Delete does nothing when the file is missing, so this works whether or not a test
        // wrote these files.
        File.Delete(AndroidPlatform.ProfileSavePath);
        File.Delete(AndroidPlatform.ProfileTempPath);
    }

    /// <summary>A settings file in the layout ViolettPlayerPrefs reads, at the given path.</summary>
    protected static void WriteSettingsFile(string path, int version, int language, ViolettPlayerPrefsFlags flags,
        float music, float sfx, int lastSlot, int pages = ViolettPlayerPrefs._BestiaryPageCount)
    {
        using (GameBinaryWriter writer = new GameBinaryWriter(File.Create(path)))
        {
            // Field order: version, language, flags as int, music, sfx, last slot, page count,
            // then one bool per page, true only for pages 0 to 2.
            writer.Write(version);
            writer.Write(language);
            writer.Write((int)flags);
            writer.Write(music);
            writer.Write(sfx);
            writer.Write(lastSlot);
            writer.Write(pages);
            for (int i = 0; i < pages; i++)
            {
                writer.Write(i < 3);
            }
        }
    }
}

public class PlatformTests : FreshRunTest
{
    [Fact]
    public void J02_PlatformInitializeBringsUpThePlatformCurtainsAndSettings()
    {
        // The saved values (language 3, music 0.25, sfx 0.5 and slot 4) are read back after
        // Initialize.
        WriteSettingsFile(AndroidPlatform.ProfileSavePath, ViolettPlayerPrefs.VERSION_CURRENT, 3,
            ViolettPlayerPrefsFlags.AllowHelpHints, 0.25f, 0.5f, 4);

        Platform.Initialize();

        GameObject platform = GameObject.Find("Platform");
        Assert.Same(platform.GetComponent<AndroidPlatform>(), Platform.Current);
        Assert.Equal(PlatformStatus.Initalized, Platform.Current.Status);
        Assert.Same(platform.GetComponent<CameraCourtains>(), CameraCourtains.Instance);
        Assert.Equal(AndroidPlatform.gameCenterAchievmentsIds.Length, Platform.Current.GetAchievements().Length);
        Assert.Equal(0.25f, ViolettPlayerPrefs.MusicVolume);
        Assert.Equal(4, ViolettPlayerPrefs.LastSaveGameSlot);

        SceneManager.LoadScene("menu");
        EngineLoop.Frame();
        // A destroyed Unity object converts to false, so this checks the platform survived loading
        // the menu scene.
        Assert.True(platform, "the platform is kept across scene loads");
    }

    [Fact]
    public void J03_SignInIsAnsweredSignedOutAndNothingStaysPending()
    {
        Platform.Initialize();
        bool? answer = null;

        // A null callback is accepted. The second call answers false before it returns, with no
        // frame run.
        Platform.Current.Authenticate(null);
        Assert.False(Platform.Current.AuthenticationInProgress);
        Platform.Current.Authenticate(ok => answer = ok);

        Assert.False(answer);
        Assert.False(Platform.Current.AuthenticationInProgress);
        Assert.False(((AndroidPlatform)Platform.Current).Authenticated);
        Platform.Current.SignOut();
        Assert.False(Platform.Current.AuthenticationInProgress);
        Assert.False(((AndroidPlatform)Platform.Current).Authenticated);
    }

    private static SlimakiScene Scene()
    {
        return StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
    }

    private static bool Achieved(AchievementType type)
    {
        // Achievement types count from 1 and the array from 0, so type 1 reads entry 0.
        return Platform.Current.GetAchievements()[(int)type - 1].achieved;
    }

    [Fact]
    public void J04_AchievementsAreMarkedByTheStoryAndThePowersListedAndReset()
    {
        SlimakiScene scene = Scene();

        scene.SetAchievement(string.Empty, (int)AchievementType.MuchaUwieziona);
        // Air power 36 marks CzeladnikMocyPowietrza but not WladcaMocyPowietrza.
        scene.SetPower(AdventureManager.PowerType.Air, 36);
        // Play Games (its stand-in) answers each report with a failure; the marks stay.
        string list = (string)scene.Console_Achiev("achiev");

        Assert.True(Achieved(AchievementType.MuchaUwieziona));
        Assert.True(Achieved(AchievementType.CzeladnikMocyPowietrza));
        Assert.False(Achieved(AchievementType.WladcaMocyPowietrza));
        // The console list opens with the count of 23 achievements.
        Assert.StartsWith("Achievements: 23", list);
        Assert.Contains("[YES] ACHIEVEMENT_ID_PLACEHOLDER_01, ]", list);
        Assert.Contains("[YES] ACHIEVEMENT_ID_PLACEHOLDER_18, ]", list);

        // Reset clears every mark but keeps the ids in their original order.
        scene.Console_Achiev("achiev", "reset");

        Assert.DoesNotContain(Platform.Current.GetAchievements(), a => a.achieved);
        Assert.Equal(AndroidPlatform.gameCenterAchievmentsIds, Array.ConvertAll(Platform.Current.GetAchievements(), a => a.id));
    }

    /// <summary>
    /// Each row lists the achievement numbers that must be marked and no others. Air is one below
    /// flora and water in every row, and the 0, 0, 35 row marks none.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 35, new int[0])]
    [InlineData(36, 36, 35, new[] { 16, 17, 19 })]
    [InlineData(64, 64, 63, new[] { 12, 13, 14, 15, 16, 17, 18, 19 })]
    [InlineData(71, 71, 70, new[] { 7, 12, 13, 14, 15, 16, 17, 18, 19 })]
    public void PowerThresholdsMarkTheirAchievements(int flora, int water, int air, int[] expected)
    {
        SlimakiScene scene = Scene();

        scene.SetPower(AdventureManager.PowerType.Flora, flora);
        scene.SetPower(AdventureManager.PowerType.Water, water);
        scene.SetPower(AdventureManager.PowerType.Air, air);

        // Walks every type from MuchaUwieziona up to, but not including, Last.
        for (AchievementType type = AchievementType.MuchaUwieziona; type < AchievementType.Last; type++)
        {
            Assert.Equal(Array.IndexOf(expected, (int)type) >= 0, Achieved(type));
        }
    }

    /// <summary>
    /// 0 and 24 fall outside 1 to 23, the range the 23 achievements take under the type-minus-one
    /// indexing, so neither marks anything.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(24)]
    public void AnAchievementIdOutOfRangeIsIgnored(int id)
    {
        SlimakiScene scene = Scene();

        scene.SetAchievement(string.Empty, id);

        Assert.DoesNotContain(Platform.Current.GetAchievements(), a => a.achieved);
    }

    [Fact]
    public void MarkedAchievementsStayMarkedInTheNextScene()
    {
        SlimakiScene scene = Scene();
        scene.SetAchievement(string.Empty, (int)AchievementType.KutyLeb);

        // The next scene initializes the platform and makes its own input manager.
        SceneManager.LoadScene("loading");
        EngineLoop.Frame();
        Platform.Initialize();
        _ = Platform.InputManagerScript;

        Assert.True(Achieved(AchievementType.KutyLeb));
    }
}
