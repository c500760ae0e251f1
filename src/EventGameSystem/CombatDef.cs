/*
 * Describes a combat encounter loaded from XML: intro text, the label for the single button that
 * leads into the fight, the enemy ship id and a reward. StartCombat fills the event panel with
 * that text and one active button. selectOption switches to combat by fetching the enemy ship,
 * opening the combat canvas, lighting one combat button per weapon and ending the event. EndCombat
 * afterwards opens the reward screen when a reward is set.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

using Player;
using Weapons;
using Combat;
using CanvasControls;
using CrewMembers;

namespace EventGameSystem
{
	public class CombatDef
	{
		uint Id;

		string MainText = "This is the main text for the combat";
		string ExitText = "This is the exit text to start the combat";

		uint BattleshipId;

		uint CombatReward;

		//Setup Event
		public CombatDef() { }

		//Create Event
		public CombatDef(XmlNode xmlNode)
		{
			// All four attributes are required; a missing one throws a NullReferenceException and
			// malformed numbers throw from Convert.
			this.Id = System.Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
			MainText = CleanText(xmlNode.Attributes["mainText"].Value);
			ExitText = CleanText(xmlNode.Attributes["exitText"].Value);
			CombatReward = System.Convert.ToUInt32(xmlNode.Attributes["combatReward"].Value);
			BattleshipId = System.Convert.ToUInt32(xmlNode.Attributes["battleshipId"].Value);
		}

		public void EndCombat()
		{
			// A reward of 0 means no reward is stored and the reward screen stays closed.
			if (CombatReward != 0)
			{
				EventManager.SetCurrentCombatReward(CombatReward);
				//Enable Combat Reward Screen
				CanvasControls.CanvasController.RewardCanvasActivation(true);
			}
		}

		public void selectOption()
		{
			CombatManager.enemyBattleship = EventManager.GetEnemyBattleship(BattleshipId);
			CanvasControls.CanvasController.CombatCanvasActivation(true);

			List<BattleshipWeapon> weapons = Commander.commanderShip.GetWeapons();

			// Exactly five combat buttons, Combat_Button_0 to Combat_Button_4, must be active in
			// the scene; GameObject.Find returns null for a missing one and the next line then
			// throws.
			for (int i = 0; i < 5L; i++)
			{
				GameObject go = GameObject.Find("Combat_Button_" + i);
				go.GetComponent<Button>().enabled = false;
				// Each button starts disabled at alpha 100/255 (about 0.39); only indices below
				// the weapon count are re-enabled at full alpha with that weapon's icon, so with
				// three weapons buttons 3 and 4 stay dim and inactive.
				Color tempColor = go.GetComponent<Image>().color;
				tempColor.a = 100f / 255f;

				if (i < weapons.Count)
				{
					go.GetComponent<Button>().enabled = true;
					go.GetComponent<Button>().interactable = true;
					go.GetComponent<Image>().sprite = weapons[i].GetIcon();

					tempColor.a = 1f;
				}
				// Color is a struct, so the edited copy must be written back to the Image for the
				// alpha change to show.
				go.GetComponent<Image>().color = tempColor;
			}
			CrewMembers.CompleteCrew.CheckRemoveAIOrders();
			EventManager.EndEvent();
		}

		public void StartCombat()
		{
			GameObject.Find("EventMainText").GetComponent<Text>().text = MainText;

			GameObject.Find("EventButton_" + 0).GetComponent<Button>().enabled = true;
			GameObject.Find("EventButton_" + 0).GetComponent<Button>().interactable = true;
			GameObject.Find("EventButton_" + 0).GetComponent<Button>().image.color = Color.white;
			GameObject.Find("EventButtonText_" + 0).GetComponent<Text>().text = "1) " + ExitText.Trim();
			GameObject.Find("EventButtonText_" + 0).GetComponent<Text>().enabled = true;
			GameObject.Find("EventButtonText_" + 0).GetComponent<Text>().color = Color.white;

			//Hide other options
			for (int i = 1; i < 3; i++)
			{
				GameObject.Find("EventButton_" + i).GetComponent<Button>().enabled = false;
				GameObject.Find("EventButtonText_" + i).GetComponent<Text>().enabled = false;
			}

		}

		//For replacement
		static string CleanText(string objectText)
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
