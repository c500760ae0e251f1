/*
 * Runs a one-user shower from repeated useObject calls. While the shower is in use, it shows the
 * curtain on the top shower and lets the first user's needs advance through performShower. It
 * loops the shower sound until that call reports done, then removes the user, and it wears the
 * shower down on each call. BrokenShower swaps in a top or bottom broken image, and FineShower
 * puts back the saved sprite. CrewOverrideUseObject turns a player order into a walk to the
 * bathroom.
 */
using System.Collections.Generic;
using UnityEngine;

using CrewMembers;
using Player;
using PathFinding;
using Globals;
using Sound;
using CanvasControls;

namespace shipObjects 
{
	public class shower : ship_object
	{
		private Sprite currentSprite;

		public shower()
		{
			setSize(3);
			roomType = 6;
			if(locationY == 0)
			{
				objectType = ObjectList.ObjectTypes.SHOWER_UP;
			}
			else
			{
				objectType = ObjectList.ObjectTypes.SHOWER_DOWN;
			}
			userLayerMod -= 4;
			interactionText.Add("Repair");
			setMaxUsers(1);

			name = "Shower";
		}
		
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
		}

		public override void useObject()
		{
			// Captures the sprite shown at the first use, before any break, so that FineShower can
			// put it back after a repair.
			if(this.currentSprite == null)
			{
				this.currentSprite = getGameObject().GetComponent<SpriteRenderer>().sprite;
			}

			// Expects a child named curtain with a SpriteRenderer; it is looked up by name on
			// every call.
			SpriteRenderer curtain = getGameObject().transform.FindChild("curtain").GetComponent<SpriteRenderer>();
			AudioSource myAudio = getGameObject().GetComponent<AudioSource>();

			if(this.inUse == true)
			{
				if(this.locationY == 0)
				{
					curtain.enabled = true;
				}

				if(getActiveUserCount() > 0)
				{
					LifeForm crewMember = getFirstUser();

					if(crewMember != null)
					{
						// When performShower returns true, the shower ends: the user is removed
						// and the sound stops. Otherwise the clip is replayed whenever it has
						// finished, so it plays without gaps.
						if(crewMember.currentNeeds.performShower(crewMember))
						{
							this.removeUser(crewMember);
							sfx.stopFx(myAudio);
						}
						else
						if(myAudio.isPlaying == false)
						{						
							sfx.playOneShotFx(myAudio, myAudio.clip);
						}

						// Wear is applied on each call while a user is present, and the sprite is
						// refreshed to broken or normal on every call.
						this.reduceDurability();
						if(checkIfBroken())
						{
							BrokenShower();
						}
						else
						{
							FineShower();
						}
					}
				}

				// Sets inUse to false only when a user's x and y both differ from the shower's.
				foreach(KeyValuePair<int, int> keyPair in this.currentUsers)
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
			else
			{
				// While idle, the sprite follows the broken state and the top shower's curtain is
				// hidden.
				if(checkIfBroken() || isBroken())
				{
					BrokenShower();				
				}
				else
				{
					FineShower();
				}

				if(this.locationY == 0)
				{
					curtain.enabled = false;
				}
			}
		}

		void FineShower()
		{
			if(locationY == 0)
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = currentSprite;
			}
			else
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = currentSprite;
			}
		}

		void BrokenShower()
		{
			if(locationY == 0)
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.showerTopBroken;
			}
			else
			{
				getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.showerBottomBroken;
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
			// Crew already walking to the bathroom or showering get the already-performing
			// response. Others drop their activity and object, stop moving, get fixingNeed and
			// cleanlinessNeeded set, and are ordered to walk to the bathroom.
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.WALK_TO_BATHROOM:
				case activityTypes.activityType.BEGIN_SHOWER:
				case activityTypes.activityType.SHOWERING:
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
					crewLifeForm.currentNeeds.cleanlinessNeeded = true;
					crewLifeForm.SetAIOrdered(true, false);
					crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_BATHROOM, roomId);
				}
				break;
			}
		}

		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			Cursor.SetCursor(GlobalVariables.showeringCursor, Vector2.zero, CursorMode.Auto);
			CanvasController.ShowInteractionTooltip("CLEAN ORDER", "Order " + currentCrewMember.firstName + " to clean themself");
		}

		public override string GetStatus()
		{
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
