using System;
using System.Xml;
using UnityEngine;

namespace EventGameSystem
{
    /// <summary>
    /// Contains info on the rewards given after a combat that you actually won.
    /// The rewards are given after the combat text is exited.
    /// Supplies and research amounts, on the other hand, are a range between mini and max. 
    /// </summary>
    public class CombatRewardDef
    {
        private uint Id;
        private String MainText = "This is the main text after a combat for what rewards you get";
        private String ExitText = "This is the end text after a combat choice";
        private int MinSupplies;
        private int MaxSupplies;
        private int SuppliesAmount;
        private int MinResearchPoints;
        private int MaxResearchPoints;
        private int ResearchAmount;
        private int ExperienceAmount;

        public CombatRewardDef()
        {
        }

        /// <summary>
        /// Every attribute read here must exist; a missing one makes the indexer return null and
        /// the .Value access throws.
        /// </summary>
        public CombatRewardDef(XmlNode xmlNode)
        {
            Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
            MainText = CleanText(xmlNode.Attributes["mainText"].Value);
            ExitText = CleanText(xmlNode.Attributes["exitText"].Value);       

            MinSupplies = Convert.ToInt32(xmlNode.Attributes["minSupplies"].Value);
            MaxSupplies = Convert.ToInt32(xmlNode.Attributes["maxSupplies"].Value);
            // Drawn once per instance. The copy constructor draws again from the same range, so
            // each copy can grant a different amount.
            SuppliesAmount = Globals.randomGenerator.randomInteger(MinSupplies, MaxSupplies);

            MinResearchPoints = Convert.ToInt32(xmlNode.Attributes["minResearchPoints"].Value);
            MaxResearchPoints = Convert.ToInt32(xmlNode.Attributes["maxResearchPoints"].Value);
            ResearchAmount = Globals.randomGenerator.randomInteger(MinResearchPoints, MaxResearchPoints);

            ExperienceAmount = Convert.ToInt32(xmlNode.Attributes["experienceReward"].Value);
        }

        public CombatRewardDef(CombatRewardDef aCombatReward)
        {
            Id = aCombatReward.Id;
            MainText = aCombatReward.MainText;
            ExitText = aCombatReward.ExitText;

            // Only the rolled amounts are set on a copy. The min and max fields keep their default
            // of zero here.
            SuppliesAmount = Globals.randomGenerator.randomInteger(aCombatReward.MinSupplies, aCombatReward.MaxSupplies);
            ResearchAmount = Globals.randomGenerator.randomInteger(aCombatReward.MinResearchPoints, aCombatReward.MaxResearchPoints);
            ExperienceAmount = aCombatReward.ExperienceAmount;
        }

        public String GetMainText()
        {
            return MainText;
        }

        public String GetExitText()
        {
            return ExitText;
        }

        public String GetSuppliesAmount()
        {
            return SuppliesAmount.ToString();
        }

        public String GetResearchAmount()
        {
            // The sector cleared bonus is a percentage on top of the base points. For example, 40
            // points with a bonus of 25 gives 40 * 1.25 = 50. This must match the formula in
            // GiveRewards, so the shown amount equals the granted one.
            int bonusSuppliesPoints = Convert.ToInt32(ResearchAmount * ((100 + SectorSystem.SectorManager.GetClearedBonus()) / 100.0));
            return bonusSuppliesPoints.ToString();
        }

        public String GetExperienceText()
        {
            return ExperienceAmount.ToString();
        }

        /// <summary>
        /// gives all rewards to relevant parties.
        /// Also sets the "PendingResearch" tutorial to go off, in case the player has it turned on.
        /// </summary>
        public void GiveRewards()
        {
            /// Supplies added to player's total.
            Player.Commander.ShipSupplies += Convert.ToUInt32(SuppliesAmount);  

            /// Research added to research points.
            Research.ResearchSystem.AddResearchPoints(
                Convert.ToInt32(ResearchAmount * ((100 + SectorSystem.SectorManager.GetClearedBonus()) / 100.0)));

            /// If the player gets any research points, and he's not at earth AND has the tutorial turned on, activate the research tutorial,
            /// which explains that you can use research points at earth.
            if (ResearchAmount > 0 && !SectorSystem.SectorManager.IsAtEarth())
            {
                Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.PendingResearch);
            }

            /// Gives experience to the entire crew.
            foreach (CrewMembers.LifeForm lifeForm in CrewMembers.CompleteCrew.currentCrew)
            {
                // Every current crew member gets the full amount. It is not split among them.
                lifeForm.AddXp(ExperienceAmount);
            }
        }

        private static String CleanText(String objectText)
        {
            // System.Xml already unescapes attribute values once, so these replacements only
            // change entities that were escaped twice in the file.
            objectText = objectText.Replace("&amp;", "&");
            objectText = objectText.Replace("&quot;", "\"");
            objectText = objectText.Replace("&apos;", "'");
            objectText = objectText.Replace("&lt;", "<");
            objectText = objectText.Replace("&gt;", ">");
            return objectText;
        }
    }
}
