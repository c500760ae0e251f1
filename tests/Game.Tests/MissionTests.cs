using System;
using System.Linq;
using System.Reflection;
using CrewMembers;
using IntroGameSystem;
using missionTypes;
using Research;
using RoomsControls;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>
/// Power armor bought in build mode, and a scout mission planned on the mission map and launched
/// from the briefing room, driven through the console player on the medium hull.
/// </summary>
public class MissionTests : FreshDataFolder
{
    public MissionTests()
    {
        PlayerLoop.Reset();
        // The tutorial hides the speed controls and the ship button until its steps are done; this player skips it.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        ConsolePlayer.Boot();
        Run("frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.NextShip", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 5");
    }

    public override void Dispose()
    {
        missions.createdMissions.Clear();
        missions.assignedMissions.Clear();
        missions.newMission = new scout_mission();
        missions.creatingMission = false;
        Cleanup.ReturnToMenu();
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        ship_Selection.selectedShip = 0;
        battleships.currentBuildSelection = BuildSelections.WallSelection;
        battleships.selectedRoom = 0;
        shipObjects.ship_objects.selectedObject = 0;
        Player.commander_controls.selectedCrew = null;
        time.gameTime.ClearGameTime();
        typeof(battleships).GetField("totalShips", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        CompleteCrew.maxCrewSize = 0;
        Recruitment.RecruitmentView.SetCurrentView(0);
        PlayerLoop.Reset();
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void ShipManagementListsThePowerArmorsWhileTheirSelectionIsChosen()
    {
        Run("press EarthControls.EarthCanvasScript.OpenBuildRoomsOptions", "frames 1", "press BuildRooms.ChangeBuildSelection 3",
            "press BuildRooms.SelectOption 0", "frames 1", "press BuildRooms.SelectOption 1", "frames 1", "key Escape", "frames 1",
            "press BottomOverlayScript.ViewShipManagementCanvas", "press ShipManagement.ChangeSelectionType 1", "frames 1");
        string shown = ConsolePlayer.Show();
        Assert.Contains("PowerArmorType_0: Light\n  PowerArmorCurrentHull_0: 0\n  PowerArmorMaxHull_0: 28.75", shown);
        Assert.Contains("PowerArmorType_1: Medium", shown);
        Assert.Contains("PowerArmorType_2: N/A", shown);

        Run("press ShipManagement.ChangeSelectionType 0", "frames 1");
        Assert.DoesNotContain("PowerArmorType_0", ConsolePlayer.Show());
    }

    [Fact]
    public void PowerArmorBoughtInBuildModeStandsInTheNextHangarBay()
    {
        Run("press EarthControls.EarthCanvasScript.OpenBuildRoomsOptions", "frames 1", "press BuildRooms.ChangeBuildSelection 3",
            "press BuildRooms.SelectOption 0", "frames 1");
        Fighter armor = Assert.Single(Player.Commander.commanderShip.shipHangar.hangarFighters);
        Assert.IsType<LightPowerArmor>(armor);
        Assert.Equal(1, armor.launchBay);
        Assert.Same(GameObject.Find("hangar_0"), armor.shipObject);
        Assert.True(armor.shipObject.GetComponent<SpriteRenderer>().enabled);

        Run("press BuildRooms.SelectOption 0", "frames 1");
        Assert.Equal(2, Player.Commander.commanderShip.shipHangar.hangarFighters[1].launchBay);
        Assert.Same(GameObject.Find("hangar_1"), Player.Commander.commanderShip.shipHangar.hangarFighters[1].shipObject);

        // Out of build mode, a docked armor clicked on shows its status panel.
        Run("key Escape", "frames 1", "click hangar_0", "frames 1");
        Assert.True(GameObject.Find("FighterStatusMenuPanel").activeSelf);
    }

    [Fact]
    public void AScoutMissionPlannedOnTheMapLaunchesFromThePodium()
    {
        // The research by code (its points come from the tutorials and travel); the rest as the player
        // builds, hires and buys: a crew bed, a briefing room, the captain's room with its console, a
        // pilot, an armor.
        ResearchSystem.AddResearchPoints(20);
        ResearchSystem.UpdatePendingPoints();
        ResearchSystem.SelectedResearchType = ResearchType.ShipControls;
        foreach (ResearchShipControls research in new[] { ResearchShipControls.ScoutShip, ResearchShipControls.BriefingRoom, ResearchShipControls.PilotTraining })
        {
            ResearchSystem.SelectResearchItem(ResearchSystem.GetResearchList().First(item => item.ShipControls == research));
        }
        Run("press EarthControls.EarthCanvasScript.OpenBuildRoomsOptions", "frames 1", "press BuildRooms.ChangeRoomSelection true",
            "drag empty_3_3 empty_3_13", "press BuildRooms.ChangeBuildSelection 1", "press BuildRooms.SelectOption 1", "click 1_3_6_0",
            "press BuildRooms.ChangeBuildSelection 0", "press BuildRooms.ChangeRoomSelection true", "press BuildRooms.ChangeRoomSelection true",
            "press BuildRooms.ChangeRoomSelection true", "drag empty_3_43 empty_3_50", "press BuildRooms.ChangeBuildSelection 1",
            "press BuildRooms.SelectOption 0", "click 4_3_46_0", "press BuildRooms.SelectOption 1", "click 4_3_45_2", "press BuildRooms.SelectOption 2",
            "click 4_3_46", "press BuildRooms.ChangeBuildSelection 0", "press BuildRooms.ChangeRoomSelection true",
            "press BuildRooms.ChangeRoomSelection true", "drag empty_3_51 empty_3_60", "press BuildRooms.ChangeBuildSelection 1",
            "press BuildRooms.SelectOption 1", "click 7_3_53_2", "press BuildRooms.ChangeBuildSelection 3", "press BuildRooms.SelectOption 0",
            "press EarthControls.EarthCanvasScript.OpenRecruitOptions", "press recruitmentScript.SelectPilot", "press recruitmentScript.RecruitMember",
            "press EarthControls.EarthCanvasScript.OpenRecruitOptions", "frames 1");
        LifeForm pilot = Assert.Single(CompleteCrew.currentCrew);

        // The mission planned on the map, a mission dropped with Cancel.
        Run("click CAPTAIN_CONSOLE_53_2_3", "press BottomOverlayScript.ObjectInteractionButton 0", "frames 1",
            "gui Create Scout Mission", "frames 1", "type Scout", "click map_12_18", "click map_13_16", "gui Save", "frames 1",
            "gui Create Scout Mission", "frames 1", "click map_1_1", "gui Cancel", "frames 1", "gui Return", "frames 1");
        mission scout = Assert.Single(missions.createdMissions);
        Assert.Equal("Scout", scout.missionName);
        Assert.Equal(new[] { "12_18", "13_16" }, scout.travelLocations.Values);
        Assert.False(missions.creatingMission);
        Assert.Empty(missions.newMission.travelLocations);

        // At the podium: the briefing calls the pilot in, the armor and the pilot go to the mission, and it launches.
        Run("click PODIUM_46_0_3", "press BottomOverlayScript.ObjectInteractionButton 0", "press TopOverlayScript.FastSpeed");
        // The walk to the room takes about 270 frames; the crew is updated once a game minute (20 frames at this speed), and at each update
        // the pilot in the room draws five of its objects at random for the chair; the pilot can be assigned only in the room (y under 4).
        for (int frame = 0; frame < 600 && (pilot.currentActivity != activityTypes.activityType.SITTING_BRIEFING_ROOM || pilot.currentAnimation.isTraveling()); frame++) { ConsolePlayer.Frames(1); }
        Assert.Equal(activityTypes.activityType.SITTING_BRIEFING_ROOM, pilot.currentActivity);
        Assert.False(pilot.currentAnimation.isTraveling());
        Assert.Equal(rooms.getRoomBriefingID(), rooms.getRoomId(pilot.xLoc, pilot.floor));
        Run("press BottomOverlayScript.ObjectInteractionButton 1", "frames 1", "click hangar_0", "press BottomOverlayScript.ArmorMissionButton 0",
            "press BottomOverlayScript.ObjectInteractionButton 2", "key LeftBracket", "frames 1", "press BottomOverlayScript.PilotMissionButton 0",
            "press BottomOverlayScript.ObjectInteractionButton 3", "frames 1");
        Assert.Same(scout, Assert.Single(missions.assignedMissions));
        Assert.True(scout.isActive && scout.launching);
        Assert.Same(pilot, Assert.Single(scout.assignedFighters).getPilot());
        Assert.Equal(activityTypes.activityType.BEGIN_MISSION, pilot.currentActivity);
        Assert.Contains("(Scout / 0/2 / LAUNCHING)", ConsolePlayer.Show());
    }
}
