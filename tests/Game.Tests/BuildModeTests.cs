/*
 * Tests build mode at Earth by playing a new game through the console player's commands, as a
 * player would. The constructor sends exceptions thrown during frames to a list and resets the
 * loop. It then boots the player, skips the intro, launches the ship and opens the build rooms
 * screen. Each test issues more commands, checks the game's static state, and ends by asserting
 * that nothing was thrown. Dispose puts back every static value the tests change and restores the
 * earlier exception handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CrewMembers;
using Globals;
using IntroGameSystem;
using RoomsControls;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>Build mode at Earth, from a new game, through the console player's commands.</summary>
public class BuildModeTests : FreshDataFolder
{
    readonly List<Exception> thrown = new List<Exception>();
    /// <summary>
    /// Read when the field is initialised, before the constructor replaces the handler, so Dispose
    /// can restore it afterwards.
    /// </summary>
    readonly Action<Exception> previousHandler = PlayerLoop.exceptionThrown;

    public BuildModeTests()
    {
        // Errors raised inside frames are only collected here, so a test sees them only through
        // its final Assert.Empty(thrown).
        PlayerLoop.exceptionThrown = thrown.Add;
        PlayerLoop.Reset();
        // The tutorial hides the Earth screen's Build button until its speed and zoom step; this player skips it.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        ConsolePlayer.Boot();
        Run("frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 5", "press EarthControls.EarthCanvasScript.OpenBuildRoomsOptions", "frames 1");
    }

    public override void Dispose()
    {
        // The game keeps its state in static fields that outlive this test object, so each one a
        // test can change is reset here before the next test runs.
        Cleanup.ReturnToMenu();
        CompleteCrew.ClearCrew();
        CompleteCrew.maxCrewSize = 0;
        battleships.selectedRoom = 0;
        battleships.currentBuildSelection = BuildSelections.WallSelection;
        shipObjects.ship_objects.selectedObject = 0;
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        GlobalVariables.IntroSkipped = false;
        Research.ResearchSystem.SelectedResearchType = Research.ResearchType.ShipControls;
        PlayerLoop.Reset();
        PlayerLoop.exceptionThrown = previousHandler;
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void ARoomDrawnByDraggingAndConfirmedOnReleaseTakesBedsThatGiveCrewRoom()
    {
        // Read before the room is drawn, so the later check counts only the beds placed in this
        // test.
        int capacity = CompleteCrew.maxCrewSize;
        Run("press BuildRooms.ChangeRoomSelection true", "drag empty_3_5 empty_3_17");
        room quarters = Assert.Single(rooms.currentRooms);
        Assert.IsType<crew_quarters>(quarters);
        // Dragging from tile 5 to tile 17 of row 3 puts the room's walls on those two tiles.
        Assert.Equal((5, 17), (quarters.leftWall, quarters.rightWall));

        // Tile 7 is too near the left wall for a bed; beds on its room tiles 8 and 11 fit.
        Run("press BuildRooms.ChangeBuildSelection 1", "click 1_3_7_0", "click 1_3_8_0", "click 1_3_11_0");
        // Only two of the three clicks place a bed, so capacity grows by 2.
        Assert.Equal(capacity + 2, CompleteCrew.maxCrewSize);
        Assert.Empty(thrown);
    }

    [Fact]
    public void ATurretWhoseNextTypeIsLockedEmptiesItsSlotThenBecomesFlakAgain()
    {
        // The turret arrows wait for turret research: the laser turret is researched (after the flak cannon), the plasma turret is not.
        Research.ResearchSystem.AddResearchPoints(20);
        Research.ResearchSystem.UpdatePendingPoints();
        Research.ResearchSystem.SelectedResearchType = Research.ResearchType.ShipWeapons;
        foreach (Research.ResearchShipWeapons weapon in new[] { Research.ResearchShipWeapons.FlakCannon, Research.ResearchShipWeapons.LaserTurret })
        {
            Research.ResearchSystem.SelectResearchItem(Research.ResearchSystem.GetResearchList().First(item => item.ShipWeapons == weapon));
        }
        // The first press of this arrow moves slot 0 on to the laser turret, which is researched.
        Run("press BuildRooms.ChangeBuildSelection 4", "frames 1", "press BuildRooms.IncreaseWeaponOption_0 false", "frames 1");
        Assert.Equal("laser", Player.Commander.commanderShip.GetWeapon(0).WeaponType);
        // The next type after the laser is the plasma turret, which is not researched, so the slot
        // is left empty at cost 0 and the build screen stays open.
        Run("press BuildRooms.IncreaseWeaponOption_0 true", "frames 1");
        Assert.Equal("empty", Player.Commander.commanderShip.GetWeapon(0).WeaponType);
        Assert.Equal(0u, Player.Commander.commanderShip.GetWeapon(0).GetCost());
        Assert.True(CanvasControls.CanvasController.IsBuildRoomsCanvasActive());

        // Pressing again goes back round to the flak cannon.
        Run("press BuildRooms.IncreaseWeaponOption_0 true", "frames 1");
        Assert.Equal("flakcannon", Player.Commander.commanderShip.GetWeapon(0).WeaponType);
        Assert.Empty(thrown);
    }
}
