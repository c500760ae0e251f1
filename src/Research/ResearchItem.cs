/*
 * Holds one research entry built from an XML node: its enum name, display text, initial flag, base
 * cost and two prerequisite names. DetermineShipType matches the enum name against the ShipWeapons
 * and ShipControls enums to set the category and the enum value. The level starts at 1 for initial
 * research and is raised by ResearchSystem, and the cost grows linearly with the level.
 * GetResearchDescription appends a preview of the next level's stats. It reads current levels back
 * through ResearchSystem, the commander's ship or WeaponSystem, and uses Unity rich-text color
 * tags.
 */
using System.Xml;
using Weapons;
using Player;
using CrewMembers;
using RoomsControls;
using SectorSystem;
using System;

namespace Research
{
	public class ResearchItem
	{
		private uint Id;
		private int InitialCost;
		private int ResearchLevel;
		public ResearchType ItemResearchType;
		public ResearchShipWeapons ShipWeapons;
		public ResearchShipControls ShipControls;
		/// <summary>
		/// Stays false unless the optional unavailableResearch attribute is present.
		/// </summary>
		public bool IsUnvailableResearch;
		private bool UnlockedEvent;
		public string PreReq1 = string.Empty;
		public string PreReq2 = string.Empty;

		/// <summary>
		/// Every attribute read here except unavailableResearch must exist: a missing one makes the
		/// indexer return null and throws NullReferenceException. Malformed numbers or booleans
		/// throw FormatException.
		/// </summary>
		public ResearchItem (XmlNode xmlNode)
		{
			this.Id = Convert.ToUInt32 (xmlNode.Attributes ["Id"].Value);
			this.ResearchItemEnum = xmlNode.Attributes ["ResearchItemEnum"].Value;
			// Must run after ResearchItemEnum is assigned, because it compares the enum names
			// against that value.
			DetermineShipType ();
			this.ResearchDescription = CleanText (xmlNode.Attributes ["researchDescription"].Value);
			this.DisplayName = CleanText (xmlNode.Attributes ["displayName"].Value);
			this.InitialResearch = Convert.ToBoolean (xmlNode.Attributes ["initialResearch"].Value);
			// A new item's level is 0 at this point, so initial research starts at level 1 and
			// passes ResearchSystem's level > 0 unlock checks.
			if (this.InitialResearch && this.ResearchLevel == 0) {
				this.ResearchLevel = 1;
			}
			this.UnlockedEvent = Convert.ToBoolean (xmlNode.Attributes ["unlockedEvent"].Value);
			this.InitialCost = Convert.ToInt32 (xmlNode.Attributes ["initialCost"].Value);
			// The prerequisites hold ResearchItemEnum names of other items; an empty string means
			// no requirement, as CheckAvailableResearchPrereq shows.
			this.PreReq1 = xmlNode.Attributes ["preReq1"].Value;
			this.PreReq2 = xmlNode.Attributes ["preReq2"].Value;
			if (xmlNode.Attributes["unavailableResearch"] != null) {
				IsUnvailableResearch = Convert.ToBoolean (xmlNode.Attributes ["unavailableResearch"].Value);
			}
		}

		private string ResearchDescription {
			get;
			set;
		}

		public string DisplayName {
			get;
			private set;
		}

		public string ResearchItemEnum {
			get;
			private set;
		}

		public bool InitialResearch {
			get;
			private set;
		}

		/// <summary>
		/// If the name matches neither enum, the category and enum fields keep their default
		/// values. If it matched both, ShipControls would win because it is checked second.
		/// </summary>
		private void DetermineShipType () {
			foreach (ResearchShipWeapons researchType in Enum.GetValues( typeof( ResearchShipWeapons ) )) {
				if (researchType.ToString () == this.ResearchItemEnum) {
					ItemResearchType = ResearchType.ShipWeapons;
					ShipWeapons = researchType;
				}
			}
			foreach (ResearchShipControls researchType in Enum.GetValues( typeof( ResearchShipControls ) )) {
				if (researchType.ToString () == this.ResearchItemEnum) {
					ItemResearchType = ResearchType.ShipControls;
					ShipControls = researchType;
				}
			}
		}

		public int GetLevel () {
			return ResearchLevel;
		}

		public void IncreaseLevel () {
			this.ResearchLevel += 1;
		}

		public void SetLevel (int researchLevel) {
			this.ResearchLevel = researchLevel;
		}

		/// <summary>
		/// Equals InitialCost * (level + 1): an item with base cost 10 at level 2 costs 30.
		/// </summary>
		public int GetCost () {
			return (this.InitialCost + (this.InitialCost * this.ResearchLevel));
		}

		public string GetResearchDescription () {
			// Each preview branch appends its stat lines after the description and a blank line.
			string desc = this.ResearchDescription + "\n\n";
			if (ItemResearchType == ResearchType.ShipControls) {
				if (ShipControls == ResearchShipControls.ScoutShip || ShipControls == ResearchShipControls.MediumTransportShip || ShipControls == ResearchShipControls.HeavyBattleCruiser) {
					return this.ResearchDescription + "\n\n" + Commander.commanderShip.GetNextLevelStats (ShipControls);
				} else if (ShipControls == ResearchShipControls.ShieldGenerator) {
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.ShieldGenerator);
					if (level > 0) {
						// Example: at shield level 3 this shows 100 + 15 = 115, plus the next +5.
						return desc + "Max Durability = " + (100 + (5 * level)) + "(<color=green>+5</color>)";
					}
				} else if (ShipControls == ResearchShipControls.BriefingRoom) {
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.BriefingRoom);
					int pilotLevel = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.PilotTraining);
					// Both levels are lowered by one when positive and then summed: briefing level
					// 2 and pilot level 3 give 1 + 2 = 3%.
					if (pilotLevel > 0) {
						pilotLevel -= 1;
					}
					if (level > 0) {
						level -= 1;
					}
					if (level >= 0) {
						return desc + "Mission Efficiency Bonus = " + (pilotLevel + level) + "%(<color=green>+1%</color>)";
					}
				} else if (ShipControls == ResearchShipControls.HangarBay) {
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.HangarBay);
					if (level > 0) {
						return desc + "Power Armor Repair Bonus = " + level + "(<color=green>+1</color>)";
					}
				} else if (ShipControls == ResearchShipControls.MedicalBay) {
					// Previews the next level (current + 1). Odd next levels raise the base skill
					// and even ones raise the healing bonus. From current 2 the next level is 3:
					// skill 3/2+1 = 2 (+1), healing 1. From current 3 the next level is 4: skill
					// 2, healing 2 (+1).
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.MedicalBay) + 1;

					string medicalRepair = "Base Medical Skill = ";
					if (level % 2 == 1) {
						medicalRepair += (level / 2) + 1 + "(<color=green>+1</color>)";
					} else {
						medicalRepair += (level / 2);
					}

					medicalRepair += "\nMedical Bed Healing Bonus = ";

					if (level % 2 == 0) {
						medicalRepair += ((level / 2) + "(<color=green>+1</color>)");
					} else {
						medicalRepair += ((level / 2));
					}
					return desc + medicalRepair;
				} else if (ShipControls == ResearchShipControls.PilotTraining) {
					int pilotTrainingLevel = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.PilotTraining);
					int briefingRoomLevel = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.BriefingRoom);
					if (briefingRoomLevel > 0) {
						briefingRoomLevel -= 1;
					}
					if (pilotTrainingLevel > 0) {
						// Uses the current level in a three-step cycle: remainder 1 marks
						// piloting, 2 marks targeting and 0 marks efficiency. Example: level 4
						// gives piloting 4/3+1 = 2 (+1), targeting 1, and efficiency 1 plus the
						// adjusted briefing level. Level 0 falls through to the plain description.
						int statLevel = pilotTrainingLevel % 3;
						switch (statLevel) {
						case 1:
							return desc + "Base Piloting Skill  = " + ((pilotTrainingLevel / 3) + 1) + "(<color=green>+1</color>)" + "\n" +
								"Base Targeting Skill = " + ((pilotTrainingLevel / 3)) + "\n" + 
								"Mission Efficiency Bonus = " + ((pilotTrainingLevel / 3) + briefingRoomLevel) + "%";
						case 2:
							return desc + "Base Piloting Skill  = " + ((pilotTrainingLevel / 3) + 1) + "\n" +
								"Base Targeting Skill = " + ((pilotTrainingLevel / 3) + 1) + "(<color=green>+1</color>)" + "\n" +
								"Mission Efficiency Bonus = " + ((pilotTrainingLevel / 3) + briefingRoomLevel) + "%";
						case 0:
							return desc + "Base Piloting Skill  = " + ((pilotTrainingLevel / 3)) + "\n" +
								"Base Targeting Skill = " + ((pilotTrainingLevel / 3)) + "\n" +
								"Mission Efficiency Bonus = " + ((pilotTrainingLevel / 3) + briefingRoomLevel) + "% (<color=green>+1%</color>)";
						}
					}
				} else if (ShipControls == ResearchShipControls.ShipSpeed) {
					double currentShipSpeed = Commander.commanderShip.speed;
					// Example: speed 10 shows 10.5 (+0.5), both rounded to two decimals.
					return string.Format ("{0} Ship Speed = {1}(<color=green>+{2}</color>)", desc, Math.Round (currentShipSpeed + (currentShipSpeed * 0.05), 2), Math.Round (currentShipSpeed * 0.05, 2));
				} else if (ShipControls == ResearchShipControls.BattleShipScanner) {
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.BattleShipScanner);
					// Before the scanner is unlocked a generic line is shown. From level 100 the
					// chance is shown as 100% with no gain, and below that the level itself is
					// shown as the percentage.
					if (!ResearchSystem.IsUnlockedShipControlResearch (ResearchShipControls.BattleShipScanner)) {
						return desc + "<color=green>Additional target information will be added.</color>";
					} else if (level >= 100) {
						return desc + string.Format ("Chance to find enemy subsystem = 100% ", level);
					} else {
						return desc + string.Format ("Chance to find enemy subsystem = {0}% (<color=green>+1%</color>)", level);
					}
				} else if (ShipControls == ResearchShipControls.LongRangeScanners) {
					return desc + "<color=green>Additional node information will be added.</color>";
				} else if (ShipControls == ResearchShipControls.AlienCommunications) {
					return desc + "<color=green>Additional alien communication options will be unlocked.</color>";
				} else if (ShipControls == ResearchShipControls.EvasiveManeuvers) {
					// Previews the next level through a three-step cycle: remainder 1 raises
					// evasion, 2 raises duration and 0 cuts the targeting penalty. Example:
					// current 3 makes level 4, which gives evasion 20 + 6/3 = 22% (+1%), duration
					// 5 + 1*0.2 = 5.2 and penalty 50 - 1 = 49.
					int level = ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.EvasiveManeuvers) + 1;
					string evasiveMan = "Additional Evasion = ";
					if (level % 3 != 1) {
						evasiveMan += (20 + ((level + 2) / 3)) + "%";
					} else {
						evasiveMan += (20 + ((level + 2) / 3)) + "% (<color=green>+1%</color>)";
					}
					evasiveMan += "\nDuration = " + ((level % 3 != 2) ? (5 + ((((level + 1) / 3) * 0.2f))).ToString () : (5 + (((level + 1) / 3) * 0.2f)) + " (<color=green>+.2</color>)");
					evasiveMan += "\nTargeting Penalty = " + ((level % 3 != 0) ? (50 - (level / 3)).ToString () : 50 - (level / 3) + " (<color=red>-1%</color>)");
					if (level != 0) {
						return desc + evasiveMan;
					}
				}
			} else {
				if (ItemResearchType == ResearchType.ShipWeapons) {
					if (ShipWeapons == ResearchShipWeapons.FlakCannon || ShipWeapons == ResearchShipWeapons.LaserTurret || ShipWeapons == ResearchShipWeapons.PlasmaTurret || ShipWeapons == ResearchShipWeapons.IonTurret) {
						int level = ResearchSystem.GetResearchWeaponLevel (this.ShipWeapons);
						if (level > 0) {
							// The stats are asked for at this item's own level + 1, but only once
							// ResearchSystem reports a level above 0.
							return desc + WeaponSystem.GetNextBattleshipWeaponStats (Convert.ToUInt32 (this.ResearchLevel + 1), this.ShipWeapons);
						}
					} else if (ShipWeapons == ResearchShipWeapons.LaserWeapons || ShipWeapons == ResearchShipWeapons.PlasmaWeapon || ShipWeapons == ResearchShipWeapons.IonWeapons) {
						int level = ResearchSystem.GetResearchWeaponLevel (this.ShipWeapons);
						if (level > 0) {
							return desc + WeaponSystem.GetNextBattleshipWeaponRecharge (Convert.ToUInt32 (this.ResearchLevel + 1), this.ShipWeapons);
						}
					} else if (ShipWeapons == ResearchShipWeapons.LightPowerArmor || ShipWeapons == ResearchShipWeapons.MediumPowerArmor || ShipWeapons == ResearchShipWeapons.HeavyPowerArmor) {
						// The base hull is 25, 80 or 200. It grows 15% per level past the first,
						// rounded to an integer each step, and then the next +15% is previewed.
						// Example: light armor at level 2 gives 25 + 4 = 29, so Max Hull = 33
						// (+4).
						double currentHullPoints = 0;
						int level = 0;
						switch (this.ShipWeapons) {
						case ResearchShipWeapons.LightPowerArmor:
							currentHullPoints = 25.0;
							level = ResearchSystem.GetResearchWeaponLevel (ResearchShipWeapons.LightPowerArmor);
							break;
						case ResearchShipWeapons.MediumPowerArmor:
							currentHullPoints = 80.0;
							level = ResearchSystem.GetResearchWeaponLevel (ResearchShipWeapons.MediumPowerArmor);
							break;
						case ResearchShipWeapons.HeavyPowerArmor:
							currentHullPoints = 200.0;
							level = ResearchSystem.GetResearchWeaponLevel (ResearchShipWeapons.HeavyPowerArmor);
							break;
						}
						for (int i = 0; i < level - 1; i++) {
							currentHullPoints += Convert.ToInt32 (currentHullPoints * 0.15);
						}
						double addedHullPoints = currentHullPoints * 0.15;
						if (level > 0) {
							return string.Format ("{0}Max Hull = {1}(<color=green>+{2}</color>)", desc, Convert.ToInt32 (currentHullPoints + addedHullPoints), Convert.ToInt32 (addedHullPoints));
						}
					} else if (ShipWeapons == ResearchShipWeapons.LaserRifle || ShipWeapons == ResearchShipWeapons.PlasmaRifle || ShipWeapons == ResearchShipWeapons.IonRifle) {
						int level = ResearchSystem.GetResearchWeaponLevel (this.ShipWeapons);
						if (level > 0) {
							return desc + WeaponSystem.GetNextRifleWeaponStats (Convert.ToUInt32 (this.ResearchLevel + 1), this.ShipWeapons);
						}
					}
				}
			}
			// Branches with no preview return the bare description, without the trailing blank
			// line.
			return this.ResearchDescription;
		}

		/// <summary>
		/// Turns the five predefined XML entity references in the attribute text back into their
		/// characters, replacing &amp;amp; first.
		/// </summary>
		private string CleanText (string objectText)
		{
			objectText = objectText.Replace ("&amp;", "&");
			objectText = objectText.Replace ("&quot;", "\"");
			objectText = objectText.Replace ("&apos;", "'");
			objectText = objectText.Replace ("&lt;", "<");
			objectText = objectText.Replace ("&gt;", ">");
			return objectText;
		}
	}
}
