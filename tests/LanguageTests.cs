/*
 * Checks how Localization picks its language (the device's, or a stored one when forced), how
 * ChangeLanguage refreshes SpriteText objects, and what an unknown key gives. Each test calls
 * Platform.Initialize before constructing a Localization, whose constructor sets the static
 * Localization.current that the asserts read.
 */
using System;
using UnityEngine;
using Xunit;

public class LanguageTests : FreshRunTest
{
    /// <summary>
    /// Makes one SpriteText on its own GameObject. With active false it shows that inactive texts
    /// are refreshed too; with a null key the text has no key to refresh.
    /// </summary>
    private static SpriteText Text(string localizedId, bool active = true)
    {
        GameObject go = new GameObject(localizedId);
        SpriteText text = go.AddComponent<SpriteText>();
        text.localizedId = localizedId;
        go.SetActive(active);
        return text;
    }

    [Fact]
    public void J06_LanguageFollowsTheDeviceAndChangeLanguageRefreshesEveryText()
    {
        Platform.Initialize();
        Application.systemLanguage = SystemLanguage.German;
        SpriteText shown = Text("M_NewGame");
        SpriteText hidden = Text("M_LoadGame", false);
        // A text with no key keeps whatever string was set on it, so ChangeLanguage leaves 12:00
        // alone.
        SpriteText date = Text(null);
        date.Text = "12:00";

        Localization localization = new Localization();
        Assert.Equal("Neues Spiel", Localization.current["M_NewGame"]);

        Language changedTo = null;
        // The handler receives the new Language in args.current, which must be the same object as
        // Localization.current.
        localization.LanguageChanged += args => changedTo = args.current;
        localization.ChangeLanguage(Localization.LanguageID.French);

        Assert.Same(Localization.current, changedTo);
        Assert.Equal("Nouvelle partie", shown.Text);
        Assert.Equal("Charger une partie", hidden.Text);
        Assert.Equal("12:00", date.Text);
        // ChangeLanguage also stores the chosen id in the shared preferences.
        Assert.Equal(Localization.LanguageID.French, ViolettPlayerPrefs.LanguageID);

        // A text made after the pick (a menu's, a location's) takes its string when it starts.
        SpriteText late = Text("EMPTY");
        EngineLoop.Frame();
        Assert.Equal("Vide", late.Text);
    }

    /// <summary>
    /// A Polish device gives Polish. A Korean device falls back to English. A forced setting keeps
    /// the stored id (Espaniol here) whatever the device says. Unforced, the stored id is
    /// overwritten with the one picked.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Polish, false, 2, Localization.LanguageID.Polish)]
    [InlineData(SystemLanguage.Korean, false, 2, Localization.LanguageID.English)]
    [InlineData(SystemLanguage.Polish, true, 2, Localization.LanguageID.Espaniol)]
    public void TheDeviceLanguageIsTakenUnlessTheSettingsForceOne(SystemLanguage device, bool forced, int stored, int expected)
    {
        Platform.Initialize();
        ViolettPlayerPrefs.LanguageID = stored;
        ViolettPlayerPrefs.LanguageForced = forced;
        Application.systemLanguage = device;

        new Localization();

        Assert.Equal(expected, Localization.current.languageId);
        Assert.Equal(forced ? stored : expected, ViolettPlayerPrefs.LanguageID);
        Assert.NotEqual(string.Empty, Localization.current["M_SavingText"]);
    }

    [Fact]
    public void AnUnknownKeyGivesAnEmptyText()
    {
        Platform.Initialize();

        new Localization();

        Assert.Equal(string.Empty, Localization.current["NO_SUCH_KEY"]);
    }

    [Fact]
    public void AListenerThatRefreshedTheTextsItselfStopsTheGlobalRefresh()
    {
        Platform.Initialize();
        SpriteText text = Text("EMPTY");
        text.Text = "Empty";
        Localization localization = new Localization();
        // Setting spriteTextUpdated tells ChangeLanguage that this listener has refreshed the
        // texts itself. The text therefore keeps Empty, although the Italian strings are loaded.
        localization.LanguageChanged += args => args.spriteTextUpdated = true;

        localization.ChangeLanguage(Localization.LanguageID.Italian);

        Assert.Equal("Empty", text.Text);
        Assert.Equal("Vuoto", Localization.current["EMPTY"]);
    }

    [Fact]
    public void JapaneseDatesAreWrittenWithJapaneseNames()
    {
        Platform.Initialize();
        Application.systemLanguage = SystemLanguage.Japanese;

        new Localization();

        // A Monday, formatted as a save slot shows its date.
        string date = new DateTime(2024, 1, 1, 9, 30, 0).ToString(Localization.current.dateFormat, Localization.current.cultureInfo);
        Assert.StartsWith("月", date);
    }
}
