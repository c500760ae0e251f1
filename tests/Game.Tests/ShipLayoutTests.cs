/*
 * Walks a new game through the title and intro screens with console commands, then checks the ship
 * that the launch builds. It checks the room count, the crew capacity, a named bed object, the
 * dock's repair of a shower, and which layout the previous-layout option brings back. The
 * constructor leaves every test on the ship selection screen, so each test picks a layout and
 * launches. Dispose returns to the menu and empties the static rooms, crew size, map and clock,
 * which would otherwise carry into the next test.
 */
using System;
using System.Linq;
using CrewMembers;
using IntroGameSystem;
using Map;
using RoomsControls;
using shipSelection;
using UnityEngine;
using Xunit;

/// <summary>The ship selection's layout options: the default layout, and the layout left at Earth last time.</summary>
public class ShipLayoutTests : FreshDataFolder
{
    public ShipLayoutTests()
    {
        // The statics are cleared before Boot, so the boot starts from an empty map and clock.
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
        ConsolePlayer.Boot();
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro");
    }

    public override void Dispose()
    {
        // ReturnToMenu runs a frame of the game, so the statics are cleared after it and not
        // before.
        Cleanup.ReturnToMenu();
        IntroManager.ClearIntroManager();
        CompleteCrew.maxCrewSize = 0;
        rooms.currentRooms.Clear();
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        // Each command's reply is dropped, so a refused press does not fail the test; the asserts
        // after it check the outcome.
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void TheDefaultLayoutGivesTheHullItsRoomsAndBeds()
    {
        Run("press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");

        Assert.Equal(6, rooms.currentRooms.Count);
        Assert.Equal(6, CompleteCrew.maxCrewSize);
        Assert.NotNull(GameObject.Find("CREW_BED_DOUBLE_24_0_3"));
    }

    [Fact]
    public void AShowerBrokenAtEarthIsMendedByTheDockAndLooksWholeAgain()
    {
        Run("press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        // Takes the first shower found in any room; First throws if the layout has none.
        shipObjects.ship_object shower = rooms.currentRooms.SelectMany(room => room.currentRoomObjects).First(item => item is shipObjects.shower);
        SpriteRenderer look = shower.getGameObject().GetComponent<SpriteRenderer>();
        // The sprite reference is kept so that Assert.Same can prove the very same sprite comes
        // back.
        Sprite whole = look.sprite;

        // Worn out, it breaks on a game minute's use; the dock at Earth restores it at the next
        // frame, and the next game minute shows it whole.
        shower.durability = 0;
        // One direct call of the per-minute step breaks the worn shower without running a frame.
        rooms.useRoomObjects();
        Assert.NotSame(whole, look.sprite);
        Run("frames 60");
        Assert.False(shower.isBroken());
        Assert.Same(whole, look.sprite);
    }

    [Fact]
    public void ThePreviousLayoutIsTheOneLeftAtEarthAndWithNeitherTheHullIsBare()
    {
        Run("press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        // Leaving Earth keeps the layout; the ship comes back and the player changes ship.
        Run("press TopOverlayScript.EngageFTL", "frames 1", "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "frames 1",
            "press JumpSelection.OnJumpSelection");
        // At speed 60 each frame is a game minute, so the forty frames cover the jump.
        time.gameTime.setGameSpeed(60);
        Run("frames 40", "press EventGameSystem.EventScript.ChooseOption 0", "press RewardScript.ExitReward");
        // The sector's two locations are cleared, as EventManager.EndEvent does, so that its map offers the galaxy map.
        foreach (int location in new[] { 0, 1 })
        {
            SectorSystem.SectorManager.ChosenOption(location);
            SectorSystem.SectorManager.CompleteLocation();
        }
        // galaxyLocation_31_31 is the jump back, and the assert below confirms the ship is at
        // Earth.
        Run("press TopOverlayScript.EngageFTL", "press SectorSystem.SectorTravelScript.EngageFTL", "press JumpSelection.SelectGalaxyLocation galaxyLocation_31_31",
            "frames 1", "press JumpSelection.OnJumpSelection");
        time.gameTime.setGameSpeed(60);
        Run("frames 40");
        Assert.True(SectorSystem.SectorManager.IsAtEarth());
        Run("press EarthControls.EarthCanvasScript.OpenChangeShipConfirmation", "press EarthControls.EarthCanvasScript.ConfirmShipConfirmation", "frames 2");

        // The default flag stays false here, yet six rooms and the bed appear, so they come from
        // the layout left at Earth.
        Run("press IntroGameSystem.IntroCanvasScript.PreviousShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        Assert.False(ship_Selection.DefaultShipLayout);
        Assert.Equal(6, rooms.currentRooms.Count);
        Assert.Equal(6, CompleteCrew.maxCrewSize);
        Assert.NotNull(GameObject.Find("CREW_BED_DOUBLE_24_0_3"));

        Run("press EarthControls.EarthCanvasScript.OpenChangeShipConfirmation", "press EarthControls.EarthCanvasScript.ConfirmShipConfirmation", "frames 2",
            "press IntroGameSystem.IntroCanvasScript.PreviousShipLayout false", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        // With neither layout chosen, the launch gives no rooms and a crew size of zero.
        Assert.Empty(rooms.currentRooms);
        Assert.Equal(0, CompleteCrew.maxCrewSize);
    }

    [Fact]
    public void ANewGameAfterReturnToMenuOffersTheLayoutOptionsUnset()
    {
        Run("press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2",
            "key Escape", "frames 1", "press OptionsCanvas.ReturnToMenu", "frames 2", "press TitleScreenScript.NewGame", "frames 2",
            "press IntroGameSystem.IntroCanvasScript.EndIntro", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");

        // The new game launches without pressing either layout option, so empty rooms show that
        // the earlier default choice was not kept.
        Assert.Empty(rooms.currentRooms);
    }
}
