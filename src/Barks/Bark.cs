/*
 * Reads one Bark element of the bark definitions XML and, while being constructed, hands up to
 * twenty cleaned lines of text to BarkSystem under the element's activity type, in the combat or
 * normal pool picked by IsInCombat.
 */
using System;
using System.Xml;
using static CrewMembers.activityTypes;

namespace Barks
{
    internal class Bark
    {
        private UInt32 Id;
        private activityType ActivityType;

        public Bark(XmlNode xmlNode)
        {
            Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
            bool isInCombat = Convert.ToBoolean(xmlNode.Attributes["IsInCombat"].Value);
            string sActivityType = Convert.ToString(xmlNode.Attributes["ActivityTypeEnum"].Value);
            // With no name match, ActivityType keeps the enum's zero value and the lines are filed
            // under that value.
            foreach (activityType _activityType in Enum.GetValues(typeof(activityType)))
            {
                if (_activityType.ToString() == sActivityType)
                {
                    ActivityType = _activityType;
                }
            }

            //Parse each bark
            if (isInCombat)
            {
                // All twenty attributes activityBarkText_0 to activityBarkText_19 must be present,
                // because a missing one makes the indexer return null and reading Value then
                // throws; BarkSystem skips empty values.
                for (int i = 0; i < 20; i++)
                {
                    BarkSystem.AddCombatActivityText(ActivityType, CleanText(xmlNode.Attributes["activityBarkText_" + i].Value));
                }
            }
            else //Not in combat
            {
                for (int i = 0; i < 20; i++)
                {
                    BarkSystem.AddNormalActivityText(ActivityType, CleanText(xmlNode.Attributes["activityBarkText_" + i].Value));
                }
            }
        }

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
