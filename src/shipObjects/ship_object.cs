/*
 * Base class for ship objects, covering wear, repair, occupancy and repair requests. Each use
 * lowers durability by a small random amount, and a random roll can then mark the object broken.
 * Crew repair skill restores durability, with each ship supply paying for ten repair steps.
 * Occupancy is kept in numbered chair slots holding crew ids, and a repair-request flag is kept in
 * step with the object's icon, its interaction label and the commander ship's repair list.
 * Subclasses set size, slots and type in their constructors and override the virtual hooks for
 * use, clicks, orders and status text.
 */
using System;
using System.Collections.Generic;
using Globals;
using CrewMembers;
using RoomsControls;
using Research;
using CanvasControls;
using Player;
using UnityEngine;
using UnityEngine.UI;

namespace shipObjects
{
	public class ship_object
	{
		/// <summary>
		/// Starts at 110, above the default maxDurability of 100; a completed repair or
		/// RestoreObject later sets it to maxDurability.
		/// </summary>
		private double m_durability = 110;
		/// <summary>
		/// Counts the repair steps left from the last ship supply spent; increaseDurability refills
		/// it to 10 and counts it down.
		/// </summary>
		public int lastRepair;

		public int locationX;
		public int locationY;

		public int roomId;
        public ObjectInteractionViews ObjectViewSelection;
        public GameObject shipGameObject;
		public int roomType;

		public int objectSize = 1;
		public bool inUse;
		public bool isWallObject;
		public bool isUnique;
		public bool broken;
        public uint ConsoleBonus;
        public uint PilotBonus;
        public int userLayerMod;

        public bool IsUniqueLoc;
        public ushort uniqueLoc;
        public room currentRoom;

        public uint itemLevel = 1;
        public string name = string.Empty;
		/// <summary>
		/// Maps chair number to crew id. A slot counts as free whenever its id resolves to no crew
		/// member, and int.MaxValue is the value written to free a slot.
		/// </summary>
		public Dictionary<int, int> currentUsers = new Dictionary<int, int>();
		public int maxUsers = 1;
		public bool repairRequested = false;
        public double maxDurability = 100;
        public List<string> interactionText = new List<string>();
        public bool IsSelectable = true;
        public ObjectList.ObjectTypes objectType = ObjectList.ObjectTypes.STANDARD_WALL_LIGHT;
		public double maxStorage = 1000;
		public double currentStorage;

		public ship_object()
		{

		}

        public double durability
        {
            get
            {
                return m_durability;
            }
            set
            {
                m_durability = value;
            }
        }

        public virtual void finalizeObject() { }
        public virtual void destroyObject() { }
        public virtual void UpdateObjectSound() { }
        public virtual void UpdateObjectSpeed(int gameSpeed) { }
        public virtual void objectClick(GameObject gameObject, room aCurrentRoom) { currentRoom = aCurrentRoom; }
        public virtual void interactionOption(int interactionOption) { }

		public void setGameObject(GameObject newGameObject)
		{
			shipGameObject = newGameObject;
		}

		public GameObject getGameObject()
		{
			return shipGameObject;
		}

		public void setInitialSettings(int aLocX, int aLocY, int aRoomId, int aObjectSize)
		{
			locationX = aLocX;
			locationY = aLocY;
			roomId = aRoomId;
			objectSize = aObjectSize;
		}

		public void setLocation(int aXPos, int aYPos, int aFloor, ObjectList.ObjectTypes objectListObjectType)
		{
			locationX = aXPos;
			locationY = aYPos;

			if(rooms.getRoom(aXPos, aFloor) != null)
			{
				roomId = rooms.getRoom(aXPos, aFloor).id;
                currentRoom = rooms.getRoom(aXPos, aFloor);
			}
            objectType = objectListObjectType;
		}

		public int getLocX()
		{
			return locationX;
		}

		public int getLocY()
		{
			return locationY;
		}

		public int getSize()
		{
			return objectSize;
		}

		public bool isBroken()
		{
			return broken;
		}

        public room getRoom() { return currentRoom; }

		public void setSize(int aSize)
		{
			objectSize = aSize;
		}

		public virtual void useObject()
		{
			if (inUse)
			{
				reduceDurability();
				checkIfBroken();
			}
		}

        public void updateMaximumDurability()
        {
            // Each ShieldGenerator research level above 1 adds 5, so level 3 gives 100 + 5 * 2 =
            // 110.
            maxDurability = 100 + (5 * (ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.ShieldGenerator) - 1));
        }

        public void reduceDurability()
        {
            // The roll is scaled by maxDurability, so a roll of 7 against a maximum of 100 lowers
            // durability by 0.07.
            double reduceAmount = Globals.randomGenerator.randomInteger(6, 9) / maxDurability;
            durability = durability - reduceAmount;
        }

		public bool checkIfBroken()
		{
			// The object breaks when durability is below the roll, so the chance grows with wear.
			// At durability 30, any roll above 30 breaks it; at 60 or more, no roll in range can.
			int randInt = Globals.randomGenerator.randomInteger(1, 60);
			if(durability < randInt)
			{
				broken = true;
				// shipGameObject must be set by this point because it is dereferenced whenever the
				// object breaks; the itemIcon child is optional.
				Transform itemIconTransform = shipGameObject.transform.FindChild("itemIcon");
				if(itemIconTransform != null)
				{
					GameObject itemIcon = itemIconTransform.gameObject;
					itemIcon.GetComponent<SpriteRenderer>().sprite = Globals.GlobalVariables.brokenIcon;
					itemIcon.GetComponent<SpriteRenderer>().enabled = true;
				}
				return true;
			}
			return false;
		}

		public void increaseDurability(double repairSkill)
		{
			// A repair step costs nothing while lastRepair is positive. Once it reaches 0, one
			// ship supply buys 10 more steps, and with no supplies left the call does nothing.
			if(lastRepair <= 0 && Commander.ShipSupplies > 0)
			{
				lastRepair = 10;
				Commander.ShipSupplies--;
			}
			if(lastRepair > 0)
			{
				lastRepair--;
				// With skill 4 and durability 95 of 100, the first step gives 99. The next step
				// caps durability at 100, clears broken, hides the icon and resets the
				// repairRequested flag.
				if(durability + repairSkill >= maxDurability)
				{
					durability = maxDurability;
					broken = false;
					Transform itemIconObject = shipGameObject.transform.FindChild("itemIcon");
					if (itemIconObject != null)
					{
						GameObject itemIcon = shipGameObject.transform.FindChild("itemIcon").gameObject;
						itemIcon.GetComponent<SpriteRenderer>().enabled = false;
					}
					repairRequested = false;
				}
				else
				{
					durability = durability + repairSkill;
				}
			}
		}

		/// <summary>
		/// Takes the first free slot met while enumerating. If every slot is occupied, the crew
		/// member is not added, and inUse is left for the caller to set either way.
		/// </summary>
		public void addUser(LifeForm aLifeForm)
		{
			bool availableChair = false;

			int foundKey = 0;
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember == null)
				{
					availableChair = true;
					foundKey = pair.Key;
					break;
				}
			}

			if(availableChair)
			{
				currentUsers[foundKey] = aLifeForm.MyId;
			}
		}

		/// <summary>
		/// Frees the slot holding this crew member and clears inUse once no occupied slots remain;
		/// a crew member not found in any slot changes nothing.
		/// </summary>
		public void removeUser(LifeForm aLifeForm)
		{
			bool userFound = false;
			int foundKey = 0;
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					if (aLifeForm == crewMember)
					{
						userFound = true;
						foundKey = pair.Key;
					}
				}
			}

			if(userFound)
			{
				currentUsers[foundKey] = int.MaxValue;
				if(getActiveUserCount() == 0)
				{
					inUse = false;
				}
			}
		}

		public LifeForm getFirstUser()
		{
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					return crewMember;
				}
			}
			return null;
		}

		public bool checkUser(LifeForm aLifeForm)
		{
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					if (aLifeForm == crewMember)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Slots are numbered from 1, which lets 0 act as the "no chair" result of getMyChair and
		/// getAvailableChair. Call this only once, since Dictionary.Add throws on a key that is
		/// already present.
		/// </summary>
		public void setMaxUsers(int aMaxValue)
		{
			maxUsers = aMaxValue;
			for(int i = 1; i <= aMaxValue; i++)
			{
				currentUsers.Add(i, Int32.MaxValue);
			}
		}

		public int getMyChair(LifeForm aLifeForm)
		{
			foreach (KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					if (aLifeForm == crewMember)
						return pair.Key;
				}
			}
			return 0;
		}

		public int getAvailableChair()
		{
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember == null)
				{
					return pair.Key;
				}
			}
			return 0;
		}

		/// <summary>
		/// Frees slots 1 to maxUsers without touching inUse.
		/// </summary>
		public void ClearCurrentUsers()
		{
			for(int i = 1; i <= maxUsers; i++)
			{
				currentUsers[i] = int.MaxValue;
			}
		}

		public int getActiveUserCount()
		{
			int count = 0;
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Toggles the request and updates three things to match. The icon shows the maintenance
		/// sprite while a repair is requested, otherwise the broken sprite if the object is broken,
		/// and is otherwise hidden. Option interactionChoice is relabelled, and the object is added
		/// to or removed from the commander ship's repair list once for each command_deck room.
		/// shipGameObject needs an itemIcon child, because its gameObject is read unconditionally.
		/// </summary>
		public void repairRequest(int interactionChoice)
		{
			repairRequested = !repairRequested;
            GameObject itemIcon = shipGameObject.transform.FindChild("itemIcon").gameObject;
            if (repairRequested && itemIcon.GetComponent<SpriteRenderer>() != null)
            {
                itemIcon.GetComponent<SpriteRenderer>().sprite = Globals.GlobalVariables.maintenanceIcon;
                itemIcon.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if(broken && itemIcon.GetComponent<SpriteRenderer>() != null)
            {
                itemIcon.GetComponent<SpriteRenderer>().sprite = Globals.GlobalVariables.brokenIcon;
                itemIcon.GetComponent<SpriteRenderer>().enabled = true;
            }
			else if (itemIcon.GetComponent<SpriteRenderer> () != null) 
			{
				itemIcon.GetComponent<SpriteRenderer> ().enabled = false;
			}
			if(interactionText.Count > interactionChoice)
			{
				if(repairRequested)
				{
					interactionText[interactionChoice] = "Cancel Repair";
				}
				else
				{
					interactionText[interactionChoice] = "Repair";
				}
			}

			foreach(room r in RoomsControls.rooms.currentRooms)
			{
				if(r is command_deck)
				{
					if(repairRequested)
						Player.Commander.commanderShip.addRepairObject(this);
					else
						Player.Commander.commanderShip.removeRepairObject(this);
				}
			}
		}

        public void ResetObjectViewSelection()
        {
            ObjectViewSelection = ObjectInteractionViews.Durability;
        }

        public void repairingObject(double repairSkill)
        {
            increaseDurability(repairSkill);
        }

        /// <summary>
        /// Fills durability to maxDurability. With a request pending, it clears broken first so
        /// that the toggle in repairRequest hides the icon, resets the label to Repair and leaves
        /// the repair list. With only broken set, the icon is hidden directly. Any entry still left
        /// in repairRequests is dropped at the end.
        /// </summary>
        public void RestoreObject()
        {
            durability = maxDurability;
            if (repairRequested)
            {
                broken = false;
                repairRequest(0);
            }
            else if (broken)
            {
                if (shipGameObject != null && shipGameObject.transform.FindChild("itemIcon") != null)
                {
                    GameObject itemIcon = shipGameObject.transform.FindChild("itemIcon").gameObject;
                    if (itemIcon.GetComponent<SpriteRenderer>() != null)
                    {
                        itemIcon.GetComponent<SpriteRenderer>().sprite = Globals.GlobalVariables.brokenIcon;
                        itemIcon.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                broken = false;
            }

            if (Commander.commanderShip.repairRequests.ContainsKey(this))
                Commander.commanderShip.repairRequests.Remove(this);
        }

		/// <summary>
		/// Returns true only when two or more occupants are engaged in the given activity.
		/// </summary>
		public bool checkMultiple(activityTypes.activityType aCurrentActivity)
		{
			int i = 0;
			foreach(KeyValuePair<int, int> pair in currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
				if (crewMember != null)
				{
					if(crewMember.currentActivity == aCurrentActivity)
					{
						i++;
					}
				}
			}
			if(i > 1)
			{
				return true;
			}
			return false;
		}

        public virtual void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId) { }

        /// <summary>
        /// The default hover shows the plain hover cursor and hides any interaction tip; the
        /// medical objects replace this with their own cursor and tooltip.
        /// </summary>
        public virtual void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.hoverCursor, Vector2.zero, CursorMode.Auto);
            CanvasController.HideInteractionTip();
        }

        public virtual void CrewOffObject()
        {
            Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
            CanvasController.HideInteractionTip();
        }

        public virtual string GetStatus() { return "Offline"; }
        public virtual string GetCrewMemberUse() { return "N\\A"; }
        public virtual string GetProductionAmount() { return "N\\A"; }
        public virtual double GetBonus() { return 0; }
	}
}
