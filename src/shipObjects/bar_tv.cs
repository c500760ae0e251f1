/*
 * Drives a wall TV's Animator. UpdateObjectSpeed ties the animation speed to the game speed.
 * useObject switches the TV to the news clip while any current crew member is in its room, and to
 * the off clip otherwise.
 */
using UnityEngine;
using CrewMembers;
using Globals;
using RoomsControls;

namespace shipObjects
{
	public class bar_tv : ship_object
	{
		public bar_tv()
		{
			setSize(2);
			roomType = 4;
			name = "Bar TV";
			isWallObject = true;
			IsSelectable = false;
		}
		
		public override void UpdateObjectSpeed(int gameSpeed)
		{
			getGameObject().GetComponent<Animator>().speed = (float)gameSpeed;
		}

		public override void useObject()
		{
			bool isUsed = false;
			foreach(LifeForm crewMember in CompleteCrew.currentCrew)
			{
				if(rooms.IsInARoom(crewMember, this.currentRoom))
				{
					isUsed = true;
				}
			}

			if(isUsed)
			{
				// Plays only when the state changes, because Play with time 0 would restart the
				// clip on every call.
				if(!getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TvOnNews"))
				{
					getGameObject().GetComponent<Animator>().Play("TvOnNews", -1, 0.0f);
				}
			}
			else
			{
				if(getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TvOff") == false)
				{
					getGameObject().GetComponent<Animator>().Play("TvOff", -1, 0.0f);
				}
			}
		}

		public override double GetBonus()
		{
			return 0.5;
		}
	}
}
