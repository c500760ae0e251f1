/*
 * Models a hangar craft. A base class holds flight stats, hull and shields clamped to their
 * maxima, weapon and subsystem lists, and mission and pilot assignment. It also keeps a targeting
 * timer, an auto-fire slot, repair that uses up supplies, and movement driven by the animator.
 * Five subclasses fix each craft's stats: their constructors call initializeFighter with
 * multipliers on a base of 100, then set slots and type, and the two power armor classes also load
 * equipment and four damage sprite sheets. Hull capacity for power armor grows with research each
 * time it is read, and GetSprite picks a sheet from the hull ratio.
 */
using FighterSubsystems;
using Globals;
using missionTypes;
using Research;
using System;
using System.Collections.Generic;
using Tutorials;
using UnityEngine;
using Weapons;

namespace shipSelection {
	public class Fighter : object {
		public Vector3 originalPosition;
		public Sprite[] NoDmgSpriteSheet;
		public Sprite[] LightDmgSpriteSheet;
		public Sprite[] MediumDmgSpriteSheet;
		public Sprite[] HeavyDmgSpriteSheet;
		public double manueverabilityMax;
		public double manueverability;
		public double speedMax;
		public double speed;
		public double sensorsMax;
		public double sensors;
		public int weaponSlots;
		public int missileSlots;
		public uint subsystemSlots;
		private double m_hullMax;
		private double m_hull;
		public double shieldsMax;
		private double m_shields;
		public GameObject shipObject;
		public GameObject mapObject;
		public GameObject spaceShipObject;
		public List<Weapon> FighterWeapons = new List<Weapon>();
		public List<Subsystem> FighterSubsystems = new List<Subsystem>();
		private CrewMembers.LifeForm currentPilot;
		public FighterList.FighterTypes fighterType;
		public List<String> interactionText = new List<String>();
		public String Name = String.Empty;
		public bool isDocked = true;
		/// <summary>
		/// 99 marks a craft with no mission slot; removeAssign resets it to this value.
		/// </summary>
		public int missionSlot = 99;
		public int dockPosition;
		public int launchBay;
		public bool inCombat;
		public bool isLaunched;
		/// <summary>
		/// Repair state from 0 to 1.0; anything below 1.0 counts as needing repair.
		/// </summary>
		private double efficiency = 1.0;
		public TimeSpan currentTargetingTime = new TimeSpan();
		/// <summary>
		/// Int32.MaxValue means that no weapon slot is on auto-fire.
		/// </summary>
		private int AutoFireSlot = Int32.MaxValue;
		private bool gettingRepaired = false;
		public mission assignedMission;
		public Vector3 targetLocation = new Vector3();
		public Texture shipTexture;
		public FighterMenuOptions FighterMenu;
		public bool IsDead = false;
		public int Target;
		public bool performDock;
		public bool travelToLocation;
		private int wingId;
		/// <summary>
		/// Repair ticks left from the last supply consumed; fixShip refills it to 10 for each
		/// supply.
		/// </summary>
		private int lastRepair;

		/// <summary>
		/// Computed on every read. Each research level of the matching power armor type raises the
		/// base by 15 percent, compounding: a base of 200 at level 2 gives 230 and then 264.5.
		/// Other craft get the base value.
		/// </summary>
		public double hullMax {
			get {
				double effectiveHullMax = m_hullMax;
				int effectiveHullUpgrades = 0;
				if (this is LightPowerArmor) {
					effectiveHullUpgrades = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.LightPowerArmor);
				} else if (this is MediumPowerArmor) {
					effectiveHullUpgrades = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.MediumPowerArmor);
				} else if (this is HeavyPowerArmor) {
					effectiveHullUpgrades = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.HeavyPowerArmor);
				}
				for (int i = 0; i < effectiveHullUpgrades; i++) {
					effectiveHullMax = effectiveHullMax + (effectiveHullMax * 0.15);
				}
				return effectiveHullMax;
			}
			set {
				m_hullMax = value;
				}
		}
		/// <summary>
		/// Setting clamps the value to the range 0 to hullMax, using the research-adjusted maximum
		/// at that moment.
		/// </summary>
		public double hull {
			get { return m_hull; }
			set { 
				if (value > hullMax) {
					m_hull = hullMax;
				} else if (value < 0) {
					m_hull = 0;
				} else {
					m_hull = value;
				}
			}
		}
		/// <summary>
		/// Clamped to the range 0 to shieldsMax on every set.
		/// </summary>
		public double shields {
			get { return m_shields; }
			set { 
				if (value > shieldsMax) {
					m_shields = shieldsMax;
				} else if (value < 0) {
					m_shields = 0;
				} else {
					m_shields = value;
				}
			}
		}

		public void SetDockingPath()
		{
			// The guard stops repeated calls from shifting the craft another 80 units while it is
			// already travelling. The target is the start position moved 0.64 down.
			if (!travelToLocation) 
			{
				shipObject.transform.position = new Vector3(shipObject.transform.position.x - 80f, shipObject.transform.position.y);
				targetLocation = new Vector3(this.originalPosition.x, this.originalPosition.y - .64f);
				travelToLocation = true;
			}
		}

		public bool checkRepairNeeds() {
			// When nothing needs repair, this also stops the repair sound and clears the repairing
			// flag, so calling it has side effects.
			if (this.efficiency < 1.0 || this.hull < this.hullMax) {
				return true;
			} else {
				Sound.sfx.stopFx(shipObject.GetComponent<AudioSource>());
				this.gettingRepaired = false;
				return false;
			}
		} 

		public void incrementTarget(float gameIncrement) {
			currentTargetingTime = currentTargetingTime.Add(TimeSpan.FromSeconds(gameIncrement));
		}

		public double GetCombatTime()
		{
			// Caps the reported targeting time at 10 seconds, while the stored timespan keeps
			// growing.
			if (currentTargetingTime.TotalSeconds > 10)
			{
				return 10;
			}
			return currentTargetingTime.TotalSeconds;
		}

		public bool IsAutoFire(int weaponSlot) {
			if (AutoFireSlot == weaponSlot) {
				return true;
			} else {
				return false;
			}
		}

		public void SetAutoFire(int weaponSlot) {
			// Works as a toggle: choosing the current slot again turns auto-fire off, and choosing
			// another slot moves it there, so at most one slot auto-fires.
			AutoFireSlot = AutoFireSlot == weaponSlot ? Int32.MaxValue : weaponSlot;
		}

		public void ResetCombatTimer() 
		{
			currentTargetingTime = new TimeSpan();
		}

		public virtual void objectClick(GameObject gameObject) {
		}

		public void initializeFighter(double aManuevMod, double aSpeedMod, double aSensorsMod, double aHullMod, double aShieldsMod) {
			manueverabilityMax = 100 * aManuevMod;
			speedMax = 100 * aSpeedMod;
			sensorsMax = 100 * aSensorsMod;
			// Stats are the multiplier times 100, so the bomber's hull multiplier of .75 gives a
			// base hull maximum of 75.
			hullMax = 100 * aHullMod;
			shieldsMax = 100 * aShieldsMod;
			manueverability = manueverabilityMax;
			speed = speedMax;
			sensors = sensorsMax;
			hull = 0;
			efficiency = 1.0;
			shields = shieldsMax;

			// These options are appended on each call rather than replacing the list.
			interactionText.Add("Status");
			interactionText.Add("Weapons");
			interactionText.Add("Subsystems");
			interactionText.Add("Cargo Hold");
		}

		public void assignShip(int aShipSlot, mission aMission) {
			this.missionSlot = aShipSlot;
			this.assignedMission = aMission;
			// Also registers the craft with the mission, which removeAssign undoes.
			aMission.AddFighter(this);
		}

		public void removeAssign() {
			this.missionSlot = 99;
			// Requires an assigned mission; with none, this throws NullReferenceException.
			this.assignedMission.RemoveFighter(this);
			this.assignedMission = null;
		}

		public void assignPilot(CrewMembers.LifeForm aPilot, bool isSquadLeader, int aWingId) {
			if (this.currentPilot != null) {
				this.removePilot();
			} else {
				// A null pilot returns without setting the squad flag or wing. A non-null pilot
				// must be a CrewMembers.Pilot, or the cast below throws InvalidCastException after
				// assignedToMission has already been set.
				this.currentPilot = aPilot;
				if (this.currentPilot != null) {
					this.currentPilot.assignedToMission = true;
				} else {
					return;
				}
				((CrewMembers.Pilot)this.currentPilot).isSquadLeader = isSquadLeader;
				wingId = aWingId;
			}

		}


		public void removePilot() {
			if (this.currentPilot != null) {
				// Frees the crew member for other missions before dropping the reference.
				this.currentPilot.assignedToMission = false;
				this.currentPilot = null;
			}
		}

		public CrewMembers.LifeForm getPilot() {
			return this.currentPilot;
		}

		public void DecreaseShields(int shieldDecrease) {
			shields -= shieldDecrease;
		}

		public void DecreaseHull(int hullDamage) {
			hull -= hullDamage;
		}

		public virtual void interactionOption(int interactionChoice) {
			FighterMenu = (FighterMenuOptions)interactionChoice;
		}

		public void beginRepair() {
			this.gettingRepaired = true;
		}

		public bool isBeingRepaired() {
			return this.gettingRepaired;
		} 

		public void repairingFighter(double repairSkill) {
			Sound.sfx.playOneShotFx(this.shipObject.GetComponent<AudioSource>(), GlobalVariables.repairArmorClip, 1f);
			this.fixShip(repairSkill);
		}

		private void fixShip(double repairSkill) {
			// HangarBay research above level 1 adds its level minus one to the skill, so skill 2
			// at level 3 repairs with 4.
			int researchLevel = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.HangarBay);
			if (researchLevel > 1)
			{
				repairSkill += (ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.HangarBay) - 1);
			}
			// Exact equality means that only a fully repaired craft stops here; any other craft
			// keeps repairing until the caps below reach the maxima.
			if (hull == hullMax && efficiency == 1.0) {
				Sound.sfx.stopFx(shipObject.GetComponent<AudioSource>());
				this.gettingRepaired = false;
				return;
			}
			//consume supplies
			if (lastRepair <= 0 && Player.Commander.ShipSupplies > 0)
			{
				// One supply buys 10 repair ticks. A new supply is taken only after the previous
				// ten are used and while supplies remain; with none left, no repair happens.
				lastRepair = 10;
				Player.Commander.ShipSupplies--;
			}
			//repair ship
			if (lastRepair > 0)
			{
				// Each tick adds the skill to hull and a hundredth of the skill to efficiency.
				// With skill 4, hull rises by 4 and efficiency by 0.04, both capped at their
				// maxima.
				lastRepair--;
				if (this.hull + repairSkill > hullMax) {
					this.hull  = hullMax;
				} else { 
					this.hull += repairSkill;
				}
				if (this.efficiency + (repairSkill/100.0) > 1.0) {
					this.efficiency = 1.0;
				} else { 
					this.efficiency += (repairSkill/100.0);
				}
			}

		}

		public void walkToTarget(float yLoc)
		{
			// Moves vertically from the current position by yLoc; stopMovement later ends the
			// travel based on the walk animation state.
			targetLocation = new Vector3(shipObject.transform.position.x, shipObject.transform.position.y+yLoc);
		
			this.shipObject.GetComponent<Animator>().Play("walkForward");
			travelToLocation = true;
		}

		public void WalkToOriginalLocation()
		{
			targetLocation = new Vector3(this.originalPosition.x, this.originalPosition.y);
		
			this.shipObject.GetComponent<Animator>().Play("walkBackward");
			travelToLocation = true;
		}

		public void launchToTarget(float xLoc)
		{
			// Targets a point xLoc away along the x axis; the launch flags change only when
			// stopMovement sees the flightArmor state.
			targetLocation = new Vector3(shipObject.transform.position.x+xLoc, shipObject.transform.position.y);
		
			this.shipObject.GetComponent<Animator>().Play("launchArmor");
			travelToLocation = true;
		}

		public void stopMovement()
		{
			// Reads the current state of animator layer 0. A walk returns to the onArmor idle;
			// flight marks the craft launched and undocked the first time, and plays the landing
			// animation if it is already launched. Any other state leaves travelToLocation set.
			if (this.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("walkForward")) 
			{
				this.shipObject.GetComponent<Animator>().Play("onArmor");
				travelToLocation = false;
			} 
			else if (this.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("flightArmor")) 
			{
				if (!isLaunched) {
					travelToLocation = false;
					isLaunched = true;
					isDocked = false;
				} else {
					this.shipObject.GetComponent<Animator>().Play("landArmor");
					isLaunched = false;
					travelToLocation = false;
				}
			} 
			else if (this.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("walkBackward")) 
			{
				this.shipObject.GetComponent<Animator>().Play("onArmor");
				travelToLocation = false;
			}
		}

		public string GetFighterType() {
			// Any type other than LIGHT, MEDIUM or HEAVY, such as the bomber's BOMBER, falls back
			// to "Light".
			if (this.fighterType == FighterList.FighterTypes.LIGHT) {
				return "Light";
			} 
			else if (this.fighterType == FighterList.FighterTypes.MEDIUM) {
				return "Medium";
			}
			else if (this.fighterType == FighterList.FighterTypes.HEAVY) {
				return "Heavy";
			}

			return "Light";
		}

		public Sprite GetSprite(int spriteImageId)
		{
			// Thresholds are checked from most to least damaged. With hullMax 200, a hull of 90 is
			// at most 100 and gets the medium-damage sheet, while a hull above 150 gets the
			// undamaged one. Only the two power armor subclasses load these sheets.
			if (hull <= (hullMax * .25)) 
			{
				return HeavyDmgSpriteSheet[spriteImageId];
			}
			else if (hull <= (hullMax * .50))
			{
				return MediumDmgSpriteSheet[spriteImageId];
			}
			else if (hull <= (hullMax * .75))
			{
				return LightDmgSpriteSheet[spriteImageId];
			}
			return NoDmgSpriteSheet[spriteImageId];
		}
	}

	public class bomber : Fighter {
		public bomber() {
			this.Name = "Bomber";
			initializeFighter(.3, .5, .75, .75, 1.0);
			this.weaponSlots = 2;
			this.missileSlots = 8;
			this.fighterType = FighterList.FighterTypes.BOMBER;
		}
	}	

	public class heavyFighter : Fighter {
		public heavyFighter() {
			Name = "Heavy Fighter";
			initializeFighter(.3, .5, .5, 1.5, 1.5);
			weaponSlots = 5;
			missileSlots = 3;
			fighterType = FighterList.FighterTypes.HEAVY;
		}
	}

	public class HeavyPowerArmor : Fighter {
		public HeavyPowerArmor() {
			Name = "Heavy Power Armor";
			initializeFighter(.6, .5, .5, 2.0, 1.0);
			weaponSlots = 0;
			missileSlots = 0;
			subsystemSlots = 2;
			fighterType = FighterList.FighterTypes.HEAVY;
			// Both subsystem slots are filled from Subsystems.GetSubsystem(0) after
			// Subsystems.InitializeSubsystems runs.
			Subsystems.InitializeSubsystems();
			FighterSubsystems.Add(Subsystems.GetSubsystem(0));
			FighterSubsystems.Add(Subsystems.GetSubsystem(0));
			this.NoDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechHeavy");
			this.LightDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechHeavyLightDmg");
			this.MediumDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechHeavyMediumDmg");
			this.HeavyDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechHeavyHeavyDmg");
		}
	}

	public class LightPowerArmor : Fighter {
		public LightPowerArmor() {
			Name = "Light Power Armor";
			initializeFighter(1, 1.5, 3.0, .25, .5);
			weaponSlots = 1;
			missileSlots = 0;
			subsystemSlots = 1;
			fighterType = FighterList.FighterTypes.LIGHT;
			WeaponSystem.InitializeWeapons();
			Subsystems.InitializeSubsystems();
			FighterWeapons.Add(WeaponSystem.GetWeapon(0));
			FighterSubsystems.Add(Subsystems.GetSubsystem(0));
			this.NoDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechLight");
			this.LightDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechLightLightDmg");
			this.MediumDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechLightMediumDmg");
			this.HeavyDmgSpriteSheet = Resources.LoadAll<Sprite>("powerArmors/MechLightHeavyDmg");
		}
	}

	public class mediumFighter : Fighter {
		public mediumFighter() {
			Name = "Medium Fighter";
			initializeFighter(.6, .75, 1.0, 1.0, 1.0);
			weaponSlots = 4;
			missileSlots = 2;
			fighterType = FighterList.FighterTypes.MEDIUM;
		}
	}
}
