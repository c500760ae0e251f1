/*
 * Keeps every research item and the research point counters in static state.
 * InitializeResearchSystem loads the item definitions once from the ResearchItemDefs text asset
 * and splits them into available (initial) and not-yet-available lists. SelectResearchItem spends
 * points, levels an item up and moves items whose prerequisites are now met into the available
 * list. Earned points first go into a pending pool, which merges into spendable points when they
 * are queried at Earth with the Earth canvas enabled. Save and Load persist the counters and the
 * available items' display names and levels through ES2 tags.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using CanvasControls;
using SectorSystem;
using Player;
using System;

namespace Research
{
	public static class ResearchSystem
	{
		/// <summary>
		/// Filters both GetResearchList and GetAvailableResearchList; indexes given to
		/// GetSelectedResearchItem refer to the filtered list.
		/// </summary>
		public static ResearchType SelectedResearchType = ResearchType.ShipControls;
		private static int ResearchPoints = 0;
		/// <summary>
		/// Earned points wait here until UpdatePendingPoints adds them to ResearchPoints.
		/// </summary>
		private static int PendingResearchPoints = 0;
		private static int ResearchPointsGained = 0;
		private static int LostPendingResearchPoints = 0;
		private static bool ResearchInitialized = false;

		private static List<ResearchItem> NotAvailableResearchItems = new List<ResearchItem> ();
		private static List<ResearchItem> AvailableResearchItems = new List<ResearchItem> ();

		public static void InitializeResearchSystem () {
		    // The flag makes repeated calls keep existing state; ClearResearchSystem resets it to
		    // force a reload.
		    if (!ResearchInitialized) {
				ResearchPoints = 0;
				PendingResearchPoints = 0;
				ResearchPointsGained = 0;
				LostPendingResearchPoints = 0;
      	        TextAsset resource = (TextAsset)Resources.Load("GameData/ResearchItemDefs", typeof(TextAsset));
          	    XmlDocument xmlDoc = new XmlDocument();
            	xmlDoc.LoadXml (resource.text);
	            XmlNodeList xmlList = xmlDoc.SelectNodes ("/ResearchItems/ResearchItem");
				NotAvailableResearchItems.Clear ();
				AvailableResearchItems.Clear ();
				foreach (XmlNode node in xmlList) {
					ResearchItem tempItem = new ResearchItem (node);
					if (tempItem.InitialResearch) {
						// Contains compares references, and each node yields a new object, so
						// duplicate definitions are each added.
						if (!AvailableResearchItems.Contains (tempItem)) {
							AvailableResearchItems.Add (tempItem);
						}
					} else {
						if (!NotAvailableResearchItems.Contains (tempItem)) {
							NotAvailableResearchItems.Add (tempItem);
						}
					}
				}
				ResearchInitialized = true;
			}
		}

		/// <summary>
		/// Lists every enum name of the selected category, whether available or not.
		/// </summary>
		public static List<string> GetAvailableResearchList () {
			List<string> researchControls = new List<string> ();
			if (SelectedResearchType == ResearchType.ShipControls) {
				foreach (ResearchShipControls researchType in Enum.GetValues( typeof( ResearchShipControls ) )) {
					researchControls.Add (researchType.ToString ());
				}
			} else if (SelectedResearchType == ResearchType.ShipWeapons) {
				foreach (ResearchShipWeapons researchType in Enum.GetValues( typeof( ResearchShipWeapons ) )) {
					researchControls.Add (researchType.ToString ());
				}
			}
			return researchControls;
		}

		public static string GetResearchPointsText () {
			// Pending points appear in orange before the spendable total.
			if (PendingResearchPoints > 0) {
				return string.Format (
					"Points Remaining:<color=orange>({0})</color>{1}",
					PendingResearchPoints,
					ResearchPoints
				);
			} else {
				return string.Format (
					"Points Remaining:{0}",
					ResearchPoints
				);
			}
		}

		public static int GetPendingResearchPoints () {
			// At Earth with the Earth canvas enabled this getter merges the pending points first,
			// so it then returns 0.
			if (SectorManager.IsAtEarth () && CanvasController.IsEarthCanvasEnabled ()) {
				UpdatePendingPoints ();
			}
			return PendingResearchPoints;
		}

		public static int GetResearchPoints () {
			if (SectorManager.IsAtEarth () && CanvasController.IsEarthCanvasEnabled ()) {
				UpdatePendingPoints ();
			}
			return ResearchPoints;
		}

		public static void UpdatePendingPoints () {
			ResearchPoints += PendingResearchPoints;
			PendingResearchPoints = 0;
		}

		/// <summary>
		/// Only records the amount; the pending pool is emptied separately by
		/// ClearPendingResearchPoints.
		/// </summary>
		public static void SetLostResearchPoints () {
			LostPendingResearchPoints = PendingResearchPoints;
		}

		public static int GetResearchPointsGained () {
			return ResearchPointsGained;
		}

		public static int GetLostResearchPoints () {
			return LostPendingResearchPoints;
		}

		public static void ClearPendingResearchPoints () {
			PendingResearchPoints = 0;
		}
		
		public static string GetResearchModText () {
			// Adds the sector clear bonus to 100: a bonus of 25 yields "125%".
			return (SectorManager.GetClearedBonus () + 100) + "%";
		}

		public static string GetPreviousResearchModText () {
			return (SectorManager.GetPreviousClearedBonus () + 100).ToString () + "%";
		}

		/// <summary>
		/// Returns false with no change when points are short. Otherwise the cost is read before
		/// IncreaseLevel, so the price is the current level's: base cost 10 at level 1 costs 20.
		/// The ship is then repaired and resupplied, and Steam achievements are set if Steam is
		/// initialized.
		/// </summary>
		public static bool SelectResearchItem (ResearchItem researchItem) {
			if (ResearchPoints >= researchItem.GetCost ()) {
				ResearchPoints = ResearchPoints - researchItem.GetCost ();
				researchItem.IncreaseLevel ();
				UpdateAvailableResearchList (researchItem);
				Commander.commanderShip.RepairShip();
				Commander.commanderShip.ResupplyShip();
				if (SteamManager.Initialized) {
					SteamManager steamManager = GameObject.Find ("SteamworksGameObject").GetComponent<SteamManager> ();
					Steamworks.SteamUserStats.SetAchievement ("That Was Fast");
					if (researchItem.ItemResearchType == ResearchType.ShipWeapons) {
						if (researchItem.ShipWeapons == ResearchShipWeapons.LightPowerArmor) {
							Steamworks.SteamUserStats.SetAchievement ("A New Weapon");
						}
					} else if (researchItem.ItemResearchType == ResearchType.ShipControls) {
						if (researchItem.ShipControls == ResearchShipControls.PilotTraining) {
							Steamworks.SteamUserStats.SetAchievement ("Earth's Toughest");
						} else if (researchItem.ShipControls == ResearchShipControls.MediumTransportShip) {
							Steamworks.SteamUserStats.SetAchievement ("Battleship");
						} else if (researchItem.ShipControls == ResearchShipControls.HeavyBattleCruiser) {
							Steamworks.SteamUserStats.SetAchievement ("Battlecruiser");
						}
					}
					// Sends the achievements set above to Steam.
					Steamworks.SteamUserStats.StoreStats ();
				}
				Tutorials.TutorialManager.CompleteTutorialObjective (Tutorials.TutorialObjectives.SpentResearchPoint);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves at most one newly unlocked item per pass, the last match found, then recurses
		/// until no item qualifies. The list cannot be changed inside the foreach, and one purchase
		/// can unlock several items.
		/// </summary>
		private static void UpdateAvailableResearchList (ResearchItem researchItem) {
			ResearchItem itemToRemove = null;
			foreach (ResearchItem researchItemToCheck in NotAvailableResearchItems) { 
				// An item qualifies when the bought item fills one prerequisite and the other is
				// empty or already researched. For example, PreReq1 equal to the bought enum and
				// PreReq2 empty unlocks it at once.
				if (researchItemToCheck.PreReq1 == researchItem.ResearchItemEnum && CheckAvailableResearchPrereq (researchItemToCheck.PreReq2)) {
					itemToRemove = researchItemToCheck;
				} else if (researchItemToCheck.PreReq2 == researchItem.ResearchItemEnum && CheckAvailableResearchPrereq (researchItemToCheck.PreReq1)) {
					itemToRemove = researchItemToCheck;
				}
			}
			if (itemToRemove != null) {
				NotAvailableResearchItems.Remove (itemToRemove);
				AvailableResearchItems.Add (itemToRemove);
				UpdateAvailableResearchList (researchItem);
			}
		}

		/// <summary>
		/// An empty string means no requirement; otherwise a matching available item must have a
		/// level above 0.
		/// </summary>
		private static bool CheckAvailableResearchPrereq (string preReq) {
			if (preReq == string.Empty) {
				return true;
			}
			foreach (ResearchItem availableItem in AvailableResearchItems) {
				if (availableItem.ResearchItemEnum == preReq && availableItem.GetLevel () > 0) {
					return true;
				}
			}
			return false;
		}

		public static ResearchItem GetSelectedResearchItem (int selectedResearchItem) {
			// Throws ArgumentOutOfRangeException if the index is outside the filtered list.
			return GetResearchList () [selectedResearchItem];
		}

		public static List<ResearchItem> GetResearchList () {
		    if (!ResearchInitialized)
      	    {
          		InitializeResearchSystem();
            }
			List<ResearchItem> availableItems = new List<ResearchItem> ();
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (SelectedResearchType == researchItem.ItemResearchType) {
					availableItems.Add (researchItem);
				}
			}
			return availableItems;
		}

		public static void AddResearchPoints (int researchPoints) {
			PendingResearchPoints += researchPoints;
			// Holds the whole pending total, not only the latest amount.
			ResearchPointsGained = PendingResearchPoints;
		}

		public static bool IsUnlockedShipControlResearch (ResearchShipControls researchShipControl) {
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (researchItem.ItemResearchType == ResearchType.ShipControls && researchItem.ShipControls == researchShipControl && researchItem.GetLevel () > 0) {
					return true;
				}
			}
			return false;
		}

		public static bool IsUnlockedWeaponResearch (ResearchShipWeapons researchWeapon) {
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (researchItem.ItemResearchType == ResearchType.ShipWeapons && researchItem.ShipWeapons == researchWeapon && researchItem.GetLevel () > 0) {
					return true;
				}
			}
			return false;
		}

		public static int GetResearchWeaponLevel (ResearchShipWeapons researchWeapon) {
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (researchItem.ItemResearchType == ResearchType.ShipWeapons && researchItem.ShipWeapons == researchWeapon) {
					return researchItem.GetLevel ();
				}
			}
			// Unknown or not-yet-available weapons report level 1, whereas
			// GetResearchShipControlLevel reports 0.
			return 1;
		}

		public static int GetResearchShipControlLevel (ResearchShipControls researchControl) {
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (researchItem.ItemResearchType == ResearchType.ShipControls && researchItem.ShipControls == researchControl) {
					return researchItem.GetLevel ();
				}
			}
			return 0;
		}

		public static bool CanChangeWeapon () {
			// Only the laser, plasma and ion turrets are checked here.
			if (IsUnlockedWeaponResearch (ResearchShipWeapons.LaserTurret) || IsUnlockedWeaponResearch (ResearchShipWeapons.PlasmaTurret) || IsUnlockedWeaponResearch (ResearchShipWeapons.IonTurret)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the names and levels as two parallel comma-separated strings in the order of the
		/// available list. Load splits on commas, so the pairs stay aligned only while display
		/// names contain no commas.
		/// </summary>
		public static void SaveResearchSystem (string fileName) {
			ES2.Save<int> (ResearchPoints, fileName+"?tag=ResearchPoints");
			ES2.Save<int> (ResearchPointsGained, fileName+"?tag=ResearchPointsGained");
			ES2.Save<int> (PendingResearchPoints, fileName+"?tag=PendingResearchPoints");
			ES2.Save<int> (LostPendingResearchPoints, fileName+"?tag=LostPendingResearchPoints");
			string tempPrefsList = string.Empty;
			string researchItemLevel = string.Empty;
			foreach (ResearchItem researchItem in AvailableResearchItems) {
				if (string.IsNullOrEmpty (tempPrefsList)) {
					tempPrefsList += researchItem.DisplayName;
					researchItemLevel += researchItem.GetLevel ().ToString ();
				} else {
					tempPrefsList = tempPrefsList + "," + researchItem.DisplayName;
					researchItemLevel = researchItemLevel + "," + researchItem.GetLevel ().ToString ();
				}
			}
			ES2.Save<string> (tempPrefsList, fileName+"?tag=ResearchListItemName");
			ES2.Save<string> (researchItemLevel, fileName+"?tag=ResearchItemLevel");
		}

		/// <summary>
		/// Rebuilds both lists from the XML, so levels return to their initial values; the point
		/// counters are left as they are.
		/// </summary>
		public static void ClearResearchSystem () {
			NotAvailableResearchItems.Clear ();
			AvailableResearchItems.Clear ();
			ResearchInitialized = false;
			InitializeResearchSystem ();
		}

		public static void LoadResearchSystem (string fileName) {
			ResearchInitialized = false;
			// Fresh definitions are loaded first, so saved levels are applied to newly built
			// items.
			ClearResearchSystem ();
			ResearchPoints = ES2.Load<int> (fileName+"?tag=ResearchPoints");
			ResearchPointsGained = ES2.Load<int> (fileName+"?tag=ResearchPointsGained");
			PendingResearchPoints = ES2.Load<int> (fileName+"?tag=PendingResearchPoints");
			LostPendingResearchPoints = ES2.Load<int> (fileName+"?tag=LostPendingResearchPoints");
			string[] researchItemName = ES2.Load<string> (fileName+"?tag=ResearchListItemName").Split (',');
			string[] researchItemLevel = ES2.Load<string> (fileName+"?tag=ResearchItemLevel").Split (',');
			for (int i = 0; i < researchItemName.Length; i++) {
				ResearchItem tempResearchItem = null;
				// A saved name that is still unavailable is moved to the available list with its
				// level. Otherwise the level is set on the matching initial item, and names
				// matching neither are ignored. UpdateAvailableResearchList is not run, so
				// availability comes only from the saved list.
				foreach (ResearchItem researchItem in NotAvailableResearchItems) {
					if (researchItem.DisplayName == researchItemName [i]) {
						tempResearchItem = researchItem;
						break;
					}
				}
				if (tempResearchItem != null) {
					NotAvailableResearchItems.Remove (tempResearchItem);
					tempResearchItem.SetLevel (Convert.ToInt32 (researchItemLevel [i]));
					AvailableResearchItems.Add (tempResearchItem);
				} else {
					foreach (ResearchItem researchItem in AvailableResearchItems) {
						if (researchItem.DisplayName == researchItemName [i]) {
							researchItem.SetLevel (Convert.ToInt32 (researchItemLevel [i]));
							break;
						}
					}
				}
			}
		}
	}
}
