/*
 * Checks SoundSystem against the prefs volumes and the scene setup: which music a scene gets, how
 * volumes are clamped and passed to playing sources, and how effects pause and resume. It also
 * checks what a finished sound leaves behind. Each test builds a SoundSystem the way a saved scene
 * holds it and reaches it through SoundSystem.Instance. Clips are loaded from Resources and given
 * a length so they end on a known schedule.
 */
using UnityEngine;
using Xunit;
using Flags = SoundSystem.SoundPlayFlags;

public class SoundTests : FreshRunTest
{
    /// <summary>
    /// Runs before each test, initializing the platform and leaving any current location.
    /// </summary>
    public SoundTests()
    {
        Platform.Initialize();
        SoundSystem.LeaveLocation();
    }

    /// <summary>The scene's SoundSystem, its inspector lists empty as a scene saves them.</summary>
    private static SoundSystem SceneSoundSystem(string musicClipName = null)
    {
        SoundSystem system = new GameObject("SoundSystem").AddComponent<SoundSystem>();
        system.ambientSounds = new SoundPlayer[0];
        system.dynamicSounds = new SoundPlayer[0];
        system.preloadedClips = new string[0];
        system.musicClipName = musicClipName;
        return system;
    }

    private static AudioClip Clip(string path, float length)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        // The length is set here so the test decides when the clip ends.
        clip.length = length;
        return clip;
    }

    [Fact]
    public void J07_SoundSystemPlaysMusicAndASoundByNameAtTheSetVolumes()
    {
        ViolettPlayerPrefs.MusicVolume = 0.5f;
        ViolettPlayerPrefs.SfxVolume = 0.8f;
        Clip("Sounds/SFX/click", 2f);
        SceneSoundSystem();

        SoundSystem sound = SoundSystem.Instance;
        // With master at 1, the prefs volumes 0.5 and 0.8 are expected on the music and click
        // sources unchanged.
        sound.MasterVolume = 1f;
        SoundPlayer click = sound.PlayAudioClip(Flags.Sfx, "click");
        EngineLoop.Frames(30);

        // With no inspector name and no location, the default track 3-18(hard) plays, looped.
        Assert.Equal("3-18(hard)", sound.MusicPlayer.ClipName);
        Assert.True(sound.MusicPlayer.audioSource.isPlaying);
        Assert.True(sound.MusicPlayer.audioSource.loop);
        Assert.Equal(0.5f, sound.MusicPlayer.audioSource.volume);
        Assert.True(click.audioSource.isPlaying);
        Assert.Equal(0.8f, click.audioSource.volume);

        // Stopping the click by name reports true and leaves the music playing.
        Assert.True(sound.StopAudioClip("click"));
        Assert.False(click.IsPlaying);
        Assert.False(click.audioSource.isPlaying);
        Assert.True(sound.MusicPlayer.IsPlaying);
    }

    /// <summary>
    /// With no name and no location the default plays, and Kuchnia alone gives 3-17(lajt). An
    /// inspector name 2-17 beats the location, and Samolot gives no music player at all.
    /// </summary>
    [Theory]
    [InlineData(null, null, "3-18(hard)")]
    [InlineData(null, Location.Kuchnia, "3-17(lajt)")]
    [InlineData("2-17", Location.Kuchnia, "2-17")]
    [InlineData(null, Location.Samolot, null)]
    public void MusicIsTheInspectorsOrTheLocationsOrTheDefault(string musicClipName, Location? location, string expected)
    {
        if (location.HasValue)
        {
            // A tagged main camera carries AdventureScene with the location, which SoundSystem is
            // expected to read when it picks the music.
            GameObject camera = new GameObject("Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AdventureScene>().location = location.Value;
        }
        SceneSoundSystem(musicClipName);

        SoundSystem sound = SoundSystem.Instance;

        Assert.Equal(expected, sound.MusicPlayer == null ? null : sound.MusicPlayer.ClipName);
    }

    [Fact]
    public void VolumesAreClampedAndReachThePlayingSounds()
    {
        Clip("Sounds/SFX/click", 2f);
        SceneSoundSystem();
        SoundSystem sound = SoundSystem.Instance;
        SoundPlayer click = sound.PlayAudioClip(Flags.Sfx, "click");
        // With MasterVolume not yet set in this test, the click starts at volume 0.
        Assert.Equal(0f, click.audioSource.volume);

        sound.MasterVolume = 0.5f;
        sound.SfxVolume = 1.5f;
        sound.MusicVolume = -1f;

        // SfxVolume 1.5 and MusicVolume -1 are out of range; the click ends at 0.5 with master at
        // 0.5, and the music at 0.
        Assert.Equal(0.5f, click.audioSource.volume);
        Assert.Equal(0f, sound.MusicPlayer.audioSource.volume);
    }

    [Fact]
    public void PauseSfxKeepsTheMusicAndResumeGoesOnFromWhereItStopped()
    {
        Clip("Sounds/SFX/click", 5f);
        SceneSoundSystem();
        SoundSystem sound = SoundSystem.Instance;
        SoundPlayer click = sound.PlayAudioClip(Flags.Sfx, "click");
        EngineLoop.Frames(60);

        // As the game's pause does: scaled time stops, then the sound effects.
        Time.timeScale = 0f;
        sound.PauseSFX();
        EngineLoop.Frames(60);

        Assert.False(click.audioSource.isPlaying);
        // While paused, the source is stopped but the player still counts as playing, and the
        // music keeps going.
        Assert.True(click.IsPlaying);
        Assert.True(sound.MusicPlayer.audioSource.isPlaying);
        float pausedAt = click.audioSource.time;

        Time.timeScale = 1f;
        sound.Resume();
        EngineLoop.Frame();

        Assert.True(click.audioSource.isPlaying);
        // Resume continues within 0.1 seconds of the paused position rather than restarting.
        Assert.InRange(click.audioSource.time, pausedAt, pausedAt + 0.1f);
    }

    [Fact]
    public void AFinishedSoundReturnsItsPlayerAndUnloadsItsClip()
    {
        AudioClip clip = Clip("Sounds/SFX/click", 0.5f);
        SceneSoundSystem();
        SoundSystem sound = SoundSystem.Instance;
        SoundPlayer click = sound.PlayAudioClip(Flags.Sfx, "click");
        SoundPlayer finished = null;
        // The handler records the player passed to SoundPlayerFinished.
        click.SoundPlayerFinished += player => finished = player;

        EngineLoop.Frames(60);

        Assert.Same(click, finished);
        Assert.False(click.IsPlaying);
        Assert.False(sound.StopAudioClip("click"));
        // A fresh load returns a different clip object, so the played one was unloaded.
        Assert.NotSame(clip, Resources.Load<AudioClip>("Sounds/SFX/click"));
    }

    [Fact]
    public void AnUnknownSoundPlaysNothing()
    {
        SceneSoundSystem();
        SoundSystem sound = SoundSystem.Instance;

        // An unknown name plays nothing (null) and cannot be stopped.
        Assert.Null(sound.PlayAudioClip(Flags.Sfx, "no-such-sound"));
        Assert.False(sound.StopAudioClip("no-such-sound"));
    }
}
