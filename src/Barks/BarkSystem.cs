/*
 * Keeps two static pools of bark text per activity type, one for normal play and one for combat,
 * and hands a random line to a crew member. InitializeBarks fills them once from the
 * GameData/BarkDefs resource: each Bark element's constructor calls AddNormalActivityText or
 * AddCombatActivityText. GetActivityText then reads from the combat pool while the combat canvas
 * is active, and from the normal pool otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using static CrewMembers.activityTypes;


namespace Barks
{
    /// <summary>
    /// BarkSystem handles text displays when characters are playing an activity.
    /// </summary>
    public static class BarkSystem
    {
        /// <summary>
        /// A key is present only with a non-empty list, since a list is created holding its first
        /// line and never shrinks, so ContainsKey guarantees there is a line to pick.
        /// </summary>
        private static Dictionary<activityType, List<string>> normalActivityText = new Dictionary<activityType, List<string>>();
        private static Dictionary<activityType, List<string>> combatActivityText = new Dictionary<activityType, List<string>>();

        /// <summary>
        /// Set only after the whole file is parsed, so later calls do not add the lines a second
        /// time.
        /// </summary>
        private static bool BarksInitialized = false;

        public static void InitializeBarks()
        {
            if (!BarksInitialized)
            {
                TextAsset BarkDefsXml = (TextAsset)Resources.Load("GameData/BarkDefs", typeof(TextAsset));
                XmlDocument BarkDefsDocument = new XmlDocument();
                BarkDefsDocument.LoadXml(BarkDefsXml.text);
                XmlNodeList AllBarks = BarkDefsDocument.SelectNodes("/Barks/Bark");

                foreach (XmlNode xmlNode in AllBarks)
                {
                    Bark thisBark = new Bark(xmlNode);
                }

                BarksInitialized = true;
            }
        }

        public static string GetActivityText(activityType activityType, CrewMembers.LifeForm lifeForm)
        {
            string text = string.Empty;

            // If on combat screen show battle activity text
            if (CanvasControls.CanvasController.IsCombatCanvasActive())
            {
                if (combatActivityText.ContainsKey(activityType))
                {
                    // In combat the crew member's needs are ignored and the requested activity
                    // type is used as given.
                    text = combatActivityText[activityType][Globals.randomGenerator.randomInteger(0, combatActivityText[activityType].Count)];
                }
            }
            else
            {
                if (lifeForm.currentNeeds.AreNeedsNotMet())
                {
                    // Unmet needs replace the requested activity, so the need's activity decides
                    // the text; if it has no lines, the result stays empty even when the requested
                    // activity has some.
                    activityType = lifeForm.currentNeeds.GetNeedActivity();
                    if (normalActivityText.ContainsKey(activityType))
                    {
                        text = normalActivityText[activityType][Globals.randomGenerator.randomInteger(0, normalActivityText[activityType].Count)];
                    }
                }
                else if (normalActivityText.ContainsKey(activityType))
                {
                    text = normalActivityText[activityType][Globals.randomGenerator.randomInteger(0, normalActivityText[activityType].Count)];
                }
            }

            // Empty string when no pool holds lines for the chosen activity.
            return text;
        }

        public static void AddNormalActivityText(activityType activityType, string activityText)
        {
            if (!string.IsNullOrEmpty(activityText))
            {
                if (normalActivityText.ContainsKey(activityType))
                {
                    // Normal lines are de-duplicated, so each distinct line has the same chance of
                    // being picked.
                    if (!normalActivityText[activityType].Contains(activityText))
                    {
                        normalActivityText[activityType].Add(activityText);
                    }
                }
                else
                {
                    List<string> activityTextList = new List<string>();
                    activityTextList.Add(activityText);
                    normalActivityText.Add(activityType, activityTextList);
                }
            }
        }

        public static void AddCombatActivityText(activityType activityType, string activityText)
        {
            if (!string.IsNullOrEmpty(activityText))
            {
                if (combatActivityText.ContainsKey(activityType))
                {
                    // Combat lines are not checked for duplicates, so a line listed twice is
                    // stored twice and is picked twice as often.
                    combatActivityText[activityType].Add(activityText);
                }
                else
                {
                    List<string> activityTextList = new List<string>();
                    activityTextList.Add(activityText);
                    combatActivityText.Add(activityType, activityTextList);
                }
            }
        }
    }
}
