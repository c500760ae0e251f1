using System;
using CrewMembers;
using Globals;
using PathFinding;
using RoomsControls;
using shipObjects;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>Orders given by right-clicking an object, and the entrances of built rooms.</summary>
public class SlipsTests : IDisposable
{
    public SlipsTests()
    {
        PlayerLoop.Reset();
        // The tests add their own tiles to an empty map, not to one left by an earlier game.
        tileManager.clearTiles();
    }

    public void Dispose()
    {
        Player.commander_controls.selectedCrew = null;
        rooms.ClearRoomsLoad();
        tileManager.clearTiles();
        TutorialManager.ClearTutorials();
        PlayerLoop.Reset();
    }

    [Theory]
    [InlineData(false, activityTypes.activityType.WALK_TO_CAFE)]
    [InlineData(true, activityTypes.activityType.MOVING_TO_REPAIR_OBJECT)]
    public void ARightClickOrderOnAnObjectLeavesTheCrewMemberAIOrdered(bool awaitsRepair, activityTypes.activityType order)
    {
        // A flight crew member is sent to use a vending machine; a mechanic to repair one.
        LifeForm crew = awaitsRepair ? new Mechanic() : new FlightCrew();
        crew.xLoc = 5;
        crew.floor = 4;
        crew.currentAnimation = new crewAnimationMovement("crew", crew, new GameObject("crew"));
        crew.DialogueObject = new GameObject("dialogue").AddComponent<TextMesh>();
        Player.commander_controls.selectedCrew = crew;
        var cafeteria = new cafeteria { id = 1, leftWall = 2, rightWall = 8, floor = 4 };
        rooms.currentRooms.Add(cafeteria);
        var machine = new vending_machine { repairRequested = awaitsRepair };
        machine.setLocation(5, 0, 4, ObjectList.ObjectTypes.VENDING_MACHINE);
        cafeteria.currentRoomObjects.Add(machine);
        GameObject machineObject = new GameObject("VENDING_MACHINE_5_0_4");
        machineObject.AddComponent<object_script>();

        PlayerLoop.RunFrame();
        // What __mainGame's mouse picking sends to the object under the cursor.
        machineObject.SendMessage("OnRightClick", null, SendMessageOptions.DontRequireReceiver);

        Assert.True(crew.AIOrdered);
        Assert.Equal(order, crew.currentActivity);
    }

    [Theory]
    [InlineData(7, WalkMap.walkPositions.CAPTAIN_ROOM_ENTRANCE)]
    [InlineData(1, WalkMap.walkPositions.CREW_QUARTERS_ENTRANCE)]
    [InlineData(9, WalkMap.walkPositions.MEDICAL_ENTRANCE)]
    public void ABuiltRoomGetsItsEntranceTile(int floorType, WalkMap.walkPositions entrance)
    {
        // The floor map gives row 3 of a room its room type; the door column is registered as the
        // room's entrance when its walls go up (rooms.AddWalls).
        var door = new tile(5, 3, false) { roomType = battleships.GetWalkMapInt(floorType) };
        tileManager.addTile(5, 3, 4, door);
        rooms.addRoomEntrance(door, 4, 5);

        rooms.updateAllRoomEntrances();

        Assert.Equal((int)entrance, door.roomType);
        Assert.True(rooms.isAValidMovement((int)WalkMap.walkPositions.WALKWAY, door.roomType));
    }
}
