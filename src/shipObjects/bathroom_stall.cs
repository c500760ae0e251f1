/*
 * Models a one-user toilet stall whose repeated useObject calls swap the door sprite, play door
 * and flush sounds, and wear the stall down while it is occupied. HasFlushed and currentSprite
 * carry state between calls: a use clears HasFlushed and marks the door closed, and the first idle
 * call after that opens the door and flushes once. Breaking replaces the sprite with a top or
 * bottom broken image. CrewOverrideUseObject turns a player order into a walk to the bathroom, and
 * the status methods supply display text.
 */
using System.Collections.Generic;
using UnityEngine;

using CrewMembers;
using PathFinding;
using Globals;
using Sound;
using CanvasControls;
using RoomsControls;

namespace shipObjects 
{
	public class bathroom_stall : ship_object
	{
		private Sprite currentSprite;
		private AudioSource myAudio;
		/// <summary>
		/// Starts true so an unused stall never flushes; each in-use call clears it.
		/// </summary>
		private bool HasFlushed = true;
		public bathroom_stall()
		{
			setSize(3);
			roomType = 6;
			if(locationY == 0)
			{
				objectType = ObjectList.ObjectTypes.BATHROOM_STALL_UP;
			}
			else
			{
				objectType = ObjectList.ObjectTypes.BATHROOM_STALL_DOWN;
			}

			name = "Bathroom";
			userLayerMod -= 5;
			setMaxUsers(1);
			currentSprite = GlobalVariables.bathroomOpen;
			interactionText.Add("Repair");
		}
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
		}

		public override void useObject()
		{
			if(locationY == 0)
			{
				objectType = ObjectList.ObjectTypes.BATHROOM_STALL_UP;
			}
			else
			{
				objectType = ObjectList.ObjectTypes.BATHROOM_STALL_DOWN;
			}
						
			// Sprite changes here apply only to the top stall (locationY 0); the bottom stall's
			// sprite changes only when it breaks.
			if(this.inUse == true)
			{	
				HasFlushed = false;
				if(locationY == 0)
				{	
					getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.bathroomClosed;
				}

				myAudio = getGameObject().GetComponent<AudioSource>();

				// The close sound plays only on the open-to-closed transition, because
				// currentSprite is set to closed just below and this check fails on later calls.
				if(!myAudio.isPlaying && currentSprite == GlobalVariables.bathroomOpen)
				{
					sfx.playOneShotFx(myAudio, GlobalVariables.bathroomDoorClose);
				}

				currentSprite = GlobalVariables.bathroomClosed;


				reduceDurability();
				if(checkIfBroken())
				{	
					BrokenBathroomStall();
					sfx.stopFx(myAudio);
				}
				else
				{	
					// Clears inUse only when a user's x and y both differ from the stall's
					// location.
					foreach(KeyValuePair<int, int> keyPair in currentUsers)
					{
						LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

						if(crewMember != null)
						{
							//Checks if the any of the users is not in the bathroom and then gets them out.
							if(crewMember.xLoc != getLocX() && crewMember.yLoc != getLocY())
							{
								inUse = false;
							}
						}
					}
				}
			}
			else
			{
				// A broken stall shows its broken sprite and skips the open and flush steps.
				if(checkIfBroken() || isBroken())
				{
					BrokenBathroomStall();
					return;
				}
				else
				if(this.currentSprite == GlobalVariables.bathroomClosed)
				{
					if(this.locationY == 0)
					{
						getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.bathroomOpen;
					}

					myAudio = getGameObject().GetComponent<AudioSource>();

					// HasFlushed makes the flush play once per use, not on every idle call.
					if(!myAudio.isPlaying && !HasFlushed)
					{
						sfx.playOneShotFx(myAudio, GlobalVariables.flushSfx);
						HasFlushed = true;
					}
				}

				if(this.locationY == 0)
				{
					currentSprite = GlobalVariables.bathroomOpen;
				}
			}
		}

		void BrokenBathroomStall()
		{
			if(locationY == 0)
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.bathroomTopBroken;
			}
			else
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.bathroomBottomBroken;
			}
		}

		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				repairRequest(interactionChoice);
			}		
		}
		
		public override void CrewOverrideUseObject(CrewMembers.LifeForm crewLifeForm, int roomId)
		{
			// Crew already heading to or using the toilet only get the already-performing
			// response. Anyone else drops their activity and object, stops moving, has fixingNeed
			// and bathroomNeeded set, and is ordered to walk to the bathroom.
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.WALK_TO_BATHROOM:
				case activityTypes.activityType.BEGIN_TOILET:
				case activityTypes.activityType.USING_TOILET:
				{
					crewLifeForm.AlreadyPerformingOrder();
				}
				break;
				default:
				{
					crewLifeForm.clearActivity();
					crewLifeForm.RemoveCurrentObject();
					crewLifeForm.currentAnimation.stopTraveling();
					crewLifeForm.currentNeeds.fixingNeed = true;
					crewLifeForm.currentNeeds.bathroomNeeded = true;
					crewLifeForm.SetAIOrdered(true, false);
					crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_BATHROOM, roomId);
				}
				break;
			}
		}

		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			Cursor.SetCursor(GlobalVariables.restroomCursor, Vector2.zero, CursorMode.Auto);
			CanvasController.ShowInteractionTooltip("RELIEVE ORDER", "Order " + currentCrewMember.firstName + " to relieve themself");
		}
		
		public override string GetStatus()
		{
			// Broken is checked before in use, so a broken occupied stall reports BROKEN.
			if(isBroken())
			{
				return "BROKEN";
			}
			else
			if(this.inUse)
			{
				return "IN USE";
			}
			else
			{
				return "EMPTY";
			}
		}

		public override string GetCrewMemberUse()
		{
			// Joins the full names of known users with commas, e.g. two users give "A B,C D". If
			// no user is found, the text stays NOT IN USE.
			string retVal  = "NOT IN USE";
			int isFirst = 0;

			foreach(KeyValuePair<int, int> keyPair in this.currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

				if(crewMember != null)
				{
					if(isFirst > 0)
					{
						retVal += ",";
					}
					else
					{
						retVal = string.Empty;
					}
					retVal += (crewMember.firstName + " " + crewMember.lastName);
					isFirst++;
				}
			}
			return retVal;
		}
	}
}
