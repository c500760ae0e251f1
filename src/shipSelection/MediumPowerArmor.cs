using UnityEngine;
using FighterSubsystems;
using Weapons;

namespace shipSelection
{
	public class MediumPowerArmor : Fighter
	{
		public MediumPowerArmor ()
		{
			Name = "Medium Power Armor";

			//         (Damage, MaxSpeed, Acceleration, Deceleration, TurnRate)
			initializeFighter(.8, 1.5, 1.5, .8, .5);
			//Sets number of each each slot 
			weaponSlots = 2;
			missileSlots = 1;
			subsystemSlots = 1;
			//Choose a type, get this from the FighterList class
			fighterType = Globals.FighterList.FighterTypes.MEDIUM;

					// Initialize the weapon and subsystem lists 
			WeaponSystem.InitializeWeapons ();
			// Runs before the lookups below, so indices 0 and 1 are read from initialized lists.
			Subsystems.InitializeSubsystems ();
			
			
			// Starting gear: weapons 0 and 1 fill both weapon slots, and no missile is equipped
			// here.
			FighterWeapons.Add (WeaponSystem.GetWeapon (0));
			FighterWeapons.Add (WeaponSystem.GetWeapon (1));
			FighterSubsystems.Add(Subsystems.GetSubsystem (0));
			
			//load visual components
			//Load the entire spritesheet for CurrentSprite
			NoDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechMedium");
			LightDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechMediumLightDmg");
			MediumDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechMediumMediumDmg");
			HeavyDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechMediumHeavydmg");			
		}
	}
}
