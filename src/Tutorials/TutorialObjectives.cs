/*
 * Tutorial objective identifiers, numbered 0 to 27 from MemorySync to RaiseWeapons.
 */
namespace Tutorials
{
public enum TutorialObjectives
{
    MemorySync = 0,
    SelectCrewMember,
    DirectCrewMember,
    ScheduleCrewMember,
    RecruitFlightCrewMember,
    RecruitMechanic,
    RecruitPilot,
    WASDCameraMovement,
    ClickDragCameraMovement,
    PausePlayFastForward,
    ZoomInOut,
    SpentResearchPoint,
    MouseOverCurrentSupplies,
    MouseOverResearchPoints,
    CreateARoom,
    PlaceAnObject,
    CompleteMinimumRoomLayout,
    CrewMemberAttributeSkillView,
    RemoveCrewMemberFromShip,
    OpenShipOverallPanel,
    OpenSetDestinationPanel,
    SelectGalaxyLocation,
    SelectSectorLocation,
    FlightSystemEnabled,
    LeveledUpCrew,
    HighlightTurret,
    RaiseShields,
    RaiseWeapons,

    /// <summary>
    /// Fixed at 999, so objectives added above it take 28 onward while this value stays unchanged.
    /// </summary>
    NOTUTORIALOBJECIVE = 999
};
}
