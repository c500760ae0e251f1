using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EventGameSystem;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace EventGameSystem 
{
	/// <summary>
	/// This class is used for events which will show up off and on during the game.
	/// This means Events will have a set of main messages, which are random, and the set of options are always the same.
	/// </summary>
	public class EventDef 
	{
		private UInt32 Id = 0;
		private UInt32 NumMainMessages = 0;
		private String EventImage = "event_0";
		public UInt32 Difficulty;
		public UInt32 AlienCommunicationLevel;
		public Boolean RequireAlienCommunication;
		private Boolean IsAStarterEvent = false;
		private Sprite[] SpriteSheet;

		/// <summary>
		/// The choices you can give for this event
		/// </summary>
		private List<UInt32> Choices = new List<UInt32>();
		/// <summary>
		/// Event messages, which should be 3 different endings
		/// </summary>
		private List<String> MainMessages = new List<String>();

		public EventDef()
		{
		}

		/// <summary>
		/// Requires attributes mainMessage_0 up to mainMessage_(numMainMessages - 1). The
		/// eventIndex must hold an integer after '_', so "Event_7" loads event_anims_7.
		/// </summary>
		public EventDef(XmlNode xmlNode)
		{
			this.Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
			this.NumMainMessages = Convert.ToUInt32(xmlNode.Attributes["numMainMessages"].Value);
			for(int counter = 0; counter < this.NumMainMessages; counter++)
			{
				this.MainMessages.Add(CleanText(xmlNode.Attributes["mainMessage_" + counter].Value));
			}
			EventImage = xmlNode.Attributes["eventIndex"].Value.ToLower();

			Int32 eventImageId = Convert.ToInt32(EventImage.Split('_')[1]);
			SpriteSheet = Resources.LoadAll<Sprite>("Events/EventAnimations/event_anims_" + eventImageId);

			this.Difficulty = Convert.ToUInt32(xmlNode.Attributes["difficultyLevel"].Value);
			
			// All four of choice0 to choice3 must exist. Zeros and duplicates are dropped, so list
			// positions do not match attribute numbers. For example, choices 5, 0 and 8 become [5,
			// 8].
			for(int counter = 0; counter < 4; counter++)
			{
				UInt32 newChoice = Convert.ToUInt32(xmlNode.Attributes["choice" + counter].Value);
				if(newChoice != 0 && !this.Choices.Contains(newChoice))
				{
					this.Choices.Add(newChoice);
				}
			}

			// alienCommunicationLevel and isStarterEvent are optional; requireAlienCommunication
			// is required.
			if (xmlNode.Attributes["alienCommunicationLevel"] != null)
			{
				this.AlienCommunicationLevel = Convert.ToUInt32(xmlNode.Attributes["alienCommunicationLevel"].Value);
			}

			this.RequireAlienCommunication = Convert.ToBoolean(xmlNode.Attributes["requireAlienCommunication"].Value);

			if (xmlNode.Attributes["isStarterEvent"] != null)
			{
				this.IsAStarterEvent = Convert.ToBoolean(xmlNode.Attributes["isStarterEvent"].Value);
			}
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public UInt32 GetId()
		{
			return this.Id;
		}

		/// <summary>
		/// Has to be named IsStarterEvent, XML parsing gets confused if its an "is" variable .... 
		/// </summary>
		public Boolean IsStarterEvent()
		{
			return this.IsAStarterEvent;
		}

		public String GetEventImageString()
		{
			return EventImage;
		}

		public Sprite GetSprite(Int32 spriteId)
		{
			// Returns null for an index past the end of the sheet.
			if (SpriteSheet.Length > spriteId)
			{
				return SpriteSheet[spriteId];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a random main message
		/// </summary>
		private String GetMainMessage()
		{
			return CleanText(MainMessages[Convert.ToInt32(Globals.randomGenerator.randomInteger(0, this.NumMainMessages))]);
		}

		/// <summary>
		/// Starts the event.
		/// This gets called whenever the event canvas becomes active.
		/// </summary>
		public void StartEvent()
		{
			GameObject.Find("EventMainText").GetComponent<Text>().text = GetMainMessage();

			// Only three buttons exist, so a fourth stored choice is never shown, although
			// GetNumChoices still counts it.
			for(int counter = 0; counter < 3; counter++)
			{
				if(counter > (this.Choices.Count - 1))
				{
					// Buttons are shared between events, so unused slots are hidden and used ones
					// are re-enabled each time.
					GameObject.Find("EventButton_" + counter).GetComponent<Button>().enabled = false;
					GameObject.Find("EventButtonText_" + counter).GetComponent<Text>().enabled = false;

				}
				else if(this.Choices[counter] != 0)
				{
					ChoiceDef choiceDef = EventManager.GetChoice(this.Choices[counter]);

					Button button = GameObject.Find("EventButton_" + counter).GetComponent<Button>();
					button.enabled = true;
					// When a requirement is unmet, the button is greyed out, cannot be clicked and
					// has red text.
					button.interactable = choiceDef.GetIsRequirementFulfilled();
					button.image.color = choiceDef.GetIsRequirementFulfilled() ? Color.white : Color.grey;

					Text temp = GameObject.Find("EventButtonText_" + counter).GetComponent<Text>();
					temp.text = (counter + 1) + ") " + choiceDef.GetSelectionText();
					temp.enabled = true;
					temp.color = choiceDef.GetIsRequirementFulfilled() ? Color.white : Color.red;
				}
			}
		}

		/// <summary>
		/// Ends the event.
		/// </summary>
		private void EndEvent()
		{
			GameObject.Find("EventMainText").GetComponent<Text>().text = String.Empty;

			for(int counter = 0; counter < 3; counter++)
			{
				GameObject.Find("EventButtonText_" + counter).GetComponent<Text>().text = String.Empty;
			}
		}

		/// <summary>
		/// Chooses an option.
		/// </summary>
		public void ChooseOption(int selectedOption)
		{
			EndEvent();
			// selectedOption indexes the compacted choice list, not the attribute number. An
			// out-of-range value throws; GetIsChoiceValid tests the same range plus the
			// requirement.
			ChoiceDef selectedChoice = EventManager.GetChoice(this.Choices[selectedOption]);
			EventManager.OpenResult(selectedChoice.GetResultId());
		}

		/// <summary>
		/// Gets whether the selected choice is valid.
		/// </summary>
		public bool GetIsChoiceValid(int choiceID)
		{
			if(choiceID > (this.Choices.Count - 1))
			{
				return false;
			}
			else
			{
				return EventManager.GetChoice(this.Choices[choiceID]).GetIsRequirementFulfilled();
			}
		}

		/// <summary>
		/// Gets the amount of choices the player has.
		/// </summary>
		/// <returns>The number of choices.</returns>
		public int GetNumChoices()
		{
			return this.Choices.Count;
		}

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
