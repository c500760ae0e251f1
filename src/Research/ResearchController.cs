/*
 * Research categories and the items in two of them. ResearchShipControls and ResearchShipWeapons
 * each hold thirteen members numbered 0 to 12, and no enum here lists ShipCrew items.
 */
namespace Research
{
	public enum ResearchType
	{
		ShipControls,
		ShipCrew,
		ShipWeapons
	};

	public enum ResearchShipControls
	{
		ScoutShip,
		LongRangeScanners,
		BattleShipScanner,
		EvasiveManeuvers,
		AlienCommunications,
		ShipSpeed,
		ShieldGenerator,
		HangarBay,
		BriefingRoom,
		PilotTraining,
		MedicalBay,
		MediumTransportShip,
		HeavyBattleCruiser
	}

	public enum ResearchShipWeapons
	{
		FlakCannon,
		LaserWeapons,
		LightPowerArmor,
		LaserRifle,
		LaserTurret,
		PlasmaWeapon,
		PlasmaTurret,
		MediumPowerArmor,
		PlasmaRifle,
		IonWeapons,
		HeavyPowerArmor,
		IonRifle,
		IonTurret
	}
}
