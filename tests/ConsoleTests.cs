/*
 * Checks that the debug console passes story commands to the location only in developer mode. With
 * the flag off, "achiev" is unknown; with it on, achievements and variables are reported, while a
 * made-up command is still refused.
 */
using UnityEngine;
using Xunit;

/// <summary>J57: the developer console's typed commands reach the location scene.</summary>
public class ConsoleTests : EngineTest
{
    [Fact]
    public void J57_TypedCommandsReachTheSceneOnlyForADeveloper()
    {
        try
        {
            AdventureManager._ISDEVELOPER = false;
            StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
            Assert.Equal("Unknown command: achiev", DebugConsole.Execute("achiev"));

            EngineLoop.Reset();
            AdventureManager._ISDEVELOPER = true;
            StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
            AdventureManager.Instance.SetVariable("AmuletFlora", 1);

            Assert.StartsWith("Achievements: 23", (string)DebugConsole.Execute("achiev"));
            Assert.Equal("\"AmuletFlora\" = 1", DebugConsole.Execute("getvar AmuletFlora"));
            Assert.Equal("Unknown command: fly away", DebugConsole.Execute("fly away"));
        }
        finally
        {
            // The flag is static, so it is cleared even when an assert fails, keeping later tests
            // out of developer mode.
            AdventureManager._ISDEVELOPER = false;
        }
    }
}
