using System;
using CrewMembers;
using EventGameSystem;
using Map;
using SectorSystem;
using UnityEngine;
using Xunit;

/// <summary>The sector map's FTL button and the event screen, driven through the console host as a player would.</summary>
public class SectorTravelTests : FreshDataFolder
{
    public SectorTravelTests()
    {
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
    }

    public override void Dispose()
    {
        Cleanup.ReturnToMenu();
        shipSelection.ship_Selection.DefaultShipLayout = false;
        Recruitment.RecruitmentView.SetCurrentView(0);
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    static bool Shown(string canvas)
    {
        return GameObject.Find(canvas).activeSelf;
    }

    /// <summary>Warps at a game minute a frame until the ship arrives.</summary>
    static void Warp()
    {
        time.gameTime.setGameSpeed(60);
        Run("frames 40");
    }

    /// <summary>A new game on the default layout, jumped to the first galaxy location, whose event opens.</summary>
    static void JumpToTheFirstLocation()
    {
        ConsolePlayer.Boot();
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2",
            "press TopOverlayScript.EngageFTL", "frames 1", "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "press JumpSelection.OnJumpSelection");
        Warp();
    }

    [Fact]
    public void AClearedSectorsFTLButtonOpensTheGalaxyMapForTheJumpOnward()
    {
        JumpToTheFirstLocation();
        Run("press EventGameSystem.EventScript.ChooseOption 0", "press RewardScript.ExitReward", "press TopOverlayScript.EngageFTL");
        Assert.True(Shown("SectorTravelCanvas"));

        // Before the sector is cleared the button is hidden and does nothing.
        Run("press SectorSystem.SectorTravelScript.EngageFTL");
        Assert.True(Shown("SectorTravelCanvas"));
        Assert.False(Shown("GalaxyTravelCanvas"));

        // Each of the sector's two locations ends its event, as EventManager.EndEvent does.
        foreach (int location in new[] { 0, 1 })
        {
            SectorManager.ChosenOption(location);
            SectorManager.CompleteLocation();
        }
        Run("press TopOverlayScript.EngageFTL", "press SectorSystem.SectorTravelScript.EngageFTL");
        Assert.False(Shown("SectorTravelCanvas"));
        Assert.True(Shown("GalaxyTravelCanvas"));

        Run("press JumpSelection.SelectGalaxyLocation galaxyLocation_32_32", "press JumpSelection.OnJumpSelection");
        Warp();
        Assert.Equal("Sector 32-32", GalaxyMap.GetCurrentLocation().GetLocationText());
        Assert.False(SectorManager.IsAtEarth());
    }

    [Fact]
    public void AnOpenEventsTextAndChoicesAreOnTheScreenUntilItCloses()
    {
        JumpToTheFirstLocation();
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

    [Fact]
    public void FTLIsRefusedUntilTheCrewItWaitsForIsHired()
    {
        // The title screen offers to skip the tutorial only to a player who has been through it.
        ConsolePlayer.Boot();
        Run("frames 2");
        Assert.Equal("The control is disabled: SkipTutorialToggle\n", ConsolePlayer.Command("set SkipTutorialToggle true"));
        // This player has; the tutorial keeps the flight panel, which keeps the FTL button's state, hidden.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        Run("frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        Assert.Equal("The button is disabled: TopOverlayScript.EngageFTL\n", ConsolePlayer.Command("press TopOverlayScript.EngageFTL"));
        Assert.Contains("(FTLButton) disabled", ConsolePlayer.Show());
        // The galaxy map's buttons are hidden with it.
        Assert.Equal("The button is disabled: JumpSelection.SelectGalaxyLocation galaxyLocation_32_31\n",
            ConsolePlayer.Command("press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31"));
        Assert.Equal("The button is disabled: JumpSelection.OnJumpSelection\n", ConsolePlayer.Command("press JumpSelection.OnJumpSelection"));
        Assert.False(Shown("GalaxyTravelCanvas"));
        // The intro screen is not in the game's scene.
        Assert.Equal("The button is disabled: IntroGameSystem.IntroCanvasScript.LaunchShip\n", ConsolePlayer.Command("press IntroGameSystem.IntroCanvasScript.LaunchShip"));

        Run("press EarthControls.EarthCanvasScript.OpenRecruitOptions", "press recruitmentScript.SelectFlightCrew", "press recruitmentScript.RecruitMember",
            "press recruitmentScript.SelectMechanic", "press recruitmentScript.RecruitMember", "frames 1", "key Escape", "frames 1");
        // The crew screen marks the mechanic's chosen job, free time too.
        Run("press BottomOverlayScript.ViewCrewManagementCanvas", "frames 1", "press CrewManagement.SelectMechanicType", "press CrewManagement.SelectScheduleViewType",
            "frames 1", "press CrewManagement.ChangeSchedule 0_0", "press CrewManagement.ChangeJob 0", "frames 1");
        Assert.Contains("(MechanicFreetime) disabled", ConsolePlayer.Show());
        // A skill is raised only on a level-up: the mechanic's, once the work's experience is earned.
        Run("key Escape", "frames 1", "key LeftBracket", "frames 1", "press BottomOverlayScript.SkillsSelected", "frames 1");
        LifeForm mechanic = Player.commander_controls.selectedCrew;
        double repair = mechanic.currentSkills[Stats.Skills.REPAIR];
        Assert.Equal("The button is disabled: BottomOverlayScript.UpgradeRepairButton 0\n", ConsolePlayer.Command("press BottomOverlayScript.UpgradeRepairButton 0"));
        mechanic.AddXp(300);
        Run("frames 1", "press BottomOverlayScript.UpgradeRepairButton 0");
        Assert.Equal(repair + 1, mechanic.currentSkills[Stats.Skills.REPAIR]);
        Run("press TopOverlayScript.EngageFTL", "frames 1");
        Assert.True(Shown("GalaxyTravelCanvas"));
        Run("press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "press JumpSelection.OnJumpSelection");
        Warp();
        Assert.Equal("Sector 32-31", GalaxyMap.GetCurrentLocation().GetLocationText());
    }
}
