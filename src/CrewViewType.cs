/// <summary>
/// FlightCrew is 0, Mechanic 1 and Pilot explicitly 2 here.
/// </summary>
enum CrewSelectionType
{
	Pilot = 2,
    FlightCrew = 0,
    Mechanic
};

enum CrewViewType
{
    Needs = 0,
    Attributes,
    Schedule,
    Skills
};
