/*
 * Builds a room description from an XML node's displayName, roomDescription and walkPositionsEnum
 * attributes, decoding entity text and matching the enum name to a walkPositions value.
 */
using System;
using System.Xml;

namespace RoomsControls {
    public class roomDescription {
        public Globals.WalkMap.walkPositions roomType;

        public string DisplayName { get; private set; }
        public string RoomDescription { get; private set; }
        public string walkPositionEnum { get; private set; }

        /// <summary>
        /// A missing attribute throws on .Value. If no enum name matches exactly (case-sensitive),
        /// roomType keeps the enum's default value.
        /// </summary>
        public roomDescription(XmlNode xmlNode) {
            this.DisplayName = this.CleanText(xmlNode.Attributes["displayName"].Value);
            this.RoomDescription = this.CleanText(xmlNode.Attributes["roomDescription"].Value);
            this.walkPositionEnum = this.CleanText(xmlNode.Attributes["walkPositionsEnum"].Value);
            foreach (Globals.WalkMap.walkPositions position in Enum.GetValues(typeof(Globals.WalkMap.walkPositions))) {
                if (position.ToString() == this.walkPositionEnum) {
                    this.roomType = position;
                }
            }
        }

        /// <summary>
        /// &amp;amp; is replaced first, so "&amp;amp;lt;" turns into "&amp;lt;" and then into
        /// "&lt;".
        /// </summary>
        private string CleanText(string objectText) {
            objectText = objectText.Replace("&amp;", "&");
            objectText = objectText.Replace("&quot;", "\"");
            objectText = objectText.Replace("&apos;", "'");
            objectText = objectText.Replace("&lt;", "<");
            objectText = objectText.Replace("&gt;", ">");

            return objectText;
        }
    }
}
