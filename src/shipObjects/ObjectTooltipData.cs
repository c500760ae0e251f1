/*
 * Builds tooltip text for one object type from the attributes of an XML node. The display name and
 * description are decoded from XML entities, and the type enum is found by matching its name. Up
 * to five enabled modifiers are then appended, each as a name followed by a green run of plus
 * signs, one per bonus point.
 */
using System;
using System.Xml;
using Globals;

namespace shipObjects
{
    public class ObjectTooltipData
    {
        private uint Id;
        public string ObjectDisplayName;
        public string ObjectDescription;
        public ObjectList.ObjectTypes ObjectType;
        public string ModifierText = string.Empty;
        private const int MaxModifiers = 5;

        public ObjectTooltipData(XmlNode xmlNode)
        {
            // Every attribute read in this constructor must be present, because the collection
            // indexer yields null for a missing attribute and reading .Value would then throw.
            this.Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);

            this.ObjectDisplayName = this.CleanText(xmlNode.Attributes["displayName"].Value);
            this.ObjectDescription = this.CleanText(xmlNode.Attributes["objectDescription"].Value);

            string val = xmlNode.Attributes["objectItemEnum"].Value;
            // If no enum name equals the attribute text, ObjectType keeps the enum's default
            // value.
            foreach (ObjectList.ObjectTypes enumVal in Enum.GetValues(typeof(ObjectList.ObjectTypes)))
            {
                if (enumVal.ToString() == val)
                {
                    this.ObjectType = enumVal;
                }
            }
            
            // Slots 0 to 4 are read by attribute suffix. An enabled slot appends its decoded name
            // and then its bonus markup with no separator, so a value of 2 puts "++" in green
            // right after the name.
            for (int modifierCounter = 0; modifierCounter < MaxModifiers; modifierCounter++)
            {
                if (Convert.ToBoolean(xmlNode.Attributes["modifierEnabled_" + modifierCounter].Value))
                {
                    this.ModifierText = this.ModifierText + this.CleanText(xmlNode.Attributes["modifierName_" + modifierCounter].Value);;
                    this.ModifierText = this.ModifierText + this.GetModifierBonus(Convert.ToInt32(xmlNode.Attributes["modifierValue_" + modifierCounter].Value));;
                }
            }

            // Trim drops the newline that closes the last modifier line.
            this.ModifierText = this.ModifierText.Trim();
        }

        private string CleanText(string objectText)
        {
            objectText = objectText.Replace("&amp;", "&");
            objectText = objectText.Replace("&quot;", "\"");
            objectText = objectText.Replace("&apos;", "'");
            objectText = objectText.Replace("&lt;", "<");
            objectText = objectText.Replace("&gt;", ">");
            return objectText;
        }

        /// <summary>
        /// A value of 3 gives "&lt;b&gt;&lt;color=green&gt;+++&lt;/color&gt;&lt;/b&gt;\n", while
        /// zero or a negative value gives the tags with no plus signs.
        /// </summary>
        private string GetModifierBonus(int bonusAmount)
        {
            string modifierText = "<b><color=green>";
            for (int bonusIndex = 0; bonusIndex < bonusAmount; bonusIndex++)
            {
                modifierText = modifierText + "+";
            }

            modifierText = modifierText + "</color></b>\n";
            return modifierText;
        }
    }
}
