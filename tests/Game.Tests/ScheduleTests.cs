using System;
using CrewMembers;
using PathFinding;
using RoomsControls;
using shipSelection;
using UnityEngine;
using Xunit;

/// <summary>Crew shifts: a job set for a shift from the bottom panel is worked when that shift comes.</summary>
public class ScheduleTests : IDisposable
{
    readonly FlightCrew crew = new FlightCrew(1, "Ada", "Ada", "Shaw", 0) { xLoc = 5, floor = 4 };

    public ScheduleTests()
    {
        PlayerLoop.Reset();
        time.gameTime.ClearGameTime();
        // The crew member walks on the small ship's tiles, which setting the ship builds and the command deck paints.
        battleships.loadBattleships();
        Player.Commander.setCommanderShip(battleships.gameShips[0]);
        // A punctual crew member goes to work without waiting for a lucky roll.
        crew.currentAttributes[Stats.Attributes.PUNCTUALITY] = 10;
        crew.currentAnimation = new crewAnimationMovement("flightCrew", crew, new GameObject("crew"));
        CompleteCrew.currentCrew.Add(crew);
        Player.commander_controls.selectedCrew = crew;
        rooms.currentRooms.Add(new command_deck(2, 8, 0, 4, 1, 0));
    }

    public void Dispose()
    {
        CompleteCrew.currentCrew.Clear();
        Player.commander_controls.selectedCrew = null;
        rooms.currentRooms.Clear();
        Player.Commander.commanderShip = null;
        tileManager.clearTiles();
        time.gameTime.ClearGameTime();
        PlayerLoop.Reset();
    }

    [Fact]
    public void AShieldsShiftFromTheBottomPanelIsWorkedWhenTheShiftComes()
    {
        var bottomPanel = new GameObject("BottomOverlayCanvas").AddComponent<BottomOverlayScript>();
        PlayerLoop.RunFrame();
        bottomPanel.ChangeJob(3);
        bottomPanel.ChangeSchedule((int)activities.workShifts.MIDDAY);

        activity midday = crew.mySchedule.current_schedule[(int)activities.workShifts.MIDDAY];
        Assert.IsType<consoles>(midday);
        Assert.Equal("Shields", activities.GetActivityName(midday));
        Assert.IsType<freeTime>(crew.mySchedule.current_schedule[(int)activities.workShifts.MORNING]);

        time.gameTime.timeCounter(7 * 60);
        // The crew member first looks at the schedule (a one second animation), then goes to work.
        crew.checkSchedule();
        for (int i = 0; i < 70; i++) { PlayerLoop.RunFrame(); }
        crew.checkSchedule();
        crew.checkSchedule();

        Assert.Equal(activityTypes.activityType.USE_SHIELD_CONSOLE, crew.currentActivity);
        Assert.True(crew.isPerformingActivity);
        Assert.Equal(1, crew.endTargetRoom.id);
    }

    [Fact]
    public void AMechanicsFirstJobIsTheEnginesAndFreeTimeTakesTheShiftBack()
    {
        var mechanic = new Mechanic { firstName = "Bo", lastName = "Ng" };
        CompleteCrew.currentCrew.Add(mechanic);

        ship_schedule.ChangeSchedule(1, mechanic, (int)activities.workShifts.EVENING);
        Assert.Equal(activityTypes.activityType.MAINTAIN_ENGINES, mechanic.mySchedule.current_schedule[(int)activities.workShifts.EVENING].type);

        ship_schedule.ChangeSchedule(0, mechanic, (int)activities.workShifts.EVENING);
        Assert.IsType<freeTime>(mechanic.mySchedule.current_schedule[(int)activities.workShifts.EVENING]);
    }
}
