/*
 * Checks the galaxy map of sectors around Earth at cell 31_31, where cells are named "x_y", and
 * the scouting map of Map.map with its scout missions. Most tests call GalaxyMap and Map.map
 * directly; the first plays a whole trip through ConsolePlayer commands. The constructor resets
 * the player loop, galaxy map and game time, and Dispose also returns to the menu, so each test
 * starts with the ship at Earth and nothing cleared.
 */
using System;
using System.Collections.Generic;
using Map;
using missionTypes;
using UnityEngine;
using Xunit;

/// <summary>The galaxy map (jump screen) and the scouting map.</summary>
public class MapTests : IDisposable
{
    public MapTests()
    {
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
    }

    public void Dispose()
    {
        Cleanup.ReturnToMenu();
        shipSelection.ship_Selection.DefaultShipLayout = false;
        PlayerLoop.exceptionThrown = e => Console.Error.WriteLine(e);
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        time.gameTime.ClearGameTime();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void AShipJumpsToASectorMeetsNoEventTwiceAndReturnsToEarth()
    {
        List<Exception> errors = new List<Exception>();
        PlayerLoop.exceptionThrown = e => errors.Add(e);
        ConsolePlayer.Boot();
        shipSelection.ship_Selection.DefaultShipLayout = true;
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");

        Run("press TopOverlayScript.EngageFTL", "frames 2");
        JumpSelection jump = GameObject.Find("GalaxyTravelCanvas").GetComponent<JumpSelection>();
        // Before any cell is picked, the jump screen's selection is still Earth.
        Assert.Equal("Already At Earth", jump.TravelToLocationText.text);
        // Only cells next to Earth are offered at first, so 32_31 shows and 33_31, two cells away,
        // does not.
        Assert.True(jump.GalaxyLocationButtons["32_31"].gameObject.activeSelf);
        Assert.False(jump.GalaxyLocationButtons["33_31"].gameObject.activeSelf);

        Run("press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "frames 1");
        Assert.Equal("Travel To Location", jump.TravelToLocationText.text);
        // 32_31 is one cell from Earth.
        Assert.Equal("1", jump.DistanceText.text);
        Run("press JumpSelection.OnJumpSelection");
        // Fast forward: a game minute a frame, so the warp of 30 takes 30 frames.
        time.gameTime.setGameSpeed(60);
        Run("frames 40");

        Assert.Equal("Sector 32-31", GalaxyMap.GetCurrentLocation().GetLocationText());
        Assert.False(SectorSystem.SectorManager.IsAtEarth());
        // Difficulty 1 shows two of the seven sector locations.
        Assert.True(GameObject.Find("sectorLocation_1").activeSelf);
        Assert.False(GameObject.Find("sectorLocation_2").activeSelf);

        // Four travel events in the sector draw the four events of difficulty 1 or less, each once.
        for (int i = 0; i < 4; i++) { EventGameSystem.EventManager.StartEvent(true); }
        // The four draws must be distinct events, so each of ids 2 to 5 is marked as met.
        for (uint id = 2; id <= 5; id++) { Assert.True(GalaxyMap.IsEventInSector(id)); }

        // The sector map's FTL button opens the jump screen.
        SectorSystem.SectorManager.EngageFTL(true);
        Run("press JumpSelection.SelectGalaxyLocation galaxyLocation_31_31", "frames 1");
        // Selecting Earth's own cell offers a return rather than travel.
        Assert.Equal("Return To Earth", jump.TravelToLocationText.text);
        Run("press JumpSelection.OnJumpSelection");
        time.gameTime.setGameSpeed(60);
        Run("frames 40");

        Assert.True(GalaxyMap.GetCurrentLocation().IsEarth);
        Assert.True(SectorSystem.SectorManager.IsAtEarth());
        Assert.Empty(errors);
    }

    /// <summary>Selects a cell, jumps there, and clears it.</summary>
    static void ClearSector(int x, int y)
    {
        // Arrival makes the selected cell current; completing then marks that current cell
        // cleared.
        GalaxyMap.SelectLocation(x, y);
        GalaxyMap.ArriveAtSelection();
        GalaxyMap.CompleteCurrentLocation();
    }

    [Fact]
    public void TheReachableSpaceGrowsFromEarthWithEachClearedSector()
    {
        // From Earth only neighbouring cells are reachable: diagonals like 30_30 count, but cells
        // two away like 33_31 and far cells like 0_0 don't.
        Assert.True(GalaxyMap.CheckValidTravelLocation("31_31"));
        Assert.True(GalaxyMap.CheckValidTravelLocation("30_30"));
        Assert.True(GalaxyMap.CheckValidTravelLocation("32_32"));
        Assert.False(GalaxyMap.CheckValidTravelLocation("33_31"));
        Assert.False(GalaxyMap.CheckValidTravelLocation("0_0"));

        ClearSector(32, 31);
        GalaxyMap.SelectLocation(31, 31);
        GalaxyMap.ArriveAtSelection();

        // Back at Earth, the cells beyond the cleared sector stay reachable.
        Assert.True(GalaxyMap.CheckValidTravelLocation("33_31"));
        Assert.False(GalaxyMap.CheckValidTravelLocation("34_31"));
    }

    [Fact]
    public void SelectionFarFromEarthIsHarderAndShowsMoreSectorLocations()
    {
        // A fresh map has Earth both current and selected, with event value 0.
        Assert.True(GalaxyMap.IsEarthSelected());
        Assert.Equal(0, GalaxyMap.GetCurrentLocation().GetEventValue());

        GalaxyMap.SelectLocation(34, 28);

        Assert.False(GalaxyMap.IsEarthSelected());
        Assert.True(GalaxyMap.IsSelectedLocation("34_28"));
        Assert.False(GalaxyMap.IsSelectedLocation("31_31"));
        // The distance matches the larger of the x and y gaps from Earth: 34 - 31 = 3 and 31 - 28
        // = 3, so "3".
        Assert.Equal("3", GalaxyMap.GetDistanceFromLocation());
        Assert.Equal(3u, GalaxyMap.GetSelectedLocation().Difficulty);
        Assert.Equal(4, GalaxyMap.GetSelectedLocation().GetEventValue());
        Assert.Equal("Sector 34-28", GalaxyMap.GetSelectedLocation().GetLocationText());
        // Selecting doesn't move the ship: the current location stays Earth.
        Assert.True(GalaxyMap.GetCurrentLocation().IsEarth);
    }

    [Fact]
    public void LosingASectorFailsItAndPutsTheNextShipAtEarth()
    {
        Assert.False(GalaxyMap.HasVisitedSector());

        ClearSector(32, 31);
        Assert.True(GalaxyMap.HasVisitedSector());
        // A cleared cell's map image is the completed-location sprite.
        Assert.Same(GalaxyMap.CompletedLocationSprite, GalaxyMap.UpdateSelectionImage("32_31"));

        GalaxyMap.SelectLocation(33, 31);
        GalaxyMap.ArriveAtSelection();
        // Losing the sector sends the ship back to Earth and selects Earth again.
        GalaxyMap.LoseCurrentLocation();

        Assert.True(GalaxyMap.GetCurrentLocation().IsEarth);
        Assert.True(GalaxyMap.IsEarthSelected());
        GalaxyMap.SelectLocation(33, 31);
        Assert.True(GalaxyMap.GetSelectedLocation().IsFailed());
        Assert.False(GalaxyMap.GetSelectedLocation().IsCleared());
        // The failed cell isn't cleared, but it stays reachable, as it borders the cleared 32_31.
        Assert.True(GalaxyMap.CheckValidTravelLocation("33_31"));
    }

    [Fact]
    public void EventsAreRememberedUntilTheNextSector()
    {
        // Met events are kept for the sector until ClearSectorList forgets them.
        GalaxyMap.AddEventToSector(5);

        Assert.True(GalaxyMap.IsEventInSector(5));
        Assert.False(GalaxyMap.IsEventInSector(6));

        GalaxyMap.ClearSectorList();
        Assert.False(GalaxyMap.IsEventInSector(5));
    }

    [Fact]
    public void TheGalaxySurvivesASaveAndLoad()
    {
        // Builds a map with a cleared cell, a failed cell, a current cleared cell at 30_31, a
        // remembered event and a selection of 29_31, then round-trips it through a save file.
        ClearSector(32, 31);
        GalaxyMap.SelectLocation(33, 31);
        GalaxyMap.ArriveAtSelection();
        GalaxyMap.LoseCurrentLocation();
        ClearSector(30, 31);
        GalaxyMap.AddEventToSector(7);
        GalaxyMap.SelectLocation(29, 31);

        GalaxyMap.SaveGalaxyMap("MapTests.SSV");
        GalaxyMap.ClearGalaxyMap();
        GalaxyMap.LoadGalaxyMap("MapTests.SSV");

        // After loading, the selection is the current cell again; the pending selection of 29_31
        // isn't kept.
        Assert.Same(GalaxyMap.GetCurrentLocation(), GalaxyMap.GetSelectedLocation());
        Assert.Equal(30, GalaxyMap.GetCurrentLocation().GetX());
        Assert.True(GalaxyMap.GetCurrentLocation().IsCleared());
        Assert.True(GalaxyMap.IsEventInSector(7));
        GalaxyMap.SelectLocation(32, 31);
        Assert.True(GalaxyMap.GetSelectedLocation().IsCleared());
        GalaxyMap.SelectLocation(33, 31);
        Assert.True(GalaxyMap.GetSelectedLocation().IsFailed());
        GalaxyMap.SelectLocation(29, 31);
        Assert.False(GalaxyMap.GetSelectedLocation().IsCleared());
        // The save file is removed so later runs start without it.
        ES2.Delete("MapTests.SSV");
    }

    [Fact]
    public void ScoutTravelIsTheStraightDistanceInHours()
    {
        // Distance is straight-line: 14 - 11 = 3 and 19 - 15 = 4, so the square root of 9 + 16
        // gives 5, the same in both directions.
        Assert.Equal(5.0, Map.map.GetTravelDistance("11_19", "14_15"));
        Assert.Equal(5.0, Map.map.GetTravelDistance("14_15", "11_19"));
    }

    [Fact]
    public void ScoutsCanFlyToAnyNodeButTheShipsOwn()
    {
        // The corners 0_0 and 22_19 are reachable, while 11_19 is the ship's own node; x 23 and y
        // -1 lie off the map.
        Assert.True(Map.map.checkValidTravelLocation(0, 0));
        Assert.True(Map.map.checkValidTravelLocation(22, 19));
        Assert.True(Map.map.checkValidTravelLocation(11, 18));
        Assert.False(Map.map.checkValidTravelLocation(11, 19));
        Assert.False(Map.map.checkValidTravelLocation(23, 0));
        Assert.False(Map.map.checkValidTravelLocation(0, -1));
    }

    /// <summary>The first node of map 0 holding the given type; scanning all nodes leaves them scanned.</summary>
    static string FindNode(Map.map.MapLocations type)
    {
        // Every node visited is scanned, so its type is known once scanned; callers re-initialize
        // the map afterwards to make the nodes unscanned again.
        for (int x = 0; x < Map.map.MapWidth; x++)
        {
            for (int y = 0; y < Map.map.MapHeight; y++)
            {
                Map.map.ScanLocation(x + "_" + y);
                if (Map.map.GetMapLocationType(x + "_" + y) == type && Map.map.checkValidTravelLocation(x, y))
                {
                    return x + "_" + y;
                }
            }
        }
        // Null when no reachable node has the type.
        return null;
    }

    [Fact]
    public void AScanRevealsWhatIsAtANode()
    {
        Map.map.initializeMap(0);
        string pirates = FindNode(Map.map.MapLocations.PIRATES);
        // Re-initializing map 0 undoes the scans FindNode made; the test relies on getting the
        // same node layout again.
        Map.map.initializeMap(0);

        // Before a scan, the node reads as NOLOCATION whatever it holds.
        Assert.Equal(Map.map.MapLocations.NOLOCATION, Map.map.GetMapLocationType(pirates));
        Map.map.ScanLocation(pirates);
        Assert.Equal(Map.map.MapLocations.PIRATES, Map.map.GetMapLocationType(pirates));
        // A node's map location is the world position of its x and y.
        Assert.Equal(Map.map.getWorldPosition(int.Parse(pirates.Split('_')[0]), int.Parse(pirates.Split('_')[1])), Map.map.getMapLocation(pirates));
    }

    /// <summary>Lets game time pass in one-minute steps, updating the mission each minute.</summary>
    static void Fly(mission scout, int minutes)
    {
        for (int i = 0; i < minutes; i++)
        {
            // One game minute passes, then the mission updates against the new time.
            time.gameTime.timeCounter(1);
            scout.MissionUpdate();
        }
    }

    [Fact]
    public void AScoutFliesItsLegsStopsForPiratesAndReturns()
    {
        Map.map.initializeMap(0);
        string empty = FindNode(Map.map.MapLocations.NOLOCATION);
        string pirates = FindNode(Map.map.MapLocations.PIRATES);
        Map.map.initializeMap(0);
        scout_mission scout = new scout_mission();
        scout.addTravelLocation(empty);
        scout.addTravelLocation(pirates);
        scout.BeginTravel();

        // A distance in hours times 60 gives the leg in minutes; a 5.0 leg would be 300 minutes,
        // flown here for 316.
        double firstLeg = Map.map.GetTravelDistance(Player.Commander.currentShipLocation, empty) * 60;
        Fly(scout, (int)Math.Ceiling(firstLeg) + 15 + 1);
        // After the empty node, the mission is on step 1 and asks nothing of the player.
        Assert.Equal(1, scout.currentMissionStep);
        Assert.False(scout.NeedPlayerInteraction);

        double secondLeg = Map.map.GetTravelDistance(empty, pirates) * 60;
        Fly(scout, (int)Math.Ceiling(secondLeg) + 15 + 1);
        // At the pirates' node, the mission stops until the player answers.
        Assert.True(scout.NeedPlayerInteraction);
        Assert.Equal(Map.map.MapLocations.PIRATES, scout.GetCurrentLocationType());

        scout.NeedPlayerInteraction = false;
        // Clearing the flag and continuing starts the flight back to the ship.
        scout.ContinueMission();
        double returnLeg = Map.map.GetTravelDistance(pirates, Player.Commander.currentShipLocation) * 60;
        Fly(scout, (int)Math.Ceiling(returnLeg) + 3);
        // Three spare minutes past the return leg are enough for the scout to dock.
        Assert.True(scout.performDock);
    }
}
