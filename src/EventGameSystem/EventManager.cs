/*
 * Loads the event system's definitions from XML resources into static tables keyed by id, then
 * picks and runs the current event and tracks which combat, demand or reward is on screen.
 * LoadEvents must run before anything reads the tables. StartEvent pauses game time, opens the
 * event canvas and selects an event. Player choices then reach ChooseOption and results reach
 * OpenResult, and a result hands off to a combat, demand or reward that ends through EndEvent.
 * ActiveEvent and ActiveCombat decide where a choice is routed, and at most one of the current
 * demand, reward and combat reward slots is set at a time.
 */
using CanvasControls;
using Map;
using Player;
using Research;
using SectorSystem;
using shipSelection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using time;
using Tutorials;
using UnityEngine;

namespace EventGameSystem {
	public static class EventManager {
		/// <summary>
		/// True while an event's own options are showing; OpenResult clears it so that later
		/// choices go to the combat instead.
		/// </summary>
		public static bool ActiveEvent = false;
		public static bool ActiveCombat = false;
		/// <summary>
		/// Remembers whether the running event was triggered by travel; EndEvent reads it to decide
		/// whether the location counts as completed.
		/// </summary>
		private static bool IsTravelEvent = false;
		/// <summary>
		/// Game speed in effect before StartEvent paused the game.
		/// </summary>
		private static int originalTime = 0;
		/// <summary>
		/// Definition tables keyed by the Id attribute of each XML element; LoadEvents fills them
		/// once and the other methods only read them.
		/// </summary>
		private static Dictionary<UInt32, EventDef> GameEvents = new Dictionary<uint, EventDef>();
		private static Dictionary<UInt32, ChoiceDef> GameChoices = new Dictionary<uint, ChoiceDef>();
		private static Dictionary<UInt32, CombatDef> GameCombats = new Dictionary<uint, CombatDef>();
		private static Dictionary<UInt32, CombatRewardDef> GameCombatRewards = new Dictionary<uint, CombatRewardDef>();
		private static Dictionary<UInt32, DemandDef> GameDemands = new Dictionary<uint, DemandDef>();
		private static Dictionary<UInt32, ResultDef> GameResults = new Dictionary<uint, ResultDef>();
		private static Dictionary<UInt32, RewardDef> GameRewards = new Dictionary<uint, RewardDef>();
		private static Dictionary<UInt32, EnemyBattleshipDef> GameEnemyBattleships = new Dictionary<uint, EnemyBattleshipDef>();
		private static EventDef currentEvent = null;
		/// <summary>
		/// Set as a side effect of GetCombat, so EndCombat and ChooseOption act on whichever combat
		/// was last looked up.
		/// </summary>
		private static CombatDef currentCombat = null;
		/// <summary>
		/// The Set methods below fill these with new instances built from the table entries, so
		/// values rolled for one use don't alter the tables.
		/// </summary>
		private static CombatRewardDef currentCombatReward = null;
		private static DemandDef currentDemand = null;
		private static RewardDef currentReward = null;

		/// <summary>
		/// Guards LoadEvents so that repeated calls don't add the same ids again, which
		/// Dictionary.Add would reject with ArgumentException.
		/// </summary>
		private static bool EventsInitialized = false;

		public static void LoadEvents() 
		{
			if (!EventsInitialized) 
			{
				// Each of the eight resource files is parsed the same way. A missing resource
				// leaves xmlRawFile null and throws, a duplicate Id throws ArgumentException, and
				// an element without an Id attribute throws NullReferenceException.
				TextAsset xmlRawFile = (TextAsset)Resources.Load("GameData/EventDefs", typeof(TextAsset));
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver keeps XmlDocument from fetching external DTDs or entities while
				// parsing.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				XmlNodeList xmlNodeList = xmlDoc.SelectNodes("/Events/Event");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					EventDef newDef = new EventDef(xmlNode);
					GameEvents.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/ChoiceDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/Choices/Choice");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					ChoiceDef newDef = new ChoiceDef(xmlNode);
					GameChoices.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/CombatRewardDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/CombatRewards/CombatReward");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					CombatRewardDef newDef = new CombatRewardDef(xmlNode);
					GameCombatRewards.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/CombatDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/Combats/Combat");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					CombatDef newDef = new CombatDef(xmlNode);
					GameCombats.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/DemandDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/Demands/Demand");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					DemandDef newDef = new DemandDef(xmlNode);
					GameDemands.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/ResultDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/Results/Result");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					ResultDef newDef = new ResultDef(xmlNode);
					GameResults.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/RewardDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/Rewards/Reward");
				foreach (XmlNode xmlNode in xmlNodeList) 
				{
					RewardDef newDef = new RewardDef(xmlNode);
					GameRewards.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				xmlRawFile = (TextAsset)Resources.Load("GameData/EnemyBattleshipDefs", typeof(TextAsset));
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlRawFile.text);
				xmlNodeList = xmlDoc.SelectNodes("/EnemyBattleships/EnemyBattleship");
				foreach (XmlNode xmlNode in xmlNodeList)
				{
					EnemyBattleshipDef newDef = new EnemyBattleshipDef(xmlNode);
					GameEnemyBattleships.Add(Convert.ToUInt32(xmlNode.Attributes["Id"].Value), newDef);
				}

				EventsInitialized = true;
			}
		}

		/// <summary>
		/// Returns null until an event has been chosen; after that, the sprite comes from the
		/// current event's own set.
		/// </summary>
		public static Sprite GetEventImage(int spriteId) 
		{
			if (currentEvent != null) {
				return currentEvent.GetSprite(spriteId);
			}
			return null;
		}

		/// <summary>
		/// Pauses the game and saves the prior speed for EndEvent, then loops until an event passes
		/// the filters below.
		/// </summary>
		public static void StartEvent(bool isTravelEvent) {
			CanvasController.EventManagerActivation(true);
			ActiveEvent = true;
			originalTime = gameTime.getGameSpeed();
			gameTime.setGameSpeed(0);
			IsTravelEvent = isTravelEvent;
			bool keepGoing = false;
			int iterationCounter = 0;
			while (!keepGoing)
			{
				// Before any sector has been visited, a non-travel event must be a starter event.
				// Each starter event found overwrites currentEvent, so the last one enumerated is
				// used.
				if (!IsTravelEvent && !(GalaxyMap.HasVisitedSector()))
				{
					foreach (KeyValuePair<uint, EventDef> keyPairValue in GameEvents)
					{
						if (keyPairValue.Value.IsStarterEvent())
						{
							currentEvent = keyPairValue.Value;
							keepGoing = true;
						}
					}
				}
				else
				{
					if (!isTravelEvent)
					{
						// A non-travel event in a visited sector clears the sector's event list on
						// every pass before drawing.
						GalaxyMap.ClearSectorList();
					}
					int alienCommLevel = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.AlienCommunications);
					// The draw is shifted by one, so the lookup expects event ids numbered from 1
					// up to the table size. An id that the draw yields but the table lacks throws
					// KeyNotFoundException.
					currentEvent = GameEvents[Convert.ToUInt32(Globals.randomGenerator.randomInteger(0, GameEvents.Count) + 1)];
					// An event is eligible only if its difficulty is at or below the current
					// location's and it isn't a starter event.
					if (currentEvent.Difficulty <= GalaxyMap.GetCurrentLocation().Difficulty && !currentEvent.IsStarterEvent())
					{
						// The alien-communication test passes in three cases: the levels match
						// exactly, research is at level 2 or more and the event needs level 1 or
						// more, or the event doesn't require it. For example, research 2 against
						// event level 3 passes, while research 1 against a required event level 2
						// fails. An event already used in this sector is accepted only once the
						// repeat counter exceeds 50.
						if ((currentEvent.AlienCommunicationLevel == alienCommLevel ||
							 (alienCommLevel >= 2 && currentEvent.AlienCommunicationLevel >= 1) || !currentEvent.RequireAlienCommunication) &&
							(!GalaxyMap.IsEventInSector(currentEvent.GetId()) || iterationCounter > 50))
						{
							keepGoing = true;
							GalaxyMap.AddEventToSector(currentEvent.GetId());
							iterationCounter = 0;
							continue;
						}
					}
					// Counts draws that hit an event already in the sector, whether or not they
					// passed the other tests, so a repeat is allowed after 51 such hits.
					if (GalaxyMap.IsEventInSector(currentEvent.GetId()))
					{
						iterationCounter += 1;
					}
				}
			}
			currentEvent.StartEvent();
		}

		/// <summary>
		/// Acts on the combat last fetched by GetCombat; calling this before any combat lookup
		/// throws NullReferenceException.
		/// </summary>
		public static void EndCombat() 
		{
			currentCombat.EndCombat();
		}

		/// <summary>
		/// An active event takes precedence over combat; with neither flag set, the selection is
		/// ignored.
		/// </summary>
		public static void ChooseOption(int selectionOption) {
			if (EventManager.ActiveEvent) {
				currentEvent.ChooseOption(selectionOption);
			} else if (EventManager.ActiveCombat) {
				currentCombat.selectOption();
			}
		}

		/// <summary>
		/// Unlike the other lookups, an unknown id yields null rather than throwing
		/// KeyNotFoundException.
		/// </summary>
		public static ChoiceDef GetChoice(UInt32 choiceId) {
			if (GameChoices.ContainsKey(choiceId)) {
				return GameChoices[choiceId];
			}
			return null;
		}

		/// <summary>
		/// Besides returning the definition, records it as currentCombat, which EndCombat,
		/// ChooseOption and GetCurrentCombat then use.
		/// </summary>
		public static CombatDef GetCombat(UInt32 combatId) 
		{
			currentCombat = GameCombats[combatId];
		
			return currentCombat;
		}

		public static DemandDef GetDemand(UInt32 demandId) 
		{
			return GameDemands[demandId];
		}

		public static RewardDef GetReward(UInt32 rewardId) 
		{
			return GameRewards[rewardId];
		}

		public static EventDef GetCurrentEvent() 
		{
			return currentEvent;
		}

		public static CombatDef GetCurrentCombat() 
		{
			return currentCombat;
		}

		public static EnemyBattleshipDef GetEnemyBattleship(UInt32 enemyBattleshipId)
		{
			// Returns a new EnemyBattleshipDef built from the stored entry rather than the table's
			// own instance.
			return new EnemyBattleshipDef(GameEnemyBattleships[enemyBattleshipId]);
		}

		public static void EndEvent() {
			// Hides the event canvas and clears both activity flags, so ChooseOption ignores any
			// further input.
			CanvasController.EventManagerActivation(false);
			ActiveEvent = false;
			ActiveCombat = false;
			gameTime.setGameSpeed(originalTime);
			// A ship lost to the event has dropped the sector's locations (BattleShip.DestroyShip).
			if (IsTravelEvent && !Commander.commanderShip.ShipDestroyed)
			{
				 SectorManager.CompleteLocation();
			}
			gameTime.setGameSpeed(1);
		}

		public static void OpenResult(UInt32 resultId) 
		{
			// Clearing ActiveEvent first lets the result's combat receive ChooseOption calls once
			// CombatStarted sets ActiveCombat.
			ActiveEvent = false;
			GameResults[resultId].StartResult();
		}

		public static void CombatStarted() 
		{
			ActiveCombat = true;
		}

		public static void SetCurrentCombatReward(UInt32 rewardId) 
		{
			// Each Set method nulls the other two slots, which keeps at most one pending outcome
			// for AcceptReward or AcceptDemand.
			currentDemand = null;
			currentCombatReward = new CombatRewardDef(GameCombatRewards[rewardId]);
			currentReward = null;
		}

		public static void SetCurrentReward(UInt32 rewardId) 
		{
			currentDemand = null;
			currentCombatReward = null;
			// The new RewardDef rolls its supplies and research amounts again from the stored
			// bounds.
			currentReward = new RewardDef(GameRewards[rewardId]);
		}

		public static void SetCurrentDemand(UInt32 demandId) 
		{
			currentCombatReward = null;
			currentReward = null;
			currentDemand = new DemandDef(GameDemands[demandId]);
		}

		public static CombatRewardDef GetCurrentCombatReward() 
		{
			return currentCombatReward;
		}

		public static DemandDef GetCurrentDemand() 
		{
			return currentDemand;
		}

		public static RewardDef GetCurrentReward() 
		{
			return currentReward;
		}

		public static void AcceptReward() {
			// A combat reward is checked first; with neither slot set, nothing is given.
			if (currentCombatReward != null) {
				currentCombatReward.GiveRewards();
			} else if (currentReward != null) {
				currentReward.GiveRewards();
			}
		}

		public static void AcceptDemand() {
			// Requires SetCurrentDemand to have run since a reward was last set; otherwise
			// currentDemand is null and this throws.
			currentDemand.RemoveDemands();
		}

		public static void CloseEventManagerCanvas() 
		{
			// Hides only the canvas and leaves ActiveEvent and game speed untouched.
			CanvasController.EventManagerActivation(false);
		}
	}
}
