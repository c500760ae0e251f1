using System;
using CanvasControls;
using Combat;
using CrewMembers;
using EventGameSystem;
using Map;
using PathFinding;
using Player;
using Research;
using RoomsControls;
using SectorSystem;
using shipObjects;
using shipSelection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens whose buttons drive events, demands, sector travel and the battle scan, on the
/// objects the console host's scene 4 holds them on; buttons are used through the host's press.
/// </summary>
public class ScreensTests : IDisposable
{
    readonly battleship previousShip = Commander.commanderShip;

    public ScreensTests()
    {
        PlayerLoop.Reset();
        GalaxyMap.ClearGalaxyMap();
        EventManager.LoadEvents();
        battleships.loadBattleships();
        Commander.setCommanderShip(battleships.gameShips[0]);
        Screen<EventScript>("EventManageScripts");
        Screen<DemandScript>("DemandCanvas");
        Screen<SectorTravelScript>("SectorTravelCanvas");
        Screen<CombatCanvasControls>("CombatCanvas");
        // The first lookup of the screens hides all but the overlays, as on the first frame.
        CanvasController.IsEarthCanvasEnabled();
    }

    public void Dispose()
    {
        commander_controls.IsTraveling = false;
        CombatManager.enemyBattleship = null;
        CompleteCrew.currentCrew.Clear();
        rooms.ClearRooms();
        ResearchSystem.ClearResearchSystem();
        SectorManager.RemoveAllLocations();
        shipEvents.ShipMessages.ClearShipMessages();
        Tutorials.TutorialManager.ClearTutorials();
        time.gameTime.ClearGameTime();
        GalaxyMap.ClearGalaxyMap();
        Commander.commanderShip = previousShip;
        tileManager.clearTiles();
        PlayerLoop.Reset();
    }

    static void Screen<T>(string name) where T : MonoBehaviour
    {
        var holder = new GameObject(name);
        holder.AddComponent<Canvas>();
        holder.AddComponent<T>();
    }

    static void Press(string handler)
    {
        Assert.Equal("", ConsolePlayer.Command("press " + handler));
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name).activeSelf;
    }

    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void AnEventChoiceOpensItsOutcome()
    {
        // Before any sector is visited, an arrival brings the starter event.
        EventManager.StartEvent(false);
        Assert.True(Shown("EventManagerCanvas"));
        Assert.Equal("1) Set course for the frontier.", TextOf("EventButtonText_0"));
        Assert.False(GameObject.Find("EventButton_1").GetComponent<Button>().enabled);

        Press("EventGameSystem.EventScript.ChooseOption 0");

        Assert.False(Shown("EventManagerCanvas"));
        Assert.True(Shown("RewardCanvas"));
        Assert.Equal("The dock crew loads a parting gift.", EventManager.GetCurrentReward().GetMainText());
    }

    [Fact]
    public void AcceptingADemandPaysItAndEndsTheEvent()
    {
        EventManager.StartEvent(false);
        // The pirates' "Pay them 10 supplies" choice opens their demand.
        EventManager.OpenResult(5);
        Assert.True(Shown("DemandCanvas"));
        PlayerLoop.RunFrame();
        Assert.Equal("The pirates take their toll and leave.", TextOf("DemandMainText"));
        Assert.Equal("Supplies -10", TextOf("DemandCostText"));

        Press("EventGameSystem.DemandScript.AcceptDemand");

        Assert.Equal(90u, Commander.ShipSupplies);
        Assert.False(Shown("DemandCanvas"));
        Assert.False(Shown("EventManagerCanvas"));
        Assert.Equal(1, time.gameTime.getGameSpeed());
    }

    [Fact]
    public void ACrewDemandTakesTheCrewMemberItShows()
    {
        foreach (string name in new[] { "Ada", "Bo", "Cy" })
        {
            var crew = new FlightCrew { firstName = name, lastName = "Vance" };
            crew.currentAnimation = new crewAnimationMovement("FlightCrew", crew, new GameObject("crew_" + name));
            CompleteCrew.currentCrew.Add(crew);
        }
        EventManager.StartEvent(false);
        // The slavers' "Hand over a crew member" choice.
        EventManager.OpenResult(12);
        PlayerLoop.RunFrame();
        string shown = TextOf("DemandCostText");
        PlayerLoop.RunFrame();
        Assert.Equal(shown, TextOf("DemandCostText"));

        Press("EventGameSystem.DemandScript.AcceptDemand");

        LifeForm taken = Assert.Single(CompleteCrew.currentCrew, c => !c.IsAlive);
        Assert.Equal(shown, taken.firstName + " " + taken.lastName);
        Assert.True(taken.currentAnimation.getMyGameObject() == null);
    }

    [Fact]
    public void TravellingToASectorLocationFiresItsEventAndClearsItWhenItEnds()
    {
        var deck = new command_deck { id = 1 };
        deck.currentRoomObjects.Add(new flight_stick { inUse = true });
        rooms.currentRooms.Add(deck);
        GalaxyMap.SelectLocation(34, 28);
        GalaxyMap.ArriveAtSelection();
        SectorManager.ResetLocations();
        Vector3 destination = GameObject.Find("sectorLocation_1").transform.position;
        CanvasController.SectorTravelCanvasActivation(true);

        Press("SectorSystem.SectorTravelScript.SelectSectorLocation 1");
        Assert.True(commander_controls.IsTraveling);
        Assert.False(Shown("SectorTravelCanvas"));
        for (int minute = 0; minute < 1000 && commander_controls.IsTraveling; minute++)
        {
            commander_controls.Update();
        }

        // The marker checks the remaining gap against one speed but steps three, so it ends
        // within a step of the location (commander_controls.UpdateShipLocation).
        Assert.InRange(Vector3.Distance(destination, GameObject.Find("ShipLocation").transform.position), 0f, 3 * 1.25f);
        Assert.True(EventManager.ActiveEvent);
        Assert.True(Shown("EventManagerCanvas"));
        // Whatever its outcome, the event ends through EndEvent.
        EventManager.EndEvent();
        Assert.Equal("SectorCompleted", GameObject.Find("sectorLocation_1").GetComponent<RawImage>().texture.name);
        Assert.False(SectorManager.IsValidLocation(1));
        Assert.True(SectorManager.IsValidLocation(0));

        // A cleared location cannot be chosen again on the reopened map.
        CanvasController.SectorTravelCanvasActivation(true);
        Press("SectorSystem.SectorTravelScript.SelectSectorLocation 1");
        Assert.False(commander_controls.IsTraveling);
    }

    [Fact]
    public void ScanningTheEnemyRevealsASubsystemThatCanThenBeTargeted()
    {
        var deck = new command_deck { id = 1 };
        for (int i = 0; i < 5; i++) { deck.currentRoomObjects.Add(new scanning_monitor()); }
        rooms.currentRooms.Add(deck);
        ResearchSystem.ClearResearchSystem();
        ResearchSystem.AddResearchPoints(10);
        ResearchSystem.UpdatePendingPoints();
        Assert.True(ResearchSystem.SelectResearchItem(ResearchSystem.GetResearchList().Find(r => r.ResearchItemEnum == "LongRangeScanners")));
        Assert.True(ResearchSystem.SelectResearchItem(ResearchSystem.GetResearchList().Find(r => r.ResearchItemEnum == "BattleShipScanner")));
        EventManager.StartEvent(false);
        // The "Fight." choice shows the combat on the event screen; its button starts it.
        EventManager.OpenResult(4);
        Press("EventGameSystem.EventScript.ChooseOption 0");
        Assert.True(Shown("CombatCanvas"));
        Assert.False(CombatManager.enemyBattleship.IsEnginesFound());

        // Scan strength 1 + 5 x 3 = 16: each roll finds a subsystem with chance 16 %.
        for (int scan = 0; scan < 200 && !CombatManager.enemyBattleship.IsEnginesFound(); scan++)
        {
            Press("CombatCanvasControls.PerformBattleScan");
            Assert.False(Commander.GetScanButtonStatus());
            Commander.commanderUpdate(5f);
        }

        Assert.True(CombatManager.enemyBattleship.IsEnginesFound());
        Assert.Contains("FOUND ENGINES", shipEvents.ShipMessages.getCurrentShipMessage());
        Press("CombatCanvasControls.SelectTargetLocation 3");
        Assert.True(CombatManager.enemyBattleship.IsEnginesTargetted());

        // Engines and weapons hit to 40 % of their health: the enemy dodges less and charges
        // slower, but still dodges and fires.
        EnemyBattleshipDef enemy = CombatManager.enemyBattleship;
        uint dodge = enemy.GetDodgeChance(), hit = enemy.GetHull() * 3 / 5;
        enemy.TakeDmg(enemy.GetShields(), 0, 0, out _);
        enemy.TakeDmg(0, hit, 3, out _);
        enemy.TakeDmg(0, hit, 2, out _);
        Assert.InRange(enemy.GetDodgeChance(), 1u, dodge - 1);
        bool fired = false;
        for (int tick = 0; tick < 1000 && !fired; tick++) { fired = enemy.UpdateTime(0.1f); }
        Assert.True(fired);
    }
}
