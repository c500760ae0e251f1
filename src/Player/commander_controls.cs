/*
 * Static player-side controller holding travel, selection and camera state that the rest of the
 * game reads and writes. Update advances either a warp jump between sectors by the engines' FTL
 * speed or an in-sector trip by the command deck's speed, and on arrival restores the backgrounds
 * and starts an event; SetNewSectorDestination and SetNewTravelDestination arm those two modes.
 * The select and remove methods keep the chosen crew member, fighter, ship object and room in
 * static fields and mark them with spawned pointer objects that are later found again by name. The
 * remaining methods scan the command deck's objects and crew to report flight status and derive
 * dodge, scanner and hit chances, and drive the galaxy-map camera, immediate-mode GUI drawing and
 * screen shake.
 */
using UnityEngine;
using System.Collections.Generic;

using Globals;
using CrewMembers;
using RoomsControls;
using shipObjects;
using shipSelection;
using Combat;
using CanvasControls;
using Map;
using missionTypes;
using Research;
using time;
using Weapons;

namespace Player
{
	public static class commander_controls
    {

		private const float RightMenuOffset = 440f;

		public static bool shipObjectSelected = false;
		public static bool crewMemberSelected = false;
		public static bool fighterSelected = false;

		public static LifeForm selectedCrew;
		public static Fighter selectedFighter;
		public static shipObjects.ship_object selectedShipObject;

		/// <summary>
		/// The two destination setters always set one of these true and the other false, and Update
		/// checks warping first, so only one travel mode advances per call.
		/// </summary>
		public static bool IsWarping = false;
		public static bool IsTraveling = false;

		static GameObject ShipMapLocation;

		static bool enableObjectLabelName = false;

		public static bool IsFlightEnabled = false; //Not Saved
		static string currentRoomName = string.Empty;
		static string currentObjectName = string.Empty;

		public static bool roomSelected = false; //Not Saved
		public static room selectedRoom; //Not Saved

		/// <summary>
		/// TravelDistance counts up from 0 toward MaxTravelDistance; MaxTravelDistance is a whole
		/// number, so a fractional trip length is rounded when stored.
		/// </summary>
		public static double TravelDistance = 0;
		public static uint MaxTravelDistance = 0;

		public static bool showGalaxyMap = false;

		public static bool AutoPilotEnabled = false;

		//For managing Travel Map
		static Vector3 cameraOriginalPosition;
		/// <summary>
		/// Prefab cloned for every selection marker; it is loaded once, when the class is first
		/// used.
		/// </summary>
		private static GameObject SelectionPointer = Resources.Load("battleShip/Crew/Icons/Selection") as GameObject;

		/// <summary>
		/// Map point the ship icon moves toward during in-sector travel, set by
		/// SetNewTravelDestination.
		/// </summary>
		static Vector3 NextTravelMapLocation = new Vector3(0.0f, 0.0f);
		/// <summary>
		/// Update applies this texture and sprite to the far background when a warp finishes, so
		/// they need to be set before arrival.
		/// </summary>
		public static Texture NextTravelLocation = null;
		public static Sprite NextTravelSprite = null;
		/// <summary>
		/// Cached by AlterBackground; Update's warp-arrival loop reads it, so AlterBackground must
		/// have run first, which SetNewSectorDestination does.
		/// </summary>
		private static GameObject farBackground = null;

		public static void Update()
		{
            // Warp progress adds the engines room's FTL speed each call; arrival clears IsWarping,
            // so the arrival block runs once. With the fixed length of 30 and a speed of 4,
            // arrival comes on the eighth call at 32.
            if (IsWarping && MaxTravelDistance >= TravelDistance)
			{
				TravelDistance += ((engines)rooms.getRoom(rooms.getRoomEnginesID())).GetFTLDriveSpeed();

				if (TravelDistance >= MaxTravelDistance)
				{
					GalaxyMap.ArriveAtSelection();
					IsWarping = false;
					
					// The hyperdrive particles are quieted by zeroing their start speed and
					// stopping their sound.
					var hyberDriveSystem = GameObject.Find("Hyperdrive System").GetComponent<ParticleSystem>();
					hyberDriveSystem.GetComponent<Renderer>().sortingLayerName = "ShipParticleEffects";
					hyberDriveSystem.startSpeed = 0;
					hyberDriveSystem.gameObject.GetComponent<HyperdriveScript>().StopSfx();

					var farBackground2D = GameObject.Find("FarBackground").GetComponent<Renderer>();
					farBackground2D.material.mainTexture = NextTravelLocation;
					//Apply Image to stars
					foreach (Transform child in farBackground.gameObject.transform)
					{
						child.gameObject.GetComponent<SpriteRenderer>().sprite = NextTravelSprite;
					}
					// Re-enables the foreground layers and star sprites that
					// SetNewSectorDestination hid when the warp began.
					AlterBackground(true);
					SectorSystem.SectorManager.ResetLocations();
					
					//Check if destination is earth to trigger end game
					if (SectorSystem.SectorManager.IsAtEarth())
					{
						// Reaching Earth replaces the normal event; otherwise an event starts with
						// false, while in-sector arrival below passes true.
						SectorSystem.SectorManager.ArriveEarth();
					}
					else
					{
						EventGameSystem.EventManager.StartEvent(false);
						CanvasController.EventManagerPlaySound();
					}
				}
			}
            else if (IsTraveling && MaxTravelDistance >= TravelDistance)
            {
				// In-sector travel uses the command deck's speed both for the distance counter and
				// for moving the map icon.
				double travelSpeed = ((command_deck)rooms.getRoom(rooms.getRoomCommandDeckID())).GetTravelSpeed();
                TravelDistance += travelSpeed;
				UpdateShipLocation(travelSpeed);
                if (TravelDistance >= MaxTravelDistance)
                {
                    IsTraveling = false;
					EventGameSystem.EventManager.StartEvent(true);

                    CanvasController.EventManagerPlaySound();
                }
            }
			// Refreshed on every call after travel; GetFlightStatusText and
			// GetFlightStatusOnlineCheck read this cached value rather than querying the rooms.
			AutoPilotEnabled = rooms.IsAutoPilotEnabled();
		}

		private static void UpdateShipLocation(double travelSpeed)
		{
			// The icon is looked up by name only when none was passed in; if the scene has none,
			// the move is skipped.
			if (ShipMapLocation == null)
			{
				ShipMapLocation = GameObject.Find("ShipLocation");
			}

			if (ShipMapLocation != null)
			{
				Vector3 currentPosition = ShipMapLocation.transform.position;

				// Check X coordinate
				if (currentPosition.x != NextTravelMapLocation.x)
				{
					// Each axis steps by three times the travel speed and snaps to the target
					// instead of overshooting: from x = 0 toward 10 at speed 2, the steps go 6,
					// then 10 rather than 12.
					if (currentPosition.x < NextTravelMapLocation.x)
					{
						if (currentPosition.x + travelSpeed * 3 > NextTravelMapLocation.x)
						{
							currentPosition.x = NextTravelMapLocation.x;
						}
						else
						{
							currentPosition.x += System.Convert.ToSingle(travelSpeed) * 3;
						}
					}
					else if (currentPosition.x - travelSpeed * 3 < NextTravelMapLocation.x)
					{
						currentPosition.x = NextTravelMapLocation.x;
					}
					else
					{
						currentPosition.x -= System.Convert.ToSingle(travelSpeed) * 3;
					}
				}


				// y moves independently of x, so a diagonal trip can finish one axis before the
				// other; z is never changed.
				if (currentPosition.y != NextTravelMapLocation.y)
				{
					if (currentPosition.y < NextTravelMapLocation.y)
					{
						if (currentPosition.y + travelSpeed * 3 > NextTravelMapLocation.y)
						{
							currentPosition.y = NextTravelMapLocation.y;
						}
						else
						{
							currentPosition.y += System.Convert.ToSingle(travelSpeed) * 3;
						}
					}
					else if (currentPosition.y - travelSpeed * 3 < NextTravelMapLocation.y)
					{
						currentPosition.y = NextTravelMapLocation.y;
					}
					else
					{
						currentPosition.y -= System.Convert.ToSingle(travelSpeed) * 3;
					}
				}

				// Vector3 is a copy, so the new position has to be assigned back to the transform.
				ShipMapLocation.transform.position = currentPosition;
			}
		}

        /// <summary>
        /// Warp jumps always have a fixed length of 30 distance units; hiding the backgrounds here
        /// also caches farBackground for Update's arrival step.
        /// </summary>
        public static void SetNewSectorDestination()
		{
			IsWarping = true;
            IsTraveling = false;
			MaxTravelDistance = 30;
			TravelDistance = 0;
			AlterBackground(false);
		}

        /// <summary>
        /// Convert.ToUInt32 rounds the float, so 12.6 becomes 13, and a negative distance throws
        /// OverflowException.
        /// </summary>
        public static void SetNewTravelDestination(GameObject shipMapLocation, Vector3 travelLocation, float travelDistance)
        {
			ShipMapLocation = shipMapLocation;

            IsWarping = false;
            IsTraveling = true;
			MaxTravelDistance = System.Convert.ToUInt32(travelDistance);
            TravelDistance = 0;
			NextTravelMapLocation = travelLocation;
			AlterBackground(true);
		}

		/// <summary>
		/// Foreground, MidBackground and the FarBackground star sprites follow the flag, but the
		/// FarBackground mesh renderer is turned off in both cases; all three named objects must
		/// exist.
		/// </summary>
		static void AlterBackground(bool enableMeshRenderer)
		{
			GameObject.Find("Foreground").GetComponent<MeshRenderer>().enabled = enableMeshRenderer;
			GameObject.Find("MidBackground").GetComponent<MeshRenderer>().enabled = enableMeshRenderer;

			farBackground = GameObject.Find("FarBackground");
			farBackground.GetComponent<MeshRenderer>().enabled = false;
			//Apply Image to stars
			foreach (Transform child in farBackground.gameObject.transform)
			{
				child.gameObject.GetComponent<SpriteRenderer>().enabled = enableMeshRenderer;
			}
		}

		/// <summary>
		/// Scans the command deck once. Any in-use flight stick counts as in use, and the autopilot
		/// line reflects AutoPilotEnabled from the last Update, not this scan. The cast throws if
		/// the command-deck room is not a command_deck.
		/// </summary>
		public static string GetFlightStatusText()
		{
			string statusMessage = string.Empty;
			bool foundFlightStick = false;
			bool foundFlightStickInUse = false;
			bool foundAutoPilot = false;

			room room = rooms.getRoom(rooms.getRoomCommandDeckID());
			if (room != null)
			{
				command_deck deck = (command_deck)room;
				List<ship_object> objects = deck.currentRoomObjects;

				foreach (ship_object obj in objects)
				{
					if (obj is flight_stick)
					{
						foundFlightStick = true;

						if (obj.inUse) { foundFlightStickInUse = true; }
					}
					else if (obj is auto_pilot)
					{
						foundAutoPilot = true;
					}
				}

			}
			if (!foundFlightStick)
			{
				statusMessage = "Flight Stick Missing";
			}
			else
			{
				statusMessage = foundFlightStickInUse ? "Flight Stick In Use" : "Flight Stick Empty";
			}
			if (!foundAutoPilot)
			{
				statusMessage += "\nAutopilot system Missing";
			}
			else
			{
				statusMessage += AutoPilotEnabled ? "\nAutopilot Enabled" : "\nAutopilot Disabled";
			}
			return statusMessage;
		}

		/// <summary>
		/// Flight counts as online when a flight stick on the command deck is in use or autopilot
		/// is on; without a command deck it is offline even if autopilot is enabled.
		/// </summary>
		public static bool GetFlightStatusOnlineCheck()
		{
			bool foundFlightStickInUse = false;

			command_deck deck = (command_deck)rooms.getRoom(rooms.getRoomCommandDeckID());
			if (deck == null) { return false; }
			List<ship_object> objects = deck.currentRoomObjects;

			foreach (ship_object obj in objects)
			{
				if (obj is flight_stick && obj.inUse) { foundFlightStickInUse = true; }
			}

			return (foundFlightStickInUse || AutoPilotEnabled) ? true : false;
		}


		/// <summary>
		/// The galaxy map replaces the normal overlay; otherwise the hover label and mission
		/// statuses are drawn.
		/// </summary>
		public static void drawCommanderControls()
		{
			if (showGalaxyMap)
			{
				DrawGalaxyMapScreen();
			}
			else
			{
				if (enableObjectLabelName) { drawObjectLabel(); }
				missions.drawMissionStatuses();
			}
		}

		/// <summary>
		/// Toggle: the first call saves the camera position and moves the camera to the galaxy-map
		/// spot, and the next call restores it. showJumpMap flips the same flag with a spot 20
		/// units lower, so calling either one while the map is shown closes it.
		/// </summary>
		public static void showMap()
		{
			showGalaxyMap = !showGalaxyMap;
			if (showGalaxyMap)
			{
				cameraOriginalPosition = Camera.main.transform.position;
				Camera.main.transform.position = new Vector3(-1000, -1000, -10);
			}
			else
			{
				Camera.main.transform.position = cameraOriginalPosition;
			}
		}

		public static void showJumpMap()
		{
			showGalaxyMap = !showGalaxyMap;
			if (showGalaxyMap)
			{
				cameraOriginalPosition = Camera.main.transform.position;
				Camera.main.transform.position = new Vector3(-1000, -1020, -10);
			}
			else
			{
				Camera.main.transform.position = cameraOriginalPosition;
			}
		}

		/// <summary>
		/// Uses immediate-mode GUI calls, so it only draws when called during a GUI event; the
		/// bottom fifth of the screen is blacked out as a button bar.
		/// </summary>
		private static void DrawGalaxyMapScreen()
        {
			//Create Black Screen to hide negative map
			GUI.DrawTexture(new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height), GlobalVariables.emptyBlackTexture);

			// Return restores the camera just as a second showMap call would.
			if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Return"))
			{
				Camera.main.transform.position = cameraOriginalPosition;
				showGalaxyMap = !showGalaxyMap;
			}

			if (missions.creatingMission)
			{
				GUI.Label(new Rect(0, Screen.height * 0.85f, Screen.width, Screen.height * 0.03f), "Click on map to create Nav Points");
				// The TextField's maximum length caps mission names at 20 characters.
				missions.newMission.missionName = GUI.TextField(new Rect(0, Screen.height * 0.8f, Screen.width * 0.30f, Screen.height * 0.05f), missions.newMission.missionName, 20);

				missions.drawMissionCreation();

				if (GUI.Button(new Rect(Screen.width * 0.30f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Save"))
				{
					missions.saveMissionCreation();
				}

				if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Cancel"))
				{
					missions.cancelMissionCreation();
				}

			}
			else
			{
				if (GUI.Button(new Rect(0, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Create Scout Mission"))
				{
					missions.creatingMission = true;
					missions.newMission = new scout_mission();
				}

				// GUI.enabled greys out the next button when there are no missions in that list;
				// it is reset to true at the end so later GUI drawing is not left disabled.
				GUI.enabled = missions.createdMissions.Count > 0;

				if (GUI.Button(new Rect(Screen.width * 0.15f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Unassigned Mission"))
				{
				}

				GUI.enabled = missions.assignedMissions.Count > 0;

				if (GUI.Button(new Rect(Screen.width * 0.30f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.03f), "Assigned Mission"))
				{
				}
				GUI.enabled = true;
			}
		}

        public static void drawCommanderObjects()
		{
			if (enableObjectLabelName) { drawObjectLabel(); }
		}

		/// <summary>
		/// The overload taking a room type looks the name up in rooms; the other sets it directly.
		/// </summary>
		public static void enableRoomLabel(int aRoomType)
		{
			currentRoomName = rooms.getRoomName(aRoomType);
		}

		public static void enableRoomLabel(string roomName)
		{
			currentRoomName = roomName;
		}

		public static void disableRoomLabel()
		{
			currentRoomName = string.Empty;
		}

		static void drawRoomLabel()
		{
		}

		public static void drawObjectLabel()
		{
			// Input measures y from the bottom while GUI measures from the top, hence
			// Screen.height minus y; the extra 25 pixels put the label above the cursor.
			GUI.Label(new Rect(Input.mousePosition.x, Screen.height - (Input.mousePosition.y + 25), 200, 100), currentObjectName);
		}

		public static bool checkEnabledObjectLabelName()
		{
			return enableObjectLabelName;
		}

		public static bool IsInCombat()
		{
			return CanvasController.IsCombatCanvasEnabled();
		}

		/// <summary>
		/// Picking the already selected fighter deselects it. Otherwise crew and fighter selections
		/// are cleared first, so only one Selection marker is meant to exist.
		/// </summary>
		public static void SelectFighterObject(Fighter shipFighter)
		{
			if (selectedFighter == shipFighter)
			{
				removeSelectedCrewMember();
				return;
			}

			removeSelectedCrewMember();
			SelectCrewObjectSelection(shipFighter.shipObject);
			selectedFighter = shipFighter;
			crewMemberSelected = false;
			fighterSelected = true;
		}


		/// <summary>
		/// Same toggle pattern for ship objects, using the ObjectSelection marker; clearing here
		/// also drops any selected room.
		/// </summary>
		public static void selectShipObject(shipObjects.ship_object shipObject)
		{
			if (selectedShipObject == shipObject)
			{
				RemoveSelectedShipObject();
				return;
			}
			RemoveSelectedShipObject();
			SelectShipObjectSelection(shipObject.getGameObject());
			selectedShipObject = shipObject;
			shipObjectSelected = true;
			fighterSelected = false;

		}

		/// <summary>
		/// Removes 5 durability from the selected ship object; nothing happens when none is
		/// selected.
		/// </summary>
		public static void RemoveDurablity()
		{
			if (selectedShipObject != null)
			{
				selectedShipObject.durability = selectedShipObject.durability - 5;
			}
		}

		public static void RemoveSelections()
		{
			RemoveSelectedShipObject();
			removeSelectedCrewMember();
		}

		/// <summary>
		/// Cycles the crew selection with wraparound: with 4 members and member 3 selected, forward
		/// picks member 0, and backward from member 0 picks member 3. With no selection, or one no
		/// longer in the list (IndexOf gives -1), forward picks member 1 or member 0 respectively,
		/// and backward picks the last member.
		/// </summary>
		public static void AutoSelectCrewMember(bool isBackwardMove)
		{
			if (CompleteCrew.currentCrew.Count > 0)
			{
				int memberIndex = 0;
				if (selectedCrew != null)
				{
					memberIndex = CompleteCrew.currentCrew.IndexOf(selectedCrew);
				}

				removeSelectedCrewMember();
				LifeForm selectMember;
				if (isBackwardMove)
				{
					selectMember = (memberIndex - 1) < 0 ? CompleteCrew.currentCrew[CompleteCrew.currentCrew.Count - 1] : CompleteCrew.currentCrew[memberIndex - 1];
				}
				else
				{
					selectMember = (memberIndex + 1) == CompleteCrew.currentCrew.Count ? CompleteCrew.currentCrew[0] : CompleteCrew.currentCrew[memberIndex + 1];
				}
				SelectCrewObjectSelection(selectMember.currentAnimation.getMyGameObject());
				selectedCrew = selectMember;
				crewMemberSelected = true;
			}
		}

		public static void selectCrewMember(LifeForm aCrewMember)
		{
			if (selectedCrew == aCrewMember)
			{
				removeSelectedCrewMember();
				return;
			}

			removeSelectedCrewMember();
			SelectCrewObjectSelection(aCrewMember.currentAnimation.getMyGameObject());
			selectedCrew = aCrewMember;
			crewMemberSelected = true;
		}

		/// <summary>
		/// Clones the pointer under the target and hands the target to its SelectionScript; after
		/// parenting, the world position is set to (0,0,0).
		/// </summary>
		static void SelectShipObjectSelection(GameObject selectedGameObject)
		{
			Vector3 offset = new Vector3(0, 0);
			GameObject newObject = Object.Instantiate(SelectionPointer, selectedGameObject.transform.position, Quaternion.identity) as GameObject;
			newObject.name = "ObjectSelection";
			newObject.transform.parent = selectedGameObject.transform;
			newObject.transform.position = offset;
			newObject.GetComponent<SelectionScript>().ParentObject = selectedGameObject;
		}

		/// <summary>
		/// The crew variant skips a null target and keeps the clone inactive while it is parented
		/// and configured, activating it only after ParentObject is set.
		/// </summary>
		static void SelectCrewObjectSelection(GameObject selectedGameObject)
		{
			if (selectedGameObject != null)
			{
				Vector3 offset = new Vector3(0, 0);
				GameObject newObject = Object.Instantiate(SelectionPointer, selectedGameObject.transform.position, Quaternion.identity) as GameObject;
				newObject.SetActive(false);
				newObject.name = "Selection";
				newObject.transform.parent = selectedGameObject.transform;
				newObject.transform.position = offset;
				newObject.GetComponent<SelectionScript>().ParentObject = selectedGameObject;
				newObject.SetActive(true);
			}
		}

		/// <summary>
		/// The marker is found by name, so each call destroys at most one active object called
		/// Selection; GameObject.Find does not see inactive objects.
		/// </summary>
		public static void removeSelectedCrewMember()
		{
			selectedCrew = null;
			selectedFighter = null;
			crewMemberSelected = false;
			fighterSelected = false;

			GameObject moveNode = GameObject.Find("Selection");
			if (moveNode != null)
			{
				Object.Destroy(moveNode);
			}
		}

		public static void RemoveSelectedShipObject()
		{
			selectedShipObject = null;
			selectedRoom = null;

			shipObjectSelected = false;
			roomSelected = false;

			GameObject objectSelectionNode = GameObject.Find("ObjectSelection");
			if (objectSelectionNode != null)
			{
				Object.Destroy(objectSelectionNode);
			}
		}

		/// <summary>
		/// Clears the same state and ObjectSelection marker as RemoveSelectedShipObject.
		/// </summary>
		public static void RemoveSelectedRoom()
		{
			selectedShipObject = null;
			selectedRoom = null;

			shipObjectSelected = false;
			roomSelected = false;
			GameObject objectSelectionNode = GameObject.Find("ObjectSelection");
			if (objectSelectionNode != null)
			{
				Object.Destroy(objectSelectionNode);
			}
		}

		//Travel
		public static double GetTravelSpeed()
		{
			// Gives 0 when the command-deck room is missing or is not a command_deck.
			command_deck deck = rooms.getRoom(rooms.getRoomCommandDeckID()) as command_deck;
			if (deck != null)
			{
				return deck.GetTravelSpeed();
			}
			return 0;
		}

		/// <summary>
		/// Toggle; selecting a room also drops any selected ship object and its marker.
		/// </summary>
		public static void selectRoom(room aRoom)
		{
			if (selectedRoom == aRoom)
			{
				RemoveSelectedRoom();
			}
			else
			{
				RemoveSelectedRoom();
				selectedRoom = aRoom;
			}
		}

		/// <summary>
		/// Each crew member flying a flight stick adds piloting skill times morale/100 times a perk
		/// multiplier. For example, piloting 40 and morale 80 with WorkingIntelligently, plus
		/// LeadByExample while IsOtherCrewOnObjects is true, gives 40 × 0.8 × 1.5 = 48.
		/// </summary>
		public static int GetShipDodgeChance()
		{
			command_deck deck = rooms.getRoom(rooms.getRoomCommandDeckID()) as command_deck;
			int shipDodgeChance = 0;
			if (deck != null)
			{
				foreach (ship_object ship_objectActive in deck.currentRoomObjects)
				{
					if (ship_objectActive is flight_stick && ship_objectActive.currentUsers != null)
					{
						foreach (KeyValuePair<int, int> user in ship_objectActive.currentUsers)
						{
							LifeForm tempLife = CompleteCrew.GetCrewMember(user.Value);
							if (tempLife != null && tempLife.currentSkills != null && tempLife.currentActivity == activityTypes.activityType.USING_FLIGHT_CONSOLE)
							{
								double additionalPerkBonus = tempLife.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1;
								additionalPerkBonus += deck.IsOtherCrewOnObjects(ship_objectActive) && tempLife.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;
								additionalPerkBonus -= deck.IsOtherCrewOnObjects(ship_objectActive) && tempLife.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

								shipDodgeChance += System.Convert.ToInt32(tempLife.currentSkills[Stats.Skills.PILOTING] * ((tempLife.GetMorale() / 100d) * (additionalPerkBonus)));
							}
						}
					}
				}
			}
			// Active evasive maneuvers add the ship's flat evasive dodge bonus.
			if (Commander.commanderShip.IsEvasiveManeuverActivated())
			{
				shipDodgeChance += Commander.commanderShip.GetEvasiveDodge();
			}

			// PilotBonus from every object in every room is added only when the chance is already
			// positive, so a ship with no effective pilot and no evasive bonus stays at 0 whatever
			// it carries.
			uint totalBonus = 0;
			foreach (room myRoom in rooms.currentRooms)
			{
				foreach (ship_object objInRoom in myRoom.currentRoomObjects)
				{
					totalBonus += objInRoom.PilotBonus;
				}
			}

			if (shipDodgeChance > 0)
			{
				return shipDodgeChance + System.Convert.ToInt32(totalBonus);
			}
			else
			{
				return shipDodgeChance;
			}
		}

		/// <summary>
		/// Shake state: BeginShake captures the camera pose and starts intensity at 0.05, falling
		/// by 0.01 per update, so a shake lasts roughly five updates.
		/// </summary>
		private static Vector3 originPosition;
		private static Quaternion originRotation;
		private static float shake_decay = 0.00f;
		private static float shake_intensity = 0.00f;
		private static Quaternion normalScreenRotation = new Quaternion(0f, 0f, 0f, 0f);
		public static void ShakeSystemUpdate()
		{
			// Shaking pauses while game speed is 0; the else branch resets only the rotation,
			// leaving the position where the last shake step put it.
			if (shake_intensity > 0 && gameTime.getGameSpeed() > 0)
			{
				// Position jitters inside a sphere of radius shake_intensity around the saved
				// origin, and each rotation component shifts by up to a fifth of that.
				Camera.main.transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
				Camera.main.transform.rotation = new Quaternion(
				originRotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
				originRotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f);
				shake_intensity -= shake_decay;
			}
			else
			{
				Camera.main.transform.rotation = normalScreenRotation;
			}
		}

		public static void BeginShake()
		{
			// Does nothing while screen shake is turned off in the global settings.
			if (GlobalVariables.screenShakeEnabled)
			{
				originPosition = Camera.main.transform.position;
				originRotation = Camera.main.transform.rotation;
				shake_intensity = 0.05f;
				shake_decay = 0.01f;
			}
		}

		/// <summary>
		/// Each scanning monitor on the command deck adds 3, so two monitors give 6.
		/// </summary>
		public static int GetScannerBonusFromMonitors()
		{
			command_deck deck = rooms.getRoom(rooms.getRoomCommandDeckID()) as command_deck;
			int scannerBonus = 0;
			if (deck != null)
			{
				foreach (ship_object ship_objectActive in deck.currentRoomObjects)
				{
					if (ship_objectActive is scanning_monitor)
					{
						scannerBonus += 3;
					}
				}
			}
			return scannerBonus;
		}

		/// <summary>
		/// Hit chance against the current enemy: 100 minus the enemy's dodge, plus the targeting
		/// skill of crew at weapon consoles and 3 per targeting monitor, clamped to 0–100. It is 0
		/// when there is no enemy.
		/// </summary>
		public static uint GetAttackPercentInt()
		{
			if (CombatManager.enemyBattleship != null)
			{
				command_deck deck = rooms.getRoom(rooms.getRoomCommandDeckID()) as command_deck;
				int shipAttackChance = 0;
				if (deck != null)
				{
					foreach (ship_object ship_objectActive in deck.currentRoomObjects)
					{
						if (ship_objectActive is weapon_console)
						{
							if (ship_objectActive.currentUsers != null)
							{
								foreach (KeyValuePair<int, int> user in ship_objectActive.currentUsers)
								{
									LifeForm tempLife = CompleteCrew.GetCrewMember(user.Value);
									if (tempLife != null && tempLife.currentSkills != null && tempLife.currentActivity == activityTypes.activityType.USING_WEAPON_CONSOLE)
									{
										shipAttackChance += System.Convert.ToInt32(tempLife.currentSkills[Stats.Skills.TARGETING]);
									}
								}
							}
						}
						else if (ship_objectActive is targeting_monitor)
						{
							shipAttackChance += 3;
						}
					}
				}

				int evadeChance = System.Convert.ToInt32(CombatManager.enemyBattleship.GetDodgeChance());

				if (Commander.commanderShip.IsEvasiveManeuverActivated())
				{
					// Evasive maneuvers also make the player's own shots harder, adding 50 minus a
					// third of the research level (integer division). With enemy dodge 20, level
					// 9, targeting 30 and one monitor: 100 − (20 + 47) + 33 = 66.
					int researchBonusLevel = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.EvasiveManeuvers);
					evadeChance += 50 - (researchBonusLevel / 3);
				}

				int accurracy = 100 - evadeChance + shipAttackChance;

				if (accurracy < 0)
				{
					accurracy = 0;
				}
				else if (accurracy > 100)
				{
					accurracy = 100;
				}
				return System.Convert.ToUInt32(accurracy);
			}
			return 0;
		}
	
	}
}
