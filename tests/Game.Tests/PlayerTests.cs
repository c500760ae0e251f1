using CrewMembers;
using UnityEngine;
using Xunit;

/// <summary>The console player, driven with the README's commands as a player would.</summary>
public class PlayerTests : FreshDataFolder
{
    [Fact]
    public void ANewGameReachesGameplayWhereTheKeysAndClicksWork()
    {
        PlayerLoop.Reset();
        // The tutorial hides the Earth screen's Recruit button until its room-building step; this player skips it.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        ConsolePlayer.Boot();
        foreach (string command in new[] { "frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2",
            "press IntroGameSystem.IntroCanvasScript.EndIntro", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 5" })
        {
            ConsolePlayer.Command(command);
        }
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotNull(Player.Commander.commanderShip);

        // One bed's room for a hire, as a built crew bed gives; the recruit boards through the tunnel.
        CompleteCrew.maxCrewSize = 1;
        ConsolePlayer.Command("press EarthControls.EarthCanvasScript.OpenRecruitOptions");
        ConsolePlayer.Command("press recruitmentScript.RecruitMember");
        ConsolePlayer.Frames(5);
        LifeForm crew = Assert.Single(CompleteCrew.currentCrew);

        int speed = time.gameTime.getGameSpeed();
        ConsolePlayer.Command("key Tab");
        ConsolePlayer.Frames(1);
        Assert.NotEqual(speed, time.gameTime.getGameSpeed());

        ConsolePlayer.Command("click flightCrew_" + crew.MyId);
        Assert.Same(crew, Player.commander_controls.selectedCrew);

        // Escape closes the recruitment screen, then opens the pause menu.
        ConsolePlayer.Command("press TopOverlayScript.FastSpeed");
        foreach (string command in new[] { "key Escape", "frames 1", "key Escape", "frames 1" }) { ConsolePlayer.Command(command); }
        Assert.Contains("[OptionsCanvas]", ConsolePlayer.Show());
        // The hotkeys screen opened from it closes back to it, and resuming restores the speed.
        foreach (string command in new[] { "press OptionsCanvas.OpenHotkeys", "frames 1", "key Escape", "frames 1", "press OptionsCanvas.ResumeGame", "frames 1" })
        {
            ConsolePlayer.Command(command);
        }
        Assert.Equal(3, time.gameTime.getGameSpeed());
        ConsolePlayer.Command("key Escape");
        ConsolePlayer.Frames(1);

        ConsolePlayer.Command("press OptionsCanvas.ReturnToMenu");
        ConsolePlayer.Frames(1);
        CompleteCrew.ClearCrew();
        CompleteCrew.maxCrewSize = 0;
        PlayerLoop.Reset();
    }
}
