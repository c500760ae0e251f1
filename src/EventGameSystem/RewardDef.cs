/*
 * Holds a reward's text and its supplies and research amounts, each rolled at random between
 * bounds read from XML. EventManager keeps one template per id. StartReward makes EventManager
 * build a fresh instance with newly rolled amounts and show it on the reward canvas. GiveRewards
 * then credits the player and ends the event.
 */
using CanvasControls;
using Research;
using SectorSystem;
using System;
using System.Xml;
using Tutorials;
using UnityEngine;
using Player;
using EventGameSystem;

namespace EventGameSystem {
	public class RewardDef {
		private UInt32 Id;
		private string MainText = "This is the Reward main text";
		private string ExitText = "This is the text for the reward choice";
		private int MinSupplies;
		private int MaxSupplies;
		private int SuppliesAmount;
		private int MinResearchPoints;
		private int MaxResearchPoints;
		private int ResearchAmount;

		public RewardDef(XmlNode xmlNode) {
			Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
			MainText = CleanText(xmlNode.Attributes["mainText"].Value);
			ExitText = CleanText(xmlNode.Attributes["exitText"].Value);
			MinSupplies = Convert.ToInt32(xmlNode.Attributes["minSupplies"].Value);
			MaxSupplies = Convert.ToInt32(xmlNode.Attributes["maxSupplies"].Value);
			// Amounts are rolled once here. The reward that is shown and accepted is the instance
			// built by the copy constructor, which rolls again.
			SuppliesAmount = global::Globals.randomGenerator.randomInteger(MinSupplies, MaxSupplies);
			MinResearchPoints = Convert.ToInt32(xmlNode.Attributes["minResearchPoints"].Value);
			MaxResearchPoints = Convert.ToInt32(xmlNode.Attributes["maxResearchPoints"].Value);
			ResearchAmount = global::Globals.randomGenerator.randomInteger(MinResearchPoints, MaxResearchPoints);;
		}

		public RewardDef(RewardDef aReward) {
			Id = aReward.Id;
			MainText = aReward.MainText;
			ExitText = aReward.ExitText;
			// Rolls new amounts from the template's bounds instead of copying the template's
			// rolled amounts, so each use of a reward can differ.
			SuppliesAmount = global::Globals.randomGenerator.randomInteger(aReward.MinSupplies, aReward.MaxSupplies);
			ResearchAmount = global::Globals.randomGenerator.randomInteger(aReward.MinResearchPoints, aReward.MaxResearchPoints);
		}

		public string GetMainText() {
			return MainText;
		}

		public string GetExitText() {
			return ExitText.Trim();
		}

		public string GetSuppliesAmount() {
			return SuppliesAmount.ToString();
		}

		public string GetResearchAmount() {
			return ResearchAmount.ToString();
		}

		public void GiveRewards() 
		{
			Commander.ShipSupplies += Convert.ToUInt32(SuppliesAmount);
			// Research is scaled by the sector's cleared bonus as a percentage: 40 points with a
			// bonus of 25 gives 40 × 1.25 = 50. Convert.ToInt32 rounds halves to the even number,
			// so 10.5 becomes 10.
			ResearchSystem.AddResearchPoints(Convert.ToInt32(ResearchAmount * ((100 + SectorManager.GetClearedBonus()) / 100.0)));
			if (ResearchAmount > 0 && !SectorManager.IsAtEarth())
			{
				// The pending-research tutorial starts only when research was actually granted and
				// the ship isn't at Earth.
				TutorialManager.StartTutorial(TutorialTypes.PendingResearch);
			}
			// Ends the event after crediting, so accepting a reward also closes the event flow.
			EventManager.EndEvent();
		}

		public void StartReward() {
			EventManager.SetCurrentReward(Id);
			CanvasController.RewardCanvasActivation(true);
			EventManager.CloseEventManagerCanvas();
		}

		/// <summary>
		/// XmlAttribute.Value already expands entities once, so this pass turns references that
		/// were escaped twice in the data into their characters.
		/// </summary>
		private static string CleanText(string objectText) 
		{
			objectText = objectText.Replace("&amp;", "&");
			objectText = objectText.Replace("&quot;", "\"");
			objectText = objectText.Replace("&apos;", "'");
			objectText = objectText.Replace("&lt;", "<");
			objectText = objectText.Replace("&gt;", ">");
			return objectText;
		}
	}
}
