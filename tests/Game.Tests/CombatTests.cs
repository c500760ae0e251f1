/*
 * Plays the game through ConsolePlayer's text commands to check two combat outcomes: our ship
 * destroying an enemy battleship, and our ship lost to an event's demand, followed by a new ship
 * launched at Earth. The constructor resets the player loop and galaxy map before booting. It also
 * routes every exception the loop catches into errors, which each test asserts is empty at its
 * end. Dispose puts back the static state the tests change, so later test classes start from the
 * menu.
 */
using System;
using System.Collections.Generic;
using Combat;
using EventGameSystem;
using Player;
using UnityEngine;
using Xunit;

/// <summary>Battleship combat and the loss of the ship, driven with the README's commands.</summary>
public class CombatTests : IDisposable
{
    readonly List<Exception> errors = new List<Exception>();

    public CombatTests()
    {
        PlayerLoop.Reset();
        Map.GalaxyMap.ClearGalaxyMap();
        // Hooked before Boot so that exceptions raised while booting are collected too.
        PlayerLoop.exceptionThrown = e => errors.Add(e);
        ConsolePlayer.Boot();
    }

    public void Dispose()
    {
        Cleanup.ReturnToMenu();
        shipSelection.ship_Selection.DefaultShipLayout = false;
        CombatManager.enemyBattleship = null;
        Map.GalaxyMap.ClearGalaxyMap();
        // Exceptions go back to the error stream once this class no longer collects them.
        PlayerLoop.exceptionThrown = e => Console.Error.WriteLine(e);
        PlayerLoop.Reset();
    }

    /// <summary>
    /// Commands run strictly in order, so each press sees the screen that the earlier frames
    /// commands left.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    static void NewGame()
    {
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
    }

    [Fact]
    public void OurShotsDestroyTheEnemyWhileItsShotsLandOnUsAndTheRewardFollows()
    {
        NewGame();
        // An event's "Fight." choice; crew at the weapon consoles have charged the weapon power.
        // The ship is still at Earth, whose dock mends the hull at once: the enemy's hits show in
        // the ship's messages.
        EventManager.StartEvent(false);
        EventManager.OpenResult(4);
        // Option 0 is the event's "Fight." choice; after it and the Tab key, the test expects game
        // speed 3.
        Run("press EventGameSystem.EventScript.ChooseOption 0", "key Tab", "frames 1");
        Assert.Equal(3, time.gameTime.getGameSpeed());
        // Full power lets both weapons fire at once; the last asserts check that firing used some
        // of it.
        Commander.commanderShip.currentWeaponPower = Commander.commanderShip.fullWeaponPower;

        string messages = "";
        // At most 40 volleys of both weapons, 20 frames apart. Messages from each volley are
        // joined, so a hit on either side is found whichever volley showed it.
        for (int volley = 0; volley < 40 && !CombatManager.enemyBattleship.IsDestroyed(); volley++)
        {
            Run("press CombatCanvasControls.FireBattleshipWeapon 0", "press CombatCanvasControls.FireBattleshipWeapon 1", "frames 20");
            messages += shipEvents.ShipMessages.getCurrentShipMessage();
        }

        Assert.True(CombatManager.enemyBattleship.IsDestroyed());
        Assert.Contains("HIT SHIELD=", messages);
        Assert.Contains("DMG TAKEN SHIELD=", messages);
        Assert.True(Commander.commanderShip.currentWeaponPower < Commander.commanderShip.fullWeaponPower);
        Assert.Contains("MainText: The raider breaks apart. You salvage what is left.", ConsolePlayer.Show());
        Assert.Empty(errors);
    }

    [Fact]
    public void AShipLostToADemandExplodesShowsItsPanelAndTheNextShipStartsAtEarth()
    {
        shipSelection.ship_Selection.DefaultShipLayout = true;
        NewGame();
        Run("press TopOverlayScript.EngageFTL", "frames 2", "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "frames 1",
            "press JumpSelection.OnJumpSelection");
        // At speed 60, the 40 frames cover the warp to the sector.
        time.gameTime.setGameSpeed(60);
        Run("frames 40", "press EventGameSystem.EventScript.ChooseOption 0", "frames 1", "press RewardScript.ExitReward", "frames 1");

        // The ship reaches a sector location (crew at the flight stick) and its event makes a
        // damaging demand that the battered hull can't take.
        Run("press TopOverlayScript.EngageFTL", "press SectorSystem.SectorTravelScript.SelectSectorLocation 1");
        commander_controls.IsTraveling = false;
        EventManager.StartEvent(true);
        // Result 7 is the demand; with armor set to 1, its damage destroys the ship.
        EventManager.OpenResult(7);
        Commander.commanderShip.currentArmor = 1;
        // The 185 frames let the loss play out until the ship-lost panel shows and the game speed
        // is back at 1.
        Run("press EventGameSystem.DemandScript.AcceptDemand", "frames 185");

        Assert.True(Commander.commanderShip.ShipDestroyed);
        Assert.Equal(1, time.gameTime.getGameSpeed());
        Assert.Contains("[ShipLostPanel]", ConsolePlayer.Show());
        Assert.Empty(errors);

        Run("press OptionsCanvas.ConfirmShipConfirmation", "frames 2", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        Assert.Equal(4, Application.loadedLevel);
        Assert.False(Commander.commanderShip.ShipDestroyed);
        Assert.True(SectorSystem.SectorManager.IsAtEarth());
        Assert.Contains("[EarthCanvas]", ConsolePlayer.Show());
        Assert.Empty(errors);
    }
}
