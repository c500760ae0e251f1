/*
 * Describes an event result that has up to three possible outcomes, read from one XML element.
 * Each outcome is marked as a combat, demand or reward and carries a target definition id.
 * StartResult picks one outcome at random and hands its id to EventManager, which looks up the
 * matching definition and starts it.
 */
using System;
using System.Xml;

namespace EventGameSystem {
	public class ResultDef {
		private UInt32 Id;
		/// <summary>
		/// Number of outcome slots in use, from 1 to 3; slot n uses the fields whose names end in
		/// _(n-1).
		/// </summary>
		private int NumberOfChoices = 1;
		private bool IsCombat_0 = false;
		private bool IsCombat_1 = false;
		private bool IsCombat_2 = false;
		private bool IsDemand_0 = false;
		private bool IsDemand_1 = false;
		private bool IsDemand_2 = false;
		private bool IsReward_0 = false;
		private bool IsReward_1 = false;
		private bool IsReward_2 = false;
		private UInt32 TargetDefId_0;
		private UInt32 TargetDefId_1;
		private UInt32 TargetDefId_2;

		public ResultDef() {
		}

		public ResultDef(XmlNode xmlNode) {
			Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
			IsCombat_0 = Convert.ToBoolean(xmlNode.Attributes["isCombat_0"].Value);
			IsCombat_1 = Convert.ToBoolean(xmlNode.Attributes["isCombat_1"].Value);
			IsCombat_2 = Convert.ToBoolean(xmlNode.Attributes["isCombat_2"].Value);
			IsDemand_0 = Convert.ToBoolean(xmlNode.Attributes["isDemand_0"].Value);
			IsDemand_1 = Convert.ToBoolean(xmlNode.Attributes["isDemand_1"].Value);
			IsDemand_2 = Convert.ToBoolean(xmlNode.Attributes["isDemand_2"].Value);
			IsReward_0 = Convert.ToBoolean(xmlNode.Attributes["isReward_0"].Value);
			IsReward_1 = Convert.ToBoolean(xmlNode.Attributes["isReward_1"].Value);
			IsReward_2 = Convert.ToBoolean(xmlNode.Attributes["isReward_2"].Value);
			NumberOfChoices= Convert.ToInt32(xmlNode.Attributes["numberOfChoices"].Value);
			TargetDefId_0 = Convert.ToUInt32(xmlNode.Attributes["defId_0"].Value);
			// Only defId_0 is mandatory. defId_1 and defId_2 are read when the count covers their
			// slot, and any id left unread stays 0.
			if (NumberOfChoices > 1)
			{
				TargetDefId_1 = Convert.ToUInt32(xmlNode.Attributes["defId_1"].Value);
			}
			if (NumberOfChoices > 2)
			{
				TargetDefId_2 = Convert.ToUInt32(xmlNode.Attributes["defId_2"].Value);
			}
		}

		public void StartResult() {
			// The upper bound is passed as the count plus one, and cases 1 to 3 map to slots _0 to
			// _2. A value outside 1 to 3 matches no case and leaves every flag false, so nothing
			// starts.
			int randomChoice = global::Globals.randomGenerator.randomInteger(1, NumberOfChoices + 1);
			bool isCombat = false;
			bool isDemand = false;
			bool isReward = false;
			UInt32 targetDefId = 0;
			switch (randomChoice)
			{
				case 1: 
				{
					isCombat = IsCombat_0;
					isDemand = IsDemand_0;
					isReward = IsReward_0;
					targetDefId = TargetDefId_0;
					break;
				}
				case 2: 
				{
					isCombat = IsCombat_1;
					isDemand = IsDemand_1;
					isReward = IsReward_1;
					targetDefId = TargetDefId_1;
					break;
				}
				case 3: 
				{
					isCombat = IsCombat_2;
					isDemand = IsDemand_2;
					isReward = IsReward_2;
					targetDefId = TargetDefId_2;
					break;
				}
			}
			// If a slot sets several flags, combat takes precedence over demand and demand over
			// reward. CombatStarted runs first so that ChooseOption routes to the combat, and
			// GetCombat also records it as EventManager's current combat.
			if (isCombat)
			{
				EventManager.CombatStarted();
				EventManager.GetCombat(targetDefId).StartCombat();
			}
			else if (isDemand)
			{
				EventManager.GetDemand(targetDefId).StartDemand();
			}
			else if (isReward)
			{
				 EventManager.GetReward(targetDefId).StartReward();
			}
		}
	}
}
