/*
 * Holds one tutorial definition read from an XML node: its id, its type, its pages of text, an
 * optional title, an optional research-point reward, and up to two objectives with their texts.
 * The constructor parses the node once. The getters pass the values to TutorialManager and the
 * panel, decoding a few XML entities along the way. GetColor asks TutorialManager whether the
 * objectives are done.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorials
{
    public class Tutorial
    {
        public uint Id { get; private set; }
        /// <summary>
        /// Number of pages. The constructor reads exactly this many tutorialTextN attributes, and
        /// LoadNextStep compares the page index against it.
        /// </summary>
        public uint TutorialLength;
        public TutorialTypes TutorialType { get; private set; }
        private List<string> TutorialTextEntries = new List<string>();
        private string TutorialTitle = string.Empty;
        private bool GiveResearchPoint;
        private TutorialObjectives TutorialObjectiveOne = TutorialObjectives.NOTUTORIALOBJECIVE;
        private TutorialObjectives TutorialObjectiveTwo = TutorialObjectives.NOTUTORIALOBJECIVE;
        private string TutorialObjectiveOneText = string.Empty;
        private string TutorialObjectiveTwoText = string.Empty;

        public Tutorial() {
        }

        /// <summary>
        /// Id, tutorialNum, TutorialTypeEnum and every tutorialText0 to tutorialText(N-1) attribute
        /// must be present, because the attribute indexer returns null for a missing name and
        /// reading Value then throws. The remaining attributes are optional and keep their field
        /// defaults when absent.
        /// </summary>
        public Tutorial(XmlNode xmlNode) {
            Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
            TutorialLength = Convert.ToUInt32(xmlNode.Attributes["tutorialNum"].Value);
            for (int i = 0; i < TutorialLength; i++) {
                TutorialTextEntries.Add(CleanText(Convert.ToString(xmlNode.Attributes["tutorialText" + i].Value)));
            }

            string tutorialType = Convert.ToString(xmlNode.Attributes["TutorialTypeEnum"].Value);
            // The attribute is matched exactly against the enum member names; if nothing matches,
            // TutorialType keeps the default value of TutorialTypes.
            foreach (TutorialTypes type in Enum.GetValues(typeof(TutorialTypes))) {
                if (type.ToString() == tutorialType) {
                    TutorialType = type;
                }
            }

            XmlAttribute tutorialTitleAttribute = xmlNode.Attributes["tutorialTitle"];
            if (tutorialTitleAttribute != null) {
                TutorialTitle = Convert.ToString(tutorialTitleAttribute.Value);
            }

            XmlAttribute giveResearchPointAttribute = xmlNode.Attributes["tutorialGiveResearchPoint"];
            if (giveResearchPointAttribute != null) {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws FormatException.
                GiveResearchPoint = Convert.ToBoolean(giveResearchPointAttribute.Value);
            }

            XmlAttribute tutorialObjectiveOneAttribute = xmlNode.Attributes["TutorialObjectiveOne"];
            XmlAttribute tutorialObjectiveTwoAttribute = xmlNode.Attributes["TutorialObjectiveTwo"];
            // A single pass over the enum fills both slots. A slot whose attribute is missing, or
            // names no member, stays NOTUTORIALOBJECIVE, which means that slot has no objective.
            foreach (TutorialObjectives objective in Enum.GetValues(typeof(TutorialObjectives))) {
                if (tutorialObjectiveOneAttribute != null && objective.ToString() == Convert.ToString(tutorialObjectiveOneAttribute.Value)) {
                    TutorialObjectiveOne = objective;
                }

                if (tutorialObjectiveTwoAttribute != null && objective.ToString() == Convert.ToString(tutorialObjectiveTwoAttribute.Value)) {
                    TutorialObjectiveTwo = objective;
                }
            }

            XmlAttribute tutorialObjectiveOneTextAttribute = xmlNode.Attributes["tutorialObjetiveText1"];
            XmlAttribute tutorialObjectiveTwoTextAttribute = xmlNode.Attributes["tutorialObjetiveText2"];
            if (tutorialObjectiveOneTextAttribute != null) {
                TutorialObjectiveOneText = Convert.ToString(tutorialObjectiveOneTextAttribute.Value);
            }

            if (tutorialObjectiveTwoTextAttribute != null) {
                TutorialObjectiveTwoText = Convert.ToString(tutorialObjectiveTwoTextAttribute.Value);
            }
        }

        public string GetTutorialTitle() {
            return CleanText(TutorialTitle.ToUpper());
        }
        
        /// <summary>
        /// Pages are zero-based. A step at or past the page count returns an empty string, for
        /// example step 3 of a three-page tutorial.
        /// </summary>
        public string GetTutorialText(int TutorialStep) {
            if (TutorialTextEntries.Count <= TutorialStep) {
                return string.Empty;
            } else {
                 return TutorialTextEntries[TutorialStep];
            }
        }

        /// <summary>
        /// Turns five escaped entities back into characters, so "A &amp;amp; B" becomes "A &amp;
        /// B". Because &amp;amp; is replaced first, "&amp;amp;lt;" ends up as "&lt;".
        /// </summary>
        private static string CleanText(string objectText) {
            objectText = objectText.Replace("&amp;", "&");
            objectText = objectText.Replace("&quot;", "\"");
            objectText = objectText.Replace("&apos;", "'");
            objectText = objectText.Replace("&lt;", "<");
            objectText = objectText.Replace("&gt;", ">");
            return objectText;
        }

        public bool IsRewardGiven() {
            return GiveResearchPoint;
        }

        public TutorialObjectives GetObjectiveOne() {
            return TutorialObjectiveOne;
        }

        public string GetObjectiveOneText() {
            return CleanText(TutorialObjectiveOneText);
        }

        public TutorialObjectives GetObjectiveTwo() {
            return TutorialObjectiveTwo;
        }

        public string GetObjectiveTwoText() {
            return CleanText(TutorialObjectiveTwoText);
        }

        /// <summary>
        /// Adds one research point only when the definition set tutorialGiveResearchPoint to true;
        /// otherwise it does nothing.
        /// </summary>
        public void GiveReward() {
            if (IsRewardGiven()) {
                Research.ResearchSystem.AddResearchPoints(1);
            }
        }

        /// <summary>
        /// Returns green once every used objective slot is complete, with an empty slot counting as
        /// done, and white otherwise. A tutorial with no objectives is always green.
        /// </summary>
        public Color GetColor() {
            if ((TutorialObjectiveOne == TutorialObjectives.NOTUTORIALOBJECIVE || TutorialManager.IsTutorialObjectiveComplete(TutorialObjectiveOne)) &&
                (TutorialObjectiveTwo == TutorialObjectives.NOTUTORIALOBJECIVE || TutorialManager.IsTutorialObjectiveComplete(TutorialObjectiveTwo))) {
                return Color.green;
            } else {
                return Color.white;
            }
        }
    }
}
