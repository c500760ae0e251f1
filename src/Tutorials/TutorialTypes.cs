/*
 * Tutorial identifiers numbered consecutively from ShipSelection = 0 to RaiseShieldsWeapons = 22.
 * Inserting a member renumbers every one after it.
 */
namespace Tutorials
{
public enum TutorialTypes {
    ShipSelection =0,
    Recruitment,
    RoomBuilding,
    Research,
    ShipTravel,
    SectorMap,
    FTLStartup,
    RoomBuildComplete,
    CombatTutorial,
    GameSpeedAndZoom,
    MovementControls,
    ShipTopStatus,
    CompleteRoomBuilding,
    CrewMenu,
    ShipOverallStatus,
    CrewDirectManagement,
    FlightStatusOnline,
    PendingResearch,
    LevelUp,
    ShipDeath,
    CompletedSector,
    CrewWander,
    RaiseShieldsWeapons
};
}
