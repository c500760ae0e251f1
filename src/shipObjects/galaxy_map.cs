using UnityEngine;
using CrewMembers;
using CanvasControls;
using RoomsControls;
using Globals;
using SectorSystem;

namespace shipObjects
{
    /// <summary>
    /// The unique officer-room map. It has no user and produces nothing, and its single interaction
    /// option engages FTL.
    /// </summary>
    public class galaxy_map : ship_object
    {		
		private GameObject hologramGameObject;
		private Animator galaxyHologramAnimator;
		
		//constructor
		public galaxy_map()
		{
			setSize(3);
			roomType = ObjectList.roomTypes.OFFICER;
			objectType = ObjectList.ObjectTypes.GALAXY_MAP;
			isUnique = true;
			
			//add user interaction options
			interactionText.Add ("View Map");
			
			name = "Galaxy Map";
			
			if(getGameObject() != null && locationY == 0)
			{
				hologramGameObject = getGameObject ().transform.FindChild ("hologram").gameObject;
				galaxyHologramAnimator = hologramGameObject.GetComponent<Animator>();
			}
        }
		
		#region CLICK
		
		//object click
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			//set current room
			currentRoom = aCurrentRoom;
        }

        //update object speed to original
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // The first call only caches the hologram animator, so the speed is applied from the
            // next call on.
            if(galaxyHologramAnimator != null)
            {    
                galaxyHologramAnimator.speed = gameSpeed;
            }else
            {
                hologramGameObject = getGameObject().transform.FindChild("hologram").gameObject;
                galaxyHologramAnimator = hologramGameObject.GetComponent<Animator>();
            }   
        }

		#endregion

        #region USE

        //use this galaxy map
        public override void useObject()
		{
			if(hologramGameObject == null)
			{
				Transform hologramTransform = getGameObject().transform.FindChild("hologram");
				hologramGameObject = hologramTransform != null ? hologramTransform.gameObject : null;
			}

			//if hologram is still missing
			if(hologramGameObject == null)
			{
				return;
			}
			
			//if anything is broken, or no crew is in ship
			if(RoomsControls.rooms.IsAllRoomsValid() == false ||
			   rooms.IsAllRoomsBuilt() == false ||
			   CompleteCrew.HasValidCrew() == false ||
			   Player.commander_controls.IsWarping == true ||
			   Player.commander_controls.IsTraveling == true ||
			   CanvasController.IsCombatCanvasActive() == true)
			{
				//disable map
				hologramGameObject.GetComponent<SpriteRenderer>().enabled = false;
            }else
			{
                //turn on map
				hologramGameObject.GetComponent<SpriteRenderer>().enabled = true;
			}
		}

        #endregion

        #region INTERACTION HANDLER

        //map interaction
        public override void interactionOption(int interactionChoice)
        {
            //start warping ship
            if(interactionChoice == 0)
            {
                // Reached from the "View Map" entry, which is index 0 in interactionText.
                SectorSystem.SectorManager.EngageFTL(false);
            }
        }

        #endregion

        #region OBJECT TEXT INFO
		
		//get status description
		public override string GetStatus()
		{
			// Status, user and production are fixed strings, so the map never reports being broken
			// or in use.
			return "ONLINE";
		}
		
		//get crew that is using this object
		public override string GetCrewMemberUse()
		{
			return "NOT USABLE";
		}
		
		//get total production of current object computer
		public override string GetProductionAmount()
		{
			return "N\\A";
		}
		
		#endregion
    }
}
