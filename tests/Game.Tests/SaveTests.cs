/*
 * Starts games through the console player and drives the pause and title menus to save, load,
 * overwrite, delete and autosave, then compares crew and ship snapshot strings taken before and
 * after. Other tests call ES2 directly to round-trip values, crew and ship objects without
 * starting a game, and check the files in `folder`. StartGame must run first in any menu-driven
 * test because it boots the game and points PlayerLoop's exception hook at this instance's
 * `errors` list. Dispose then puts that hook and the static game flags back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrewMembers;
using RoomsControls;
using shipObjects;
using shipSelection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Saves through the ES2 replacement: each value type the game saves comes back, Exists and
/// Delete, and the game's saves and loads from its menus. Each test writes into a fresh save
/// folder.
/// </summary>
public class SaveTests : FreshDataFolder
{
    /// <summary>
    /// Runs after every test. It resets the static flags and limits this class changes, so the next
    /// test starts from the title with no layout choice, crew limit or autosave left over.
    /// base.Dispose comes last.
    /// </summary>
    public override void Dispose()
    {
        Cleanup.ReturnToMenu();
        ship_Selection.DefaultShipLayout = false;
        ship_Selection.PreviousShipLayout = false;
        CompleteCrew.maxCrewSize = 0;
        Globals.GlobalVariables.autoSaveEnabled = false;
        // StartGame pointed the hook at this instance's `errors`. Without this line, exceptions
        // from later tests would go into a finished test's list instead of being printed.
        PlayerLoop.exceptionThrown = e => Console.Error.WriteLine(e);
        PlayerLoop.Reset();
        base.Dispose();
    }

    /// <summary>
    /// Filled only while StartGame's hook is active. Assert.Empty(errors) therefore checks that no
    /// script threw during boot, save or load, not just that the asserted values matched.
    /// </summary>
    readonly List<Exception> errors = new List<Exception>();

    /// <summary>
    /// Commands run in order, one at a time; "frames N" commands between presses let the scene
    /// update before the next press.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    /// <summary>
    /// A new game on the small ship with its default rooms and objects, a flight crew member and a
    /// pilot on board. Script exceptions are collected in errors.
    /// </summary>
    void StartGame()
    {
        // Set before Reset and Boot so exceptions raised while the game starts up are collected
        // too.
        PlayerLoop.exceptionThrown = e => errors.Add(e);
        PlayerLoop.Reset();
        // Saving waits for the tutorial's sector map; this player has been through it and skips it.
        PlayerPrefs.SetInt("CanSkipTutorial", 1);
        ConsolePlayer.Boot();
        // Set after Boot but before NewGame, so the new ship is built with the default rooms and
        // objects.
        ship_Selection.DefaultShipLayout = true;
        Run("frames 2", "set SkipTutorialToggle true", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        // Two recruits follow, so the crew size is raised by two first. Each recruit is the first
        // available of its kind, placed at (4, -5).
        CompleteCrew.increaseCrewSize(2);
        CompleteCrew.addRecruit(CompleteCrew.availableFlightCrew[0], new Vector3(4, -5));
        CompleteCrew.addRecruit(CompleteCrew.availablePilots[0], new Vector3(4, -5));
        Run("frames 2");
    }

    /// <summary>
    /// Escape opens the pause menu, slot 0 starts a new save, and the name is typed. The frame
    /// before SaveFile lets the name check run, the same check that shows the warning in the
    /// overwrite test. SaveFile true writes a new file; in the overwrite test false overwrites the
    /// selected one. A name "one" gives "one.SSV".
    /// </summary>
    static void SaveNew(string name)
    {
        Run("key Escape", "frames 1", "press OptionsCanvas.SaveGame", "frames 1", "press SaveGameScript.SaveGameButton 0", "set NewSaveInputField " + name,
            "frames 1", "press SaveGameScript.SaveFile true");
    }

    /// <summary>
    /// One token per crew member in list order, e.g. "Pilot:Ada:3" or, with tiles,
    /// "Pilot:Ada:3:12_2_3". Comparing whole strings also checks order and count.
    /// </summary>
    static string Crew(bool withTiles = false)
    {
        return string.Join(" ", CompleteCrew.currentCrew.Select(c => c.GetType().Name + ":" + c.firstName + ":" + c.MyId + (withTiles ? ":" + c.xLoc + "_" + c.yLoc + "_" + c.floor : "")));
    }

    /// <summary>
    /// One token per room, "left-right@floor:objectCount". A room with walls 3 and 13 on floor 3
    /// holding 2 objects gives "3-13@3:2".
    /// </summary>
    static string Ship()
    {
        return string.Join(" ", rooms.currentRooms.Select(r => r.leftWall + "-" + r.rightWall + "@" + r.floor + ":" + r.currentRoomObjects.Count));
    }

    [Fact]
    public void AGameSavedFromThePauseMenuLoadsBackFromIt()
    {
        StartGame();
        Research.ResearchSystem.AddResearchPoints(7);
        shipEvents.ShipMessages.AddMessage("Hull breach", false);
        SaveNew("one");
        // Snapshots are taken right after the save, before anything is changed.
        string crew = Crew(true), ship = Ship();
        int points = Research.ResearchSystem.GetResearchPointsGained();

        Run("frames 1");
        // Crew, points and messages are changed after saving, so a load that failed to restore any
        // of them would fail the asserts below.
        CompleteCrew.ClearCrew();
        Research.ResearchSystem.AddResearchPoints(5);
        shipEvents.ShipMessages.ClearShipMessages();
        Run("press OptionsCanvas.LoadGame", "frames 1", "press LoadGameScript.LoadFromMidGame 0", "frames 1", "press LoadGameScript.ConfirmLoadGame");
        // Checked right after ConfirmLoadGame with no frame run, so the crew is restored at
        // confirmation.
        Assert.Equal(crew, Crew(true));
        Run("frames 2");

        Assert.Empty(errors);
        // Each loaded member's game object is named for its kind and id, which shows the load
        // rebuilt their sprites and not just their data.
        Assert.All(CompleteCrew.currentCrew, c => Assert.Equal((c is Pilot ? "pilot_" : "flightCrew_") + c.MyId, c.currentAnimation.getMyGameObject().name));
        Assert.NotEmpty(rooms.currentRooms);
        Assert.Equal(ship, Ship());
        Assert.Equal(points, Research.ResearchSystem.GetResearchPointsGained());
        Assert.Contains("Hull breach", shipEvents.ShipMessages.getCurrentShipMessage());
        // A load from the pause menu goes back to it.
        Assert.True(GameObject.Find("OptionsCanvas").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void ContinueFromTheTitleLoadsTheSaveAndPlays()
    {
        StartGame();
        string crew = Crew();
        // A speed other than the default is saved, so the check at the end compares against the
        // saved GameTimeGameSpeed tag.
        time.gameTime.setGameSpeed(3);
        SaveNew("one");
        Run("press OptionsCanvas.ReturnToMenu", "frames 2");

        Run("press TitleScreenScript.Continue", "press LoadGameScript.LoadFromMainMenu 0", "frames 1", "press LoadGameScript.ConfirmLoadGame", "frames 3");

        Assert.Empty(errors);
        // The level a new game reaches, so Continue put the player back into gameplay.
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(crew, Crew());
        Assert.False(GameObject.Find("OptionsCanvas").GetComponent<Canvas>().enabled);
        // Not paused behind the pause menu: the game goes on at the saved speed.
        Assert.Equal(ES2.Load<int>("one.SSV?tag=GameTimeGameSpeed"), time.gameTime.getGameSpeed());
    }

    [Fact]
    public void ANewSaveMayNotTakeAnExistingNameButASaveCanBeOverwritten()
    {
        StartGame();
        SaveNew("One");
        // The menu is still open after SaveNew. "one" is refused although the file is "One.SSV",
        // so names clash regardless of case, and the save button is disabled.
        Run("press OptionsCanvas.SaveGame", "press SaveGameScript.SaveGameButton 0", "set NewSaveInputField one", "frames 1");
        Assert.True(GameObject.Find("WarningText").activeSelf);
        Assert.Equal("Filename exists.  Please create a new file name.", GameObject.Find("WarningText").GetComponent<Text>().text);
        Assert.False(GameObject.Find("newSaveGameButton").GetComponent<Button>().interactable);

        Research.ResearchSystem.AddResearchPoints(3);
        // Slot 1 is the existing "One" save, and SaveFile false overwrites it. The 3 points added
        // first must then appear in the file.
        Run("press SaveGameScript.CloseNewFileSave", "press SaveGameScript.SaveGameButton 1", "frames 1", "press SaveGameScript.SaveFile false", "frames 1");

        // Exactly one file remains, so overwriting did not create a second one.
        Assert.Equal(new[] { "One.SSV" }, Directory.GetFiles(folder, "*.SSV").Select(Path.GetFileName));
        Assert.Equal(Research.ResearchSystem.GetResearchPointsGained(), ES2.Load<int>("One.SSV?tag=ResearchPointsGained"));
    }

    [Fact]
    public void DeletingASaveRemovesItsFile()
    {
        StartGame();
        SaveNew("one");
        Run("press OptionsCanvas.LoadGame", "frames 1", "press LoadGameScript.LoadFromMidGame 0", "press LoadGameScript.DeleteSavedGame");
        Assert.False(File.Exists(Path.Combine(folder, "one.SSV")));
    }

    [Fact]
    public void TheSaveListScrollsDownToTheOldestOfSevenSaves()
    {
        StartGame();
        // Seven empty saves with write times a minute apart: save0 is newest, save6 oldest. The
        // list starts with save6 out of view, and one DownButton press brings it in.
        for (int i = 0; i < 7; i++)
        {
            string file = Path.Combine(folder, "save" + i + ".SSV");
            File.WriteAllText(file, "");
            File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-i));
        }
        Run("key Escape", "frames 1", "press OptionsCanvas.SaveGame", "frames 1");
        Assert.DoesNotContain("SaveGameFileText: save6", ConsolePlayer.Show());

        Run("press SaveGameScript.DownButton", "frames 1");

        Assert.Contains("SaveGameFileText: save6", ConsolePlayer.Show());
    }

    [Fact]
    public void AutosavesRotateThroughThreeSlots()
    {
        StartGame();
        // Four autosaves rotate through slots 1, 2, 3 and back to 1, leaving AutoSaveIncrement at
        // 1.
        Globals.GlobalVariables.autoSaveEnabled = true;
        time.gameTime.AutoSaveGame();
        time.gameTime.AutoSaveGame();
        time.gameTime.AutoSaveGame();
        // Points are added before the fourth save only, so slot 1 differs from slot 2.
        Research.ResearchSystem.AddResearchPoints(4);
        time.gameTime.AutoSaveGame();

        Assert.Equal(1, PlayerPrefs.GetInt("AutoSaveIncrement"));
        Assert.Equal(new[] { "Autosave_1.SSV", "Autosave_2.SSV", "Autosave_3.SSV" }, Directory.GetFiles(folder, "*.SSV").Select(Path.GetFileName).OrderBy(f => f));
        // The fourth save, in slot 1, holds the points gained since the others.
        Assert.Equal(Research.ResearchSystem.GetResearchPointsGained(), ES2.Load<int>("Autosave_1.SSV?tag=ResearchPointsGained"));
        Assert.NotEqual(Research.ResearchSystem.GetResearchPointsGained(), ES2.Load<int>("Autosave_2.SSV?tag=ResearchPointsGained"));
        Assert.Contains("GAME SAVED", shipEvents.ShipMessages.getCurrentShipMessage());
    }

    [Fact]
    public void TheLayoutLeftAtEarthIsOfferedForTheNextShip()
    {
        StartGame();
        // Emptying the first room makes this layout differ from the default, so loading the
        // default by mistake would fail the final compare.
        rooms.currentRooms[0].currentRoomObjects.Clear();
        string ship = Ship();
        battleships.SavePreviousShipLayout();
        Assert.True(ES2.Exists("PreviousLoadout.PSL?tag=RoomsLeftWalls"));

        // Rooms are cleared and the previous-layout flag chosen, so LoadBattleshipSprite must
        // rebuild the rooms from PreviousLoadout.PSL.
        rooms.ClearRoomsLoad();
        ship_Selection.DefaultShipLayout = false;
        ship_Selection.PreviousShipLayout = true;
        battleships.LoadBattleshipSprite(false, 0);

        Assert.Empty(errors);
        Assert.Equal(ship, Ship());
    }

    [Fact]
    public void EachSavedValueTypeComesBack()
    {
        // A Save to a tag already written replaces its value; the second Int save makes the load
        // return 8.
        ES2.Save(7, "a.SSV?tag=Int");
        ES2.Save(7u, "a.SSV?tag=Uint");
        ES2.Save(true, "a.SSV?tag=Bool");
        ES2.Save(0.1, "a.SSV?tag=Double");
        ES2.Save("Ion,Laser", "a.SSV?tag=String");
        ES2.Save(new Vector3(1.5f, -2f, 3f), "a.SSV?tag=Vector3");
        ES2.Save<bool>(new List<bool> { true, false }, "a.SSV?tag=Bools");
        ES2.Save<string>(new List<string> { "GAME SAVED" }, "a.SSV?tag=Strings");
        // Keys are given as 2 then 0, not sorted, so the load must keep insertion order.
        ES2.Save(new Dictionary<int, int> { { 2, 5 }, { 0, 9 } }, "a.SSV?tag=IntInt");
        ES2.Save(new Dictionary<int, string> { { 0, "4_3_1" } }, "a.SSV?tag=IntString");
        ES2.Save(new Dictionary<int, bool> { { 3, true } }, "a.SSV?tag=IntBool");
        ES2.Save(new Dictionary<int, uint> { { 1, 4u } }, "a.SSV?tag=IntUint");
        ES2.Save<int, Vector3>(new Dictionary<int, Vector3> { { 6, new Vector3(0, 1, 0) } }, "a.SSV?tag=IntVector3");
        // The texture comes back by name, and a null value stays null.
        ES2.Save<int, Texture2D>(new Dictionary<int, Texture2D> { { 0, new Texture2D(4, 4) { name = "SectorCompleted" } }, { 1, null } }, "a.SSV?tag=IntTexture");
        ES2.Save(8, "a.SSV?tag=Int");

        Assert.Equal(8, ES2.Load<int>("a.SSV?tag=Int"));
        Assert.Equal(7u, ES2.Load<uint>("a.SSV?tag=Uint"));
        Assert.True(ES2.Load<bool>("a.SSV?tag=Bool"));
        Assert.Equal(0.1, ES2.Load<double>("a.SSV?tag=Double"));
        Assert.Equal(new[] { "Ion", "Laser" }, ES2.Load<string>("a.SSV?tag=String").Split(','));
        Assert.Equal(new Vector3(1.5f, -2f, 3f), ES2.Load<Vector3>("a.SSV?tag=Vector3"));
        Assert.Equal(new List<bool> { true, false }, ES2.LoadList<bool>("a.SSV?tag=Bools"));
        Assert.Equal(new List<string> { "GAME SAVED" }, ES2.LoadList<string>("a.SSV?tag=Strings"));
        // Keys come back in the saved order, which LoadRooms gives out room ids by.
        Assert.Equal(new[] { 2, 0 }, ES2.LoadDictionary<int, int>("a.SSV?tag=IntInt").Keys);
        Assert.Equal(9, ES2.LoadDictionary<int, int>("a.SSV?tag=IntInt")[0]);
        Assert.Equal("4_3_1", ES2.LoadDictionary<int, string>("a.SSV?tag=IntString")[0]);
        Assert.True(ES2.LoadDictionary<int, bool>("a.SSV?tag=IntBool")[3]);
        Assert.Equal(4u, ES2.LoadDictionary<int, uint>("a.SSV?tag=IntUint")[1]);
        Assert.Equal(new Vector3(0, 1, 0), ES2.LoadDictionary<int, Vector3>("a.SSV?tag=IntVector3")[6]);
        Dictionary<int, Texture2D> textures = ES2.LoadDictionary<int, Texture2D>("a.SSV?tag=IntTexture");
        Assert.Equal("SectorCompleted", textures[0].name);
        Assert.Null(textures[1]);
    }

    [Fact]
    public void CrewComeBackAsTheirOwnKindWithTheirData()
    {
        Pilot pilot = new Pilot { firstName = "Ada", lastName = "Vance", MyId = 3, xLoc = 12, yLoc = 2, floor = 3, MissionKills = 4 };
        pilot.currentSkills.Add(Stats.Skills.PILOTING, 2.5);
        pilot.MyPerks.Add(Perks.HardWorker);
        pilot.currentNeeds.hunger = 42;
        pilot.currentActivity = activityTypes.activityType.FREE;
        // Set only to show that object links are dropped on save.
        pilot.targetObject = new ship_object();
        ES2.Save(new List<LifeForm> { pilot, new Mechanic { MyId = 5 } }, "crew.SSV?tag=CompleteCrewCurrentCrew");

        List<LifeForm> crew = ES2.LoadList<LifeForm>("crew.SSV?tag=CompleteCrewCurrentCrew");

        Pilot loaded = Assert.IsType<Pilot>(crew[0]);
        Assert.IsType<Mechanic>(crew[1]);
        Assert.Equal(("Ada", "Vance", 3, 12, 2, 3, 4u), (loaded.firstName, loaded.lastName, loaded.MyId, loaded.xLoc, loaded.yLoc, loaded.floor, loaded.MissionKills));
        Assert.Equal(2.5, loaded.currentSkills[Stats.Skills.PILOTING]);
        Assert.Equal(pilot.MyPerks, loaded.MyPerks);
        Assert.Equal(42, loaded.currentNeeds.hunger);
        Assert.Equal(activityTypes.activityType.FREE, loaded.currentActivity);
        // Links into the ship are not saved: the load relinks crew to objects.
        Assert.Null(loaded.targetObject);
        Assert.Equal(5, crew[1].MyId);
    }

    [Fact]
    public void ShipObjectDetailsComeBack()
    {
        // Every field differs from a new ship_object's, so each one shows it was saved.
        ship_object fixture = new ship_object { itemLevel = 3, broken = true, repairRequested = true, durability = 37.5 };
        fixture.currentUsers.Add(1, 4);
        ES2.Save<int, ship_object>(new Dictionary<int, ship_object> { { 0, fixture } }, "ship.SSV?tag=ShipObjectsDetails");

        ship_object loaded = ES2.LoadDictionary<int, ship_object>("ship.SSV?tag=ShipObjectsDetails")[0];

        Assert.Equal((3u, true, true, 37.5), (loaded.itemLevel, loaded.broken, loaded.repairRequested, loaded.durability));
        Assert.Equal(4, loaded.currentUsers[1]);
    }

    [Fact]
    public void ExistsAnswersForFileAndTagAndDeleteRemovesTheFile()
    {
        // Exists accepts a bare file or file plus tag. Delete removes the whole file, so its tags
        // no longer exist either.
        Assert.False(ES2.Exists("b.SSV"));
        ES2.Save(1, "b.SSV?tag=ResearchPoints");

        Assert.True(File.Exists(Path.Combine(folder, "b.SSV")));
        Assert.True(ES2.Exists("b.SSV"));
        Assert.True(ES2.Exists("b.SSV?tag=ResearchPoints"));
        Assert.False(ES2.Exists("b.SSV?tag=ShipMessages"));

        ES2.Delete("b.SSV");
        Assert.False(ES2.Exists("b.SSV"));
        Assert.False(ES2.Exists("b.SSV?tag=ResearchPoints"));
    }
}
