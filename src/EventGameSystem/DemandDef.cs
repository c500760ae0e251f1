/*
 * Holds one demand event read from XML, in which the player loses supplies, a crew member or ship
 * integrity. The XML constructor keeps the template values, and the copy constructor makes the
 * playable instance, rolling its damage against the current map location's difficulty. StartDemand
 * hands control to the demand canvas, the Get methods supply that canvas's text, and RemoveDemands
 * applies the loss and ends the event. SetRemovedCrewTarget must run before RemoveDemands for a
 * crew loss to kill anyone, and GetDamageAmount may lower the stored damage that RemoveDemands
 * later applies.
 */
using System;
using System.Xml;
using CanvasControls;
using CrewMembers;
using Globals;
using Map;
using UnityEngine;

namespace EventGameSystem
{
    /// <summary>
    /// This class contains info on so-called demands.
    /// They are events where you lose something based on player input
    /// </summary>
    public class DemandDef
    {
        private uint Id;
        private String MainText = "This is the main message of the Demand def";
        private String ExitText = "This is the end message to activate the Demand";
        private Int32 removeSuppliesAmount;
        private Boolean removeSupplies;
        private Boolean removeFlightCrewMember;
        private Boolean removeMechanicMember;
        private Boolean removePilotMember;
        private Boolean isTakeDmg;
        /// <summary>
        /// In the template this is the base damage from XML; in a copy it is the rolled amount,
        /// which GetDamageAmount can lower to the ship's cap.
        /// </summary>
        private UInt32 damageAmount;
        /// <summary>
        /// Chosen lazily by SetRemovedCrewTarget and stays null until then; RemoveDemands only
        /// kills someone when it is set.
        /// </summary>
        private CrewMembers.LifeForm removedCrewTarget;

        public DemandDef()
        {
        }
        public DemandDef(XmlNode xmlNode)
        {
            Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
            MainText = CleanText(xmlNode.Attributes["mainText"].Value);
            ExitText = CleanText(xmlNode.Attributes["exitText"].Value);       

            // Every attribute read here must be present, because a missing attribute makes the
            // indexer return null and reading Value then throws.
            removeSuppliesAmount = Convert.ToInt32(xmlNode.Attributes["removeSuppliesAmount"].Value);

            // Convert.ToBoolean accepts only "True" or "False" in any letter case; any other text
            // throws a FormatException.
            removeSupplies = Convert.ToBoolean(xmlNode.Attributes["removeSupplies"].Value);
            removeFlightCrewMember = Convert.ToBoolean(xmlNode.Attributes["removeFlightCrewMember"].Value);
            removeMechanicMember = Convert.ToBoolean(xmlNode.Attributes["removeMechanicMember"].Value);
            removePilotMember = Convert.ToBoolean(xmlNode.Attributes["removePilotMember"].Value);
            isTakeDmg = Convert.ToBoolean(xmlNode.Attributes["takeDamage"].Value);

            damageAmount = Convert.ToUInt32(xmlNode.Attributes["dmgAmount"].Value);
        }

        public DemandDef(DemandDef aDemand)
        {
            Id = aDemand.Id;
            MainText = aDemand.MainText;
            ExitText = aDemand.ExitText;

            removeSuppliesAmount = aDemand.removeSuppliesAmount;

            removeSupplies = aDemand.removeSupplies;
            removeFlightCrewMember = aDemand.removeFlightCrewMember;
            removeMechanicMember = aDemand.removeMechanicMember;
            removePilotMember = aDemand.removePilotMember;
            isTakeDmg = aDemand.isTakeDmg;

            // Scales the template damage by 1.5 times the location difficulty, rounded to a whole
            // number: base 10 at difficulty 2 gives 10 * 3 = 30.
            damageAmount = aDemand.damageAmount * Convert.ToUInt32(1.5 * GalaxyMap.GetCurrentLocation().Difficulty);
            // The final damage is rolled between half and the full scaled value, so the 30 above
            // becomes a value from 15 up to 30.
            damageAmount = Globals.randomGenerator.randomInteger(Convert.ToUInt32(damageAmount / 2), damageAmount);
        }

        public void StartDemand() 
        {
            // The id is recorded as the current demand before the demand canvas is shown, and the
            // event manager canvas is closed last.
            EventManager.SetCurrentDemand(Id);
            CanvasController.DemandCanvasActivation(true);
            EventManager.CloseEventManagerCanvas();
        }

        public String GetMainText()
        {
            return MainText;
        }

        public String GetExitText()
        {
            // Unlike the main text, the exit text has leading and trailing whitespace trimmed.
            return ExitText.Trim();
        }

        public void SetRemovedCrewTarget()
        {
            // Picks only when there is crew and no target yet, so repeated calls keep the first
            // choice.
            if (CompleteCrew.currentCrew.Count > 0 && this.removedCrewTarget == null)
            {
                removedCrewTarget = CompleteCrew.currentCrew[Globals.randomGenerator.randomInteger(0, CompleteCrew.currentCrew.Count)];
            }
        }

        public CrewMembers.LifeForm GetRemovedCrewTarget()
        {
            return removedCrewTarget;
        }

        public void RemoveDemands()
        {
            // The branches are exclusive and checked in priority order: supplies, then crew, then
            // damage, so a demand with several flags applies only the first one set.
            if (this.removeSupplies)
            {
                Player.Commander.ShipSupplies -= Convert.ToUInt32(removeSuppliesAmount);
            }
            else if (this.removeFlightCrewMember && this.removeMechanicMember && this.removePilotMember)
            {
                // A crew loss needs all three crew flags; the death effect plays whenever any crew
                // exists, even if no target was chosen.
                if (CompleteCrew.currentCrew.Count > 0)
                {
                    CompleteCrew.CrewDeathEffect();

                    if (removedCrewTarget != null)
                    {
                        // The target is marked dead and its animation GameObject is destroyed at
                        // once rather than at the end of the frame.
                        removedCrewTarget.IsAlive = false;
                        GameObject.DestroyImmediate(removedCrewTarget.currentAnimation.getMyGameObject());
                    }
                }
            }
            else if (this.isTakeDmg)
            {
                String damageText = String.Empty;
                // Damage is capped at current shield plus a quarter of full armor: with shield 20
                // and full armor 100 the cap is 45, so a rolled 60 is applied as 45.
                if (this.damageAmount > (Player.Commander.commanderShip.currentShield + Convert.ToUInt32(Player.Commander.commanderShip.fullArmor / 4)))
                {
                    damageText = Player.Commander.commanderShip.TakeDamage(Player.Commander.commanderShip.currentShield + Convert.ToUInt32(Player.Commander.commanderShip.fullArmor / 4),
                        Player.Commander.commanderShip.currentShield + Convert.ToUInt32(Player.Commander.commanderShip.fullArmor / 4));
                }
                else
                {
                    damageText = Player.Commander.commanderShip.TakeDamage(this.damageAmount, this.damageAmount);
                }

                // Sound plays only when the top canvas is active and has an AudioSource; "grey" is
                // checked before "cyan", so text naming both plays the hull sound.
                GameObject topCanvas = CanvasController.GetTopCanvas();
                if (topCanvas != null && CanvasController.IsTopCanvasActive()
                    && topCanvas.GetComponent<AudioSource>() != null)
                {
                    if (damageText.ToLower().Contains("grey"))
                    {
                        Sound.sfx.playOneShotFx(topCanvas.GetComponent<AudioSource>(), GlobalVariables.PlayerHullHit);
                    }
                    else if (damageText.ToLower().Contains("cyan"))
                    {
                        Sound.sfx.playOneShotFx(topCanvas.GetComponent<AudioSource>(), GlobalVariables.PlayerShieldHit);
                    }
                }
            }

            // EndEvent runs on every path, including a demand with no flag set.
            EventManager.EndEvent();
        }

        public String GetDemandCost()
        {
            // Only supply demands report a cost; every other kind returns an empty string.
            if (this.removeSupplies)
            {
                return this.removeSuppliesAmount.ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        public String GetDamageAmount()
        {
            if (Player.Commander.commanderShip != null && this.damageAmount > (Player.Commander.commanderShip.currentShield + Convert.ToUInt32(Player.Commander.commanderShip.fullArmor / 4)))
            {
                // The capped value is written back into damageAmount, so the number shown and the
                // amount RemoveDemands applies agree at the time of the call.
                this.damageAmount = Player.Commander.commanderShip.currentShield + Convert.ToUInt32(Player.Commander.commanderShip.fullArmor / 4);
            }
            return this.damageAmount.ToString();
        }

        public Boolean IsRemoveSupplies()
        {
            return this.removeSupplies;
        }

        public Boolean IsRemoveAnyCrew()
        {
            // True only when all three crew flags are set, the same test RemoveDemands uses.
            return this.removeFlightCrewMember && this.removeMechanicMember && this.removePilotMember;
        }

        public Boolean IsTakeDamage()
        {
            return this.isTakeDmg;
        }

        /// <summary>
        /// Replaces the five standard XML entity escapes left in attribute text with their
        /// characters; "&amp;amp;" is replaced first, so "&amp;amp;lt;" ends as "&lt;".
        /// </summary>
        private static String CleanText(String objectText)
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
