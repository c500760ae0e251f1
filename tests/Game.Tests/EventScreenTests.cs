using System;
using EventGameSystem;
using Map;
using UnityEngine;
using Xunit;

/// <summary>The event screen, reached on a trip through the console player as a player would.</summary>
public class EventScreenTests : IDisposable
{
    public EventScreenTests()
    {
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
        ConsolePlayer.Boot();
    }

    public void Dispose()
    {
        if (Application.loadedLevel == 4) { Run("press OptionsCanvas.ReturnToMenu", "frames 1"); }
        shipSelection.ship_Selection.DefaultShipLayout = false;
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void AnOpenEventsTextAndChoicesAreOnTheScreenUntilItCloses()
    {
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2",
            "press TopOverlayScript.EngageFTL", "frames 1", "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "press JumpSelection.OnJumpSelection");
        time.gameTime.setGameSpeed(60);
        Run("frames 40");
        string screen = ConsolePlayer.Show();
        Assert.Contains("[EventManagerCanvas]\n  EventMainText: Orders from Earth: patrol the frontier and report what you find.\n  (EventButton_0)\n"
            + "  EventButtonText_0: 1) Set course for the frontier.\n  (EventButton_1) disabled\n  (EventButton_2) disabled\n", screen);

        Run("press EventGameSystem.EventScript.ChooseOption 0", "frames 1");
        Assert.DoesNotContain("[EventManagerCanvas]", ConsolePlayer.Show());

        // A fight's screen offers its one choice.
        EventManager.StartEvent(false);
        EventManager.OpenResult(4);
        Assert.Contains("  EventMainText: A small raider opens fire.\n  (EventButton_0)\n  EventButtonText_0: 1) Battle stations!\n", ConsolePlayer.Show());
    }
}
