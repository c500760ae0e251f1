/*
 * Runs the cafe's food replicator through the Animator states Empty Food, Create Food and Food
 * Done. Each repeated useObject call shows the broken clip once the machine is broken and resets
 * the animation to Empty Food when it is idle. While it is in use, the call swaps the sprite and
 * wears the machine down. Whoever is fetching food polls CreateFood, which reports true once a
 * batch is done. CrewOverrideUseObject either sends a crew member to the cafe or, if they are
 * already in the room and a slot is free, places them at the machine to get food.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;
using Globals;
using CrewMembers;
using CanvasControls;

namespace shipObjects 
{
	public class food_replicator : ship_object {

		/// <summary>
		/// Filled in lazily by PlayBroken.
		/// </summary>
		private Animator foodReplicatorAnimator;
		AudioSource audioSource;
		public food_replicator()
		{
			setSize(3);
			roomType = 12;
			objectType = ObjectList.ObjectTypes.FOOD_REPLICATOR;
			setMaxUsers(1);
			interactionText.Add("Repair");
			name = "Food Replicator";
			this.IsUniqueLoc = true;
			uniqueLoc = 0;
		}
		
		public override void useObject()
		{
			if(audioSource == null)
			{
				audioSource = getGameObject().GetComponent<AudioSource>();
			}

			if(checkIfBroken() || isBroken())
			{
				PlayBroken();
				return;
			}
			else
			{
				if(!inUse)
				{
					Animator animator = getGameObject().GetComponent<Animator>();
					
					AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
					// Leaves Create Food and Food Done alone, so an idle call never cuts off a
					// batch that is in progress or waiting to be collected.
					if(!stateInfo.IsName("Create Food") && !stateInfo.IsName("Food Done") )
					{
						animator.Play("Empty Food");
					}
				}
			}

			if(!isBroken())
			{
				if(inUse)
				{
					getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.foodReplicatorInUse;
					reduceDurability();

					foreach(KeyValuePair<int, int> keyPair in currentUsers)
					{
						LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

						if(crewMember != null)
						{
							//Checks if the any of the users is not at the replicator and then gets them out.
							if(crewMember.xLoc != getLocX() && crewMember.yLoc != getLocY())
							{
								inUse = false;
							}
						}
					}
				}
				else
				{
					getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.foodReplicatorEmpty;
				}
			}
		}

		/// <summary>
		/// Polled repeatedly. From Empty Food it starts Create Food and returns false, and it keeps
		/// returning false while Create Food runs. On Food Done it resets to Empty Food and returns
		/// true, so each finished batch yields true once. Any other state returns false.
		/// </summary>
		public bool CreateFood()
		{
			Animator animator = getGameObject().GetComponent<Animator>();
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

			if(stateInfo.IsName("Empty Food"))
			{
				animator.Play("Create Food", -1, 0.0f);
				return false;
			}
			else
			if(stateInfo.IsName("Create Food"))
			{
				return false;
			}
			else
			if(stateInfo.IsName("Food Done"))
			{
				animator.Play("Empty Food");
				return true;
			}
			else
			{
				return false;
			}
		}

		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
		}

		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				repairRequest(interactionChoice);
			}
		}

		/// <summary>
		/// The first call only stores the Animator, so the broken clip starts on the next call.
		/// Later calls replay it only when it is not already playing.
		/// </summary>
		private void PlayBroken()
		{
			if(foodReplicatorAnimator != null)
			{
				if(!foodReplicatorAnimator.GetCurrentAnimatorStateInfo(0).IsName("FoodReplicatorBroken"))
				{
					foodReplicatorAnimator.Play("FoodReplicatorBroken", -1, 0.0f);
				}
			}
			else
			if(getGameObject() != null && foodReplicatorAnimator == null)
			{
				foodReplicatorAnimator = getGameObject().GetComponent<Animator>();
			}
		}
		
		public override void CrewOverrideUseObject(CrewMembers.LifeForm crewLifeForm, int roomId)
		{
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.WALK_TO_CAFE:
				case activityTypes.activityType.GET_FOOD:
				case activityTypes.activityType.MOVE_TO_CAFE_TABLE:
				case activityTypes.activityType.EATING:
				case activityTypes.activityType.WAIT_ON_FOOD:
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
					crewLifeForm.SetAIOrdered(true, false);
					//If the crewMember is in the room, go directly for food.
					if(RoomsControls.rooms.getRoomId(crewLifeForm.xLoc, crewLifeForm.floor) == roomId && getActiveUserCount() < maxUsers)
					{
						// Places the crew member on the tile at the replicator's x and y plus one
						// on their floor and registers them as a user, so no walk is needed.
						crewLifeForm.currentAnimation.setLocationTile(PathFinding.tileManager.findTile(getLocX(), getLocY() + 1, crewLifeForm.floor));
						this.addUser(crewLifeForm);
						crewLifeForm.targetObject = this;
						crewLifeForm.performActivity(activityTypes.activityType.GET_FOOD, roomId);
					}
					else
					{
						crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_CAFE, roomId);
					}
				}
				break;
			}
		}

		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			Cursor.SetCursor(GlobalVariables.eatingCursor, Vector2.zero, CursorMode.Auto);
			CanvasController.ShowInteractionTooltip("EAT ORDER", "Order " + currentCrewMember.firstName + " to eat");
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
			// Each known user overwrites the text, so only the last one found is shown; with one
			// max user, that is the single occupant.
			string retVal  = "NOT IN USE";
			int isFirst = 0;

			foreach(KeyValuePair<int, int> keyPair in this.currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

				if(crewMember != null)
				{
					retVal = (crewMember.firstName + " " + crewMember.lastName);
					isFirst++;
				}
			}
			return retVal;
		}
		
		public override string GetProductionAmount()
		{
			// Rich text: the plus sign is wrapped in a green color tag.
			return "<color=green>+</color>3 HUNGER REDUCTION";
		}
	}

}
