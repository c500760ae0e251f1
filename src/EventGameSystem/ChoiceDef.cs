/*
 * Holds one event choice read from an XML node's attributes: up to three interchangeable wordings,
 * a supply threshold or a crew requirement, and the id of the result it leads to. Callers read
 * GetSelectionText for the label, GetIsRequirementFulfilled to decide whether the choice can be
 * picked, and GetResultId to follow on.
 */
using System;
using System.Xml;
using UnityEngine;

using Globals;
using Player;
using CrewMembers;
using Weapons;

namespace EventGameSystem
{
	public class ChoiceDef
	{
		uint Id;
		string ChoiceText_0 = "This is what a choice text looks like";
		string ChoiceText_1 = "This is what a choice text looks like";
		string ChoiceText_2 = "This is what a choice text looks like";

		uint RequirementAmount;
		uint ResultId;
		int numberOfChoices = 1;

		bool requiresACrewMember;

		ResultDef result = new ResultDef();

		public ChoiceDef() { }

		//Creates Choice
		public ChoiceDef(XmlNode xmlNode)
		{
			// Every attribute except requiresACrewMember is read without a null check, so a node
			// missing any of them throws, and Convert.ToUInt32 throws on negative or non-numeric
			// text.
			this.Id = System.Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
			ChoiceText_0 = CleanText(xmlNode.Attributes["choiceText_0"].Value);
			ChoiceText_1 = CleanText(xmlNode.Attributes["choiceText_1"].Value);
			ChoiceText_2 = CleanText(xmlNode.Attributes["choiceText_2"].Value);
			RequirementAmount = System.Convert.ToUInt32(xmlNode.Attributes["requirementId_0"].Value);
			ResultId = System.Convert.ToUInt32(xmlNode.Attributes["resultId_0"].Value);
			numberOfChoices = System.Convert.ToInt32(xmlNode.Attributes["numberOfChoices"].Value);

			// This attribute is optional; when it is absent the field stays false and the supply
			// comparison applies instead.
			if(xmlNode.Attributes["requiresACrewMember"] != null)
			{
				requiresACrewMember = System.Convert.ToBoolean(xmlNode.Attributes["requiresACrewMember"].Value);
			}
		}

		//Loads Choice Text
		public string GetSelectionText()
		{
			int textIndex = Globals.randomGenerator.randomInteger(1, this.numberOfChoices + 1);
			switch(textIndex)
			{
				case 1:	return this.ChoiceText_0.Trim();
				case 2:	return this.ChoiceText_1.Trim();
				case 3:	return this.ChoiceText_2.Trim();
				// Any roll outside 1 to 3, for example when numberOfChoices is larger than 3,
				// falls back to the first wording.
				default: return this.ChoiceText_0.Trim();
			}
		}

		public uint GetResultId()
		{
			return this.ResultId;
		}

		//Check if meets requirements
		public bool GetIsRequirementFulfilled()
		{
			if(this.requiresACrewMember)
			{
				return CompleteCrew.currentCrew.Count > 0;
			}
			else
			{
				// Supplies are only compared, not spent: with RequirementAmount 10 and exactly 10
				// supplies the choice is available.
				return this.RequirementAmount <= Commander.ShipSupplies;
			}
		}

		//For replacement parsing
		static string CleanText(string objectText)
		{
			// Turns the five standard XML entity escapes back into their characters; each Replace
			// returns a new string, so the result is reassigned every time.
			objectText = objectText.Replace("&amp;", "&");
			objectText = objectText.Replace("&quot;", "\"");
			objectText = objectText.Replace("&apos;", "'");
			objectText = objectText.Replace("&lt;", "<");
			objectText = objectText.Replace("&gt;", ">");
			return objectText;
		}
	}
}
