using Globals;
using IntroGameSystem;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>The title menu's skip toggles, which a restart restores from the stored settings.</summary>
public class TitleMenuTests : FreshDataFolder
{
    public TitleMenuTests()
    {
        PlayerLoop.Reset();
    }

    public override void Dispose()
    {
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        GlobalVariables.IntroSkipped = false;
        PlayerLoop.Reset();
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    static bool Shown(string canvas)
    {
        return GameObject.Find(canvas).GetComponent<Canvas>().enabled;
    }

    [Fact]
    public void ACheckedSkipIntroIsRestoredAndTakesEffectAfterARestart()
    {
        // The intro was seen in an earlier game, so the title menu offers the skip.
        PlayerPrefs.SetInt("CanSkipIntro", 1);
        ConsolePlayer.Boot();
        Run("frames 2", "set SkipIntroToggle true", "press TitleScreenScript.NewGame", "frames 2");
        Assert.True(Shown("ShipSelectionCanvas"));

        // A restart: the statics are as a new run has them, the stored settings stay.
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        GlobalVariables.IntroSkipped = false;
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2");
        Assert.True(Shown("ShipSelectionCanvas"));
        Assert.False(Shown("IntroStoryCanvas"));
    }
}
