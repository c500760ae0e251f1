/// <summary>
/// Three ship management panel selections, numbered 0 to 2.
/// </summary>
enum ShipManagementSelectionType
{
	ShipStats,
	PowerArmors,
    WeaponSystems
};
