using System;
using System.Collections.Generic;
using CrewMembers;
using IntroGameSystem;
using RoomsControls;
using UnityEngine;
using Xunit;

/// <summary>Crew on the ship: steps follow the walk clip's frames, other floors are reached by the stairs, and the dead lie where they fell.</summary>
public class CrewWalkTests : FreshDataFolder
{
    readonly List<Exception> errors = new List<Exception>();

    public CrewWalkTests()
    {
        PlayerLoop.Reset();
        time.gameTime.ClearGameTime();
        Map.GalaxyMap.ClearGalaxyMap();
        PlayerLoop.exceptionThrown = e => errors.Add(e);
        // The tutorial hides the Earth screen's Recruit button until its room-building step; this player skips it.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        ConsolePlayer.Boot();
    }

    public override void Dispose()
    {
        Cleanup.ReturnToMenu();
        IntroManager.ClearIntroManager();
        CompleteCrew.ClearCrew();
        CompleteCrew.ClearCrewMembersForNewGame();
        Recruitment.RecruitmentView.SetCurrentView(0);
        CompleteCrew.maxCrewSize = 0;
        rooms.currentRooms.Clear();
        Player.commander_controls.selectedCrew = null;
        PlayerLoop.exceptionThrown = e => Console.Error.WriteLine(e);
        PlayerLoop.Reset();
        time.gameTime.ClearGameTime();
        base.Dispose();
    }

    [Fact]
    public void CrewOrderedToAnObjectOnAnotherFloorGetThereByTheStairs()
    {
        foreach (string command in new[] { "frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2",
            "press EarthControls.EarthCanvasScript.OpenRecruitOptions", "press recruitmentScript.SelectMechanic", "press recruitmentScript.RecruitMember",
            "frames 1", "key Escape", "frames 1", "key LeftBracket", "frames 1", "click GENERATOR_SMALL_15_0_3 right", "key Tab", "frames 1" })
        {
            ConsolePlayer.Command(command);
        }
        LifeForm mechanic = Assert.Single(CompleteCrew.currentCrew);
        Assert.Equal(4, mechanic.floor);
        Assert.Equal(activityTypes.activityType.MAINTAIN_ENGINES, mechanic.currentActivity);

        // Off duty, a crew member whose fun is above 98 leaves an order to see to any need under a roll of 75 to 89 (needs start at 70 to 99).
        mechanic.currentNeeds.fun = 90;
        // The small ship's floor 4 comes up to floor 3 by the stairs at x 1; the engine room is on floor 3.
        int stairsAt = -1;
        for (int frame = 0; frame < 700 && (rooms.getRoomId(mechanic.xLoc, mechanic.floor) != rooms.getRoomEnginesID() || mechanic.currentAnimation.isTraveling()); frame++)
        {
            ConsolePlayer.Frames(1);
            if (mechanic.floor == 3 && stairsAt < 0) { stairsAt = mechanic.xLoc; }
        }

        Assert.Equal(1, stairsAt);
        Assert.Equal(rooms.getRoomEnginesID(), rooms.getRoomId(mechanic.xLoc, mechanic.floor));
        Assert.Empty(errors);
    }

    [Fact]
    public void CrewMemberWhoStarvesLiesOnItsTile()
    {
        foreach (string command in new[] { "frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2",
            "press EarthControls.EarthCanvasScript.OpenRecruitOptions", "press recruitmentScript.SelectMechanic", "press recruitmentScript.RecruitMember",
            "press recruitmentScript.SelectFlightCrew", "press recruitmentScript.RecruitMember", "frames 1", "key Escape", "frames 1", "press TopOverlayScript.EngageFTL", "frames 1",
            "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "press JumpSelection.OnJumpSelection" })
        {
            ConsolePlayer.Command(command);
        }
        // FTL waits for a flight crew member and a mechanic.
        LifeForm mechanic = Assert.Single(CompleteCrew.currentCrew, crew => crew is Mechanic);
        mechanic.currentNeeds.hunger = 0;
        mechanic.currentNeeds.health = 0.05;
        for (int frame = 0; frame < 200 && mechanic.IsAlive; frame++) { ConsolePlayer.Frames(1); }
        ConsolePlayer.Frames(5);

        Assert.False(mechanic.IsAlive);
        Vector3 tile = CompleteCrew.getWorldPosition(mechanic.xLoc, mechanic.yLoc, mechanic.floor);
        Vector3 body = mechanic.currentAnimation.getMyGameObject().transform.position;
        Assert.Equal(tile.x, body.x, 3);
        Assert.Equal(tile.y, body.y, 3);
        Assert.Empty(errors);
    }
}
