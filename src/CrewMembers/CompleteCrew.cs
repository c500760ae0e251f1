/*
 * Keeps the ship's crew roster as shared static state: pools of hireable flight crew, mechanics
 * and pilots, the hired crew in currentCrew, and the dead in deadCrew. initializeRecruits has to
 * run before AddAdditionalRecruits or LoadCrewMembers, because it fills the name arrays they draw
 * from. addRecruit moves a recruit into currentCrew, giving it a free id and spawning its
 * GameObject through placeCrewMember. removeRecruit and ReturnCrewToAvailableList send crew back
 * to the pools, update advances each member and drops the dead from currentCrew, and
 * SaveCrewMembers and LoadCrewMembers persist the roster under ES2 tags. The small activity
 * classes bundle an activity type, a room, a crew category and assigned crew ids, and FlightCrew
 * rolls a new recruit's skills and attributes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CrewMembers
{
    /// <summary>
    /// Console-steering activity and the only class here that sets crewType to 2. Both constructors
    /// set Name to "STEER", so the label is the same however the object is built.
    /// </summary>
    public class flightConsoles : activity
    {
        public flightConsoles(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            // Each parameterised activity constructor in this file follows the same steps: store
            // the activity type and room, then record the crew member's MyId (not the object) in
            // assignedLifeForms when one is given. A null aLifeForm leaves the activity with no
            // assignee.
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            // Category 2 is used only by this class; the maintenance activities use 1, and guard
            // duty, healing and weapons use 0.
            crewType = 2;
            Name = "STEER";
        }

        public flightConsoles()
        {
            Name = "STEER";
        }
    }

    /// <summary>
    /// Handles relaxation/"free time" activity.
    /// </summary>
    public class freeTime : activity
    {
        /// <summary>
        /// Unlike the other parameterised constructors, this one sets no crewType and no Name.
        /// removeCrewSchedule builds one of these to blank out a shift.
        /// </summary>
        public freeTime(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
        }

        /// <summary>
        /// Leaves every field at its base-class default, including Name.
        /// </summary>
        public freeTime()
        {
        }
    }

    /// <summary>
    ///  Handles guard duty activity.
    /// </summary>
    public class guardDuty : activity
    {
        /// <summary>
        /// Guard duty has only this constructor, so an instance always gets type, room and crewType
        /// 0. It never receives a Name here.
        /// </summary>
        public guardDuty(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 0;
        }
    }

    public class healing : activity
    {
        /// <summary>
        /// Name stays unset on this path; only the parameterless constructor below assigns "MEDIC".
        /// </summary>
        public healing(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 0;
        }

        public healing()
        {
            Name = "MEDIC";
        }
    }

    public class maintain_engines : activity
    {
        /// <summary>
        /// Engine maintenance falls in crew category 1, the same as ship maintenance and object
        /// repair. As with healing, Name is assigned only by the parameterless constructor.
        /// </summary>
        public maintain_engines(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 1;
        }

        public maintain_engines()
        {
            Name = "MAINTENANCE";
        }
    }
    public class maintain_ships : activity
    {
        /// <summary>
        /// Shares category 1 with the other maintenance activities. The "SHIP REP" label comes only
        /// from the parameterless constructor.
        /// </summary>
        public maintain_ships(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 1;
        }

        public maintain_ships()
        {
            Name = "SHIP REP";
        }
    }

    public class performShipMaintenance : activity
    {
        /// <summary>
        /// Category 1 as well. This path sets no Name, so the label below applies only to objects
        /// made with the parameterless constructor.
        /// </summary>
        public performShipMaintenance(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 1;
        }

        public performShipMaintenance()
        {
            Name = "REPAIR OBJ\t";
        }
    }

    /// <summary>
    /// Weapon console activity, crew category 0. Both constructors set Name to "WEAPONS".
    /// </summary>
    public class weaponConsoles : activity
    {
        public weaponConsoles(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
        {
            type = aType;
            roomId = aRoomId;
            if (aLifeForm != null)
            {
                assignedLifeForms.Add(aLifeForm.MyId);
            }
            crewType = 0;
            Name = "WEAPONS";
        }

        public weaponConsoles()
        {
            Name = "WEAPONS";
        }
    }

    /// <summary>
    /// Static holder for every list and counter the crew code shares. All members are static, so
    /// any screen that reads or changes these lists sees the same roster.
    /// </summary>
    public static class CompleteCrew
    {

        /// <summary>
        /// Cap on currentCrew.Count that addRecruit checks before hiring. It starts at 0, so nobody
        /// can be hired until increaseCrewSize raises it.
        /// </summary>
        public static int maxCrewSize = 0;
        /// <summary>
        /// Hireable pools, one per crew type. initializeRecruits and AddAdditionalRecruits fill
        /// them, and removeRecruit and ReturnCrewToAvailableList put former crew back into them.
        /// </summary>
        public static List<FlightCrew> availableFlightCrew = new List<FlightCrew>();
        public static List<Mechanic> availableMechanics = new List<Mechanic>();
        public static List<Pilot> availablePilots = new List<Pilot>();
        public static LifeForm SelectedCrewInCrewManagement = null;

        /// <summary>
        /// Hired crew. update moves members whose IsAlive is false into deadCrew and then removes
        /// them from this list, and deadCrew never holds the same member twice.
        /// </summary>
        public static List<LifeForm> currentCrew = new List<LifeForm>();
        public static List<LifeForm> deadCrew = new List<LifeForm>();

        // PERKS & ISSUES
        public static Sprite[] CrewPerksAndIssues = null;
        /// <summary>
        /// Sprite sheets keyed by sprite index. Index ranges are 0–16 for flight crew, 0–17 for
        /// mechanics and 0–10 for pilots, matching the bounds passed to createSpriteId.
        /// </summary>
        public static Dictionary<int, Sprite[]> flightCrewSprites = new Dictionary<int, Sprite[]>();
        public static Dictionary<int, Sprite[]> mechanicSprites = new Dictionary<int, Sprite[]>();
        public static Dictionary<int, Sprite[]> pilotSprites = new Dictionary<int, Sprite[]>();

        /// <summary>
        /// Loads the name lists and sprite sheets, then adds ten new recruits of each type to the
        /// existing pools without clearing them first.
        /// </summary>
        public static void initializeRecruits(int aCommanderLevel)
        {
            // PERKS & ISSUES
            CrewPerksAndIssues = Resources.LoadAll<Sprite>("UI/Recruitment/CrewPerksAndIssues");

            ResourceRequest maleNameRequest = Resources.LoadAsync<TextAsset>("battleShip/Crew/male_first_name");
            TextAsset maleFirstName = maleNameRequest.asset as TextAsset;
            TextAsset lastName = (TextAsset)Resources.Load("battleShip/Crew/last_name", typeof(TextAsset));
            ResourceRequest femaleNameRequest = Resources.LoadAsync<TextAsset>("battleShip/Crew/female_first_name");
            TextAsset femaleFirstName = femaleNameRequest.asset as TextAsset;

            // "\n"[0] is the newline character, so each line of a name file becomes one entry.
            // Only the female first names are then run through ProperCase.
            maleFirstNameLines = maleFirstName.text.Split("\n"[0]);
            femaleFirstNameLines = femaleFirstName.text.Split("\n"[0]);
            for (int i = 0; i < femaleFirstNameLines.Length; i++)
            {
                femaleFirstNameLines[i] = ProperCase(femaleFirstNameLines[i]);
            }
            lastNameLines = lastName.text.Split("\n"[0]);
            // The sheets are loaded only on the first call. Dictionary.Add throws on a key that
            // already exists, and ClearCrewMembersForNewGame calls this method again.
            if (flightCrewSprites.Count == 0)
            {
                for (int i = 0; i < 17; i++)
                {
                    flightCrewSprites.Add(i, Resources.LoadAll<Sprite>("battleShip/Crew/SpriteSheets/FlightCrew_" + i));
                }
                for (int i = 0; i < 18; i++)
                {
                    mechanicSprites.Add(i, Resources.LoadAll<Sprite>("battleShip/Crew/SpriteSheets/Mechanic_" + i));
                }
                for (int i = 0; i < 11; i++)
                {
                    pilotSprites.Add(i, Resources.LoadAll<Sprite>("battleShip/Crew/SpriteSheets/Pilot_" + i));
                }
            }

            // Each pass rolls one recruit of each type at the commander's level, with independent
            // random names and sprite ids. FlightCrew picks the male or female first name from the
            // sprite id.
            for (int i = 0; i < 10; i++)
            {
                availableFlightCrew.Add(new FlightCrew(aCommanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(17)));
                availableMechanics.Add(new Mechanic(aCommanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(18)));
                availablePilots.Add(new Pilot(aCommanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(11)));
            }
        }

        /// <summary>
        /// Lower-cases the whole string and then title-cases it in the current culture, so "MARY
        /// ANN" becomes "Mary Ann". Null or empty input returns an empty string.
        /// </summary>
        private static string ProperCase(string stringToFormat)
        {
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;
            if (string.IsNullOrEmpty(stringToFormat))
            {
                return string.Empty;
            }
            return textInfo.ToTitleCase(stringToFormat.ToLower());
        }

        // Add a few more crew to the available list.
        public static void AddAdditionalRecruits(int aCommanderLevel)
        {
            // Reloads the male first names and last names locally. Female names come from
            // femaleFirstNameLines, which stays null until initializeRecruits has run.
            TextAsset maleFirstName = (TextAsset)Resources.Load("battleShip/Crew/male_first_name", typeof(TextAsset));
            TextAsset lastName = (TextAsset)Resources.Load("battleShip/Crew/last_name", typeof(TextAsset));
            string[] maleLines = maleFirstName.text.Split("\n"[0]);
            string[] lastNames = lastName.text.Split("\n"[0]);

            // Each pool is topped up to a target that grows with commander level: 6 + level flight
            // crew, 3 + level mechanics, 2 + level pilots. At level 2 with 5 flight crew, 3 are
            // added to reach 8. Pools already at or above their target are left alone.
            if (availableFlightCrew.Count < 6 + aCommanderLevel)
            {
                for (int i = availableFlightCrew.Count; i < 6 + aCommanderLevel; i++)
                {
                    availableFlightCrew.Add(new FlightCrew(aCommanderLevel, createRandomName(maleLines), createRandomName(femaleFirstNameLines), createRandomName(lastNames), createSpriteId(17)));
                }
            }
            if (availableMechanics.Count < 3 + aCommanderLevel)
            {
                for (int i = availableMechanics.Count; i < 3 + aCommanderLevel; i++)
                {
                    availableMechanics.Add(new Mechanic(aCommanderLevel, createRandomName(maleLines), createRandomName(femaleFirstNameLines), createRandomName(lastNames), createSpriteId(18)));
                }
            }
            if (availablePilots.Count < 2 + aCommanderLevel)
            {
                for (int i = availablePilots.Count; i < 2 + aCommanderLevel; i++)
                {
                    availablePilots.Add(new Pilot(aCommanderLevel, createRandomName(maleLines), createRandomName(femaleFirstNameLines), createRandomName(lastNames), createSpriteId(11)));
                }
            }
        }

        public static void increaseCrewSize(int aCrewIncrease)
        {
            // Raises the addRecruit cap. A negative argument lowers it, and addRecruit does not
            // remove crew already above the new cap.
            maxCrewSize += aCrewIncrease;
        }

        public static void NewShipCreation()
        {
            // Sets the cap back to 0, so addRecruit refuses every hire until increaseCrewSize is
            // called again.
            maxCrewSize = 0;
        }

        private static string createRandomName(string[] aNameList)
        {
            // The random value is used as an array index, so it has to fall below ArraySize. An
            // empty list leaves no valid index.
            int ArraySize = aNameList.Length;
            return aNameList[Globals.randomGenerator.randomInteger(0, ArraySize)];
        }

        private static int createSpriteId(int max)
        {
            // Same random call as createRandomName. The max passed in matches the size of the
            // sprite-sheet dictionary for that crew type.
            return Globals.randomGenerator.randomInteger(0, max);
        }

        private static Dictionary<string, int> af;

#pragma warning disable CS0649

        private static string[] maleFirstNameLines;
        private static string[] femaleFirstNameLines;
        private static string[] lastNameLines;

        private static int DeadCrewCount = 0;

        /// <summary>
        /// Membership test on currentCrew using List.Contains.
        /// </summary>
        public static bool checkAssigned(LifeForm aLifeform)
        {
            if (currentCrew.Contains(aLifeform))
            {
                return true;
            }
            return false;
        }

        public static void SetDeadCrewCount()
        {
            // Stores the current size of currentCrew as DeadCrewCount. GetCurrentDeadCrewMembers
            // returns that stored value until the next call or a load.
            DeadCrewCount = currentCrew.Count;
        }
        public static int GetCurrentDeadCrewMembers()
        {
            return DeadCrewCount;
        }

        /// <summary>
        /// Destroys the scene object of every non-null member that has an animation with a live
        /// GameObject, then empties currentCrew. The LifeForm objects themselves survive if other
        /// lists still hold them.
        /// </summary>
        public static void ClearCrew()
        {
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm != null)
                {
                    if (tempLifeForm.currentAnimation != null && tempLifeForm.currentAnimation.getMyGameObject() != null)
                    {
                        Object.Destroy(tempLifeForm.currentAnimation.getMyGameObject());
                    }
                }
            }
            currentCrew.Clear();
        }


        public static void ReturnCrewToAvailableList()
        {
            // Resets each member and adds it to the matching pool. currentCrew is left unchanged,
            // so calling ClearCrew afterwards is what keeps a member from being both hired and
            // available. Members of none of the three types are reset but go to no pool.
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                tempLifeForm.ResetLifeForm();
                if (tempLifeForm is FlightCrew)
                {
                    availableFlightCrew.Add(tempLifeForm as FlightCrew);
                }
                else if (tempLifeForm is Mechanic)
                {
                    availableMechanics.Add(tempLifeForm as Mechanic);
                }
                else if (tempLifeForm is Pilot)
                {
                    availablePilots.Add(tempLifeForm as Pilot);
                }
            }
        }

        public static void removeRecruit(LifeForm aLifeform)
        {
            // Does nothing unless the member is hired. Otherwise it removes the member, stops it,
            // returns it to its type's pool, and destroys its GameObject, which requires
            // currentAnimation to be set.
            if (currentCrew.Contains(aLifeform))
            {
                currentCrew.Remove(aLifeform);
                aLifeform.stopEverything();
                // Sort use the available object that we would already have.
                if (aLifeform is FlightCrew)
                {
                    availableFlightCrew.Add(aLifeform as FlightCrew);
                }
                else if (aLifeform is Mechanic)
                {
                    availableMechanics.Add(aLifeform as Mechanic);
                }
                else if (aLifeform is Pilot)
                {
                    availablePilots.Add(aLifeform as Pilot);
                }
                Object.Destroy(aLifeform.currentAnimation.getMyGameObject());
            }
        }


        public static void placeInitialTestCrew()
        {
            int loopCounter = 0;
            // Places every hired member on floor 4 at a random tile drawn with bounds 19–20 across
            // and 1–2 down. Each spawned object is named from the loop index rather than from
            // MyId.
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                int roomLocation = Globals.randomGenerator.randomInteger(19, 20);
                int yLoc = Globals.randomGenerator.randomInteger(1, 2);
                int floorla = 4;
                Vector3 pos = getWorldPosition(roomLocation, yLoc, floorla);

                tempLifeForm.setLocation(roomLocation, yLoc, floorla);
                if (tempLifeForm is FlightCrew)
                {
                    GameObject tempFlightCrew = Object.Instantiate(Globals.GlobalVariables.flightCrew, pos, Quaternion.identity) as GameObject;
                    tempFlightCrew.name = "flightCrew_" + loopCounter;
                }
                else if (tempLifeForm is Mechanic)
                {
                    GameObject tempMechanic = Object.Instantiate(Globals.GlobalVariables.mechanic, pos, Quaternion.identity) as GameObject;
                    tempMechanic.name = "mechanic_" + loopCounter;
                }
                else if (tempLifeForm is Pilot)
                {
                    GameObject tempPilot = Object.Instantiate(Globals.GlobalVariables.pilot, pos, Quaternion.identity) as GameObject;
                    tempPilot.name = "pilot_" + loopCounter;
                }
                loopCounter++;
            }
        }

        public static void placeCrewMember(LifeForm crewMember, int crewId, Vector3 tunnelPosition)
        {
            // This will need to be adjusted if we invade earth!
            int roomLocation = 22;

            int yLoc = Player.Commander.commanderShip.HasHangar ? 0 : 3;
            int floorla = 4;
            // 0.32 is one tile in world units (see getWorldPosition), so the sprite starts one
            // tile below the given position.
            tunnelPosition.y -= 0.32f; // This will cause the character to start just below the tunnel to make their way up to the cafeteria (for now, only time this movement will occur).

            crewMember.MyId = crewId;
            // The logical tile is set here, but the GameObject spawns at tunnelPosition, so the
            // two differ until the member moves.
            crewMember.setLocation(roomLocation, yLoc, floorla); // Put them in the center of the hallway, 22nd on the list.  

            // Names follow "<type>_<MyId>", the same pattern LoadCrewMembers uses when it rebuilds
            // crew objects.
            if (crewMember is FlightCrew)
            {
                GameObject tempFlightCrew = Object.Instantiate(Globals.GlobalVariables.flightCrew, tunnelPosition, Quaternion.identity) as GameObject;
                tempFlightCrew.name = "flightCrew_" + crewId;
            }
            else if (crewMember is Mechanic)
            {
                GameObject tempMechanic = Object.Instantiate(Globals.GlobalVariables.mechanic, tunnelPosition, Quaternion.identity) as GameObject;
                tempMechanic.name = "mechanic_" + crewId;
            }
            else if (crewMember is Pilot)
            {
                GameObject tempPilot = Object.Instantiate(Globals.GlobalVariables.pilot, tunnelPosition, Quaternion.identity) as GameObject;
                tempPilot.name = "pilot_" + crewId;
            }
        }

        public static void MoveToHallway()
        {
            int loopCounter = 0;
            foreach (LifeForm crewMember in currentCrew)
            {
                // && binds tighter than ||, so a member is skipped when the ship has a hangar and
                // the member is on floor 4, or whenever its row is 0.
                if (Player.Commander.commanderShip.HasHangar && crewMember.floor == 4 || crewMember.yLoc == 0)
                {
                    loopCounter++;
                    continue;
                }
                else
                {
                    crewMember.clearActivity();
                    // Members in rooms 20 and 21 only lose their activity. Everyone else walks to
                    // row 4 of their own floor at the same column, then stops and faces forward.
                    if (crewMember.roomLocation != 20 && crewMember.roomLocation != 21)
                    {
                        GameObject go = crewMember.currentAnimation.getMyGameObject();
                        Vector3 temp = getWorldPosition(crewMember.xLoc, 4, crewMember.floor);
                        crewMember.MoveToWorldLocation(temp.x, temp.y);
                        crewMember.setLocation(crewMember.xLoc, 4, crewMember.floor);
                        crewMember.stopEverything();
                        crewMember.currentAnimation.playFaceForward();
                    }
                    loopCounter++;
                }
            }
        }

        public static void addRecruit(LifeForm aLifeform, Vector3 tunnelPosition)
        {
            bool goodNumber = false;
            int testNumber = 0;

            // Finds the smallest non-negative id that no hired member uses. With ids 0, 1 and 3
            // taken, the search fails at 0 and 1 and settles on 2.
            while (!goodNumber)
            {
                bool numberFound = false;
                foreach (LifeForm tempLifeForm in currentCrew)
                {
                    if (tempLifeForm.MyId == testNumber)
                    {
                        numberFound = true;
                        break;
                    }
                }

                if (numberFound)
                {
                    testNumber++;
                }
                else
                {
                    goodNumber = true;
                }
            }

            // A duplicate or a full crew causes a silent no-op, though the id search above has
            // still run. The recruit is not removed from its pool here.
            if (!currentCrew.Contains(aLifeform))
            {
                if (currentCrew.Count < maxCrewSize)
                {
                    currentCrew.Add(aLifeform);
                    placeCrewMember(aLifeform, testNumber, tunnelPosition);
                }
            }
        }

        public static int getCurrentCrewCount()
        {
            return currentCrew.Count;
        }

        public static List<LifeForm> GetCurrentFlightCrewMembers()
        {
            // This and the two methods below each return a new list, so adding to or removing from
            // the result does not change currentCrew.
            List<LifeForm> tempList = new List<LifeForm>();
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm is FlightCrew)
                {
                    tempList.Add(tempLifeForm);
                }
            }
            return tempList;
        }

        public static List<LifeForm> GetCurrentMechanics()
        {
            List<LifeForm> tempList = new List<LifeForm>();
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm is Mechanic)
                {
                    tempList.Add(tempLifeForm);
                }
            }
            return tempList;
        }

        public static List<LifeForm> GetCurrentPilots()
        {
            List<LifeForm> tempList = new List<LifeForm>();
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm is Pilot)
                {
                    tempList.Add(tempLifeForm);
                }
            }
            return tempList;
        }

        public static int getMaxCrewSize()
        {
            return maxCrewSize;
        }

        public static void update()
        {
            // Dead members are collected first and removed in a second loop. Removing from
            // currentCrew inside the first foreach would throw an InvalidOperationException.
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                tempLifeForm.update();
                if (!tempLifeForm.IsAlive && !deadCrew.Contains(tempLifeForm))
                {
                    deadCrew.Add(tempLifeForm);
                }
            }
            // deadCrew keeps earlier deaths, so this loop also clears any dead member that was put
            // back into currentCrew.
            foreach (LifeForm tempLifeForm in deadCrew)
            {
                if (currentCrew.Contains(tempLifeForm))
                {
                    currentCrew.Remove(tempLifeForm);
                }
            }
        }


        /// <summary>
        /// Gets the real world position of the floor.
        /// </summary>
        /// <returns>The world position.</returns>
        /// <param name="aXPosition">A x position.</param>
        /// <param name="aYPosition">A y position.</param>
        /// <param name="aFloor">A floor.</param>
        public static Vector3 getWorldPosition(int aXPosition, int aYPosition, int aFloor)
        {
            // Converts tile coordinates to world space. x starts at -3.06 and each column adds
            // 0.32. y starts at the floor's baseline and each row subtracts 0.32. Example: column
            // 22, row 3, floor 4 gives x = -3.06 + 7.04 = 3.98 and y = -4.82 - 0.96 = -5.78.
            float xPos = -3.06f;
            float yPos = 0.0f;
            switch (aFloor)
            {
                case 1:
                    yPos = 2.95f;
                    break;
                case 2:
                    yPos = 0.39f;
                    break;
                case 3:
                    yPos = -1.94f;
                    break;
                case 4:
                    yPos = -4.82f;
                    break;
                // Any floor other than 1–4 keeps a baseline y of 0.
                default:
                    break;
            }

            xPos += aXPosition * 0.32f;
            yPos -= aYPosition * 0.32f;

            return new Vector3(xPos, yPos);
        }

        /// <summary>
        /// Updates the schedules throughout the game.
        /// </summary>
        /// <param name="aLifeForm">A life form.</param>
        /// <param name="aShift">A shift.</param>
        /// <param name="aActivity">A activity.</param>
        public static void updateCrewSchedule(LifeForm aLifeForm, int aShift, activity aActivity)
        {
            // Crew are matched by first and last name, not by reference or MyId, so every hired
            // member with the same full name gets the activity. aShift must be a valid index into
            // current_schedule.
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm.firstName == aLifeForm.firstName && tempLifeForm.lastName == aLifeForm.lastName)
                {
                    tempLifeForm.mySchedule.current_schedule[aShift] = aActivity;
                }
            }
        }

        public static void removeCrewSchedule(LifeForm aLifeForm, int aShift, activity aActivity)
        {
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                if (tempLifeForm.firstName == aLifeForm.firstName && tempLifeForm.lastName == aLifeForm.lastName)
                {
                    // The shift is replaced with a FREE activity in room 1, assigned to the passed
                    // member's id rather than to the matched one.
                    tempLifeForm.mySchedule.current_schedule[aShift] = new freeTime(activityTypes.activityType.FREE, 1, aLifeForm);
                }
            }
        }

        public static void updateAnimationSpeeds(int aGameSpeed)
        {
            foreach (LifeForm tempLifeForm in currentCrew)
            {
                // Members without an animation or GameObject are skipped. The Animator's speed is
                // set directly to the game speed, so speed 2 plays animations twice as fast.
                if (tempLifeForm.currentAnimation != null && tempLifeForm.currentAnimation.getMyGameObject() != null)
                {
                    tempLifeForm.currentAnimation.getMyGameObject().GetComponent<Animator>().speed = aGameSpeed;
                }
            }
        }

        public static Texture[] getCrewInRoom()
        {
            return null;
        }

        /// <summary>
        /// Check to see if the commander has a flight crew AND mechanic.
        /// If none, no reason to leave earth!
        /// </summary>
        /// <returns></returns>
        public static bool HasValidCrew()
        {
            // Pilots do not count toward a valid crew; only flight crew and mechanics are checked.
            bool mechanic = false;
            bool flightCrew = false;
            foreach (LifeForm crew in currentCrew)
            {
                if (crew is FlightCrew)
                {
                    flightCrew = true;
                }
                else if (crew is Mechanic)
                {
                    mechanic = true;
                }
            }
            // The requirement applies only at Earth. In any other sector the method always returns
            // true, even with no crew.
            if (SectorSystem.SectorManager.IsAtEarth())
            {
                return (mechanic && flightCrew) ? true : false;
            }
            return true;
        }

        public static string GetCurrentSelectedRecruitPerk(int PerkId)
        {
            string result = string.Empty;
            // Returns an empty string when no recruits are available, so tooltips never try to
            // read from a missing selection.
            if (Recruitment.RecruitmentView.CrewMembersAreAvailable())
            {
                result = Recruitment.RecruitmentView.getCurrentSelectedRecruit().GetPerkText(PerkId);
            }
            return result;
        }

        public static string GetCurrentSelectedRecruitIssue(int IssueId)
        {
            string result = string.Empty;
            if (Recruitment.RecruitmentView.CrewMembersAreAvailable())
            {
                result = Recruitment.RecruitmentView.getCurrentSelectedRecruit().GetIssueText(IssueId);
            }
            return result;
        }

        // Get the crew member with the MyId equal to the parameter.
        public static LifeForm GetCrewMember(int crewMemberId)
        {
            // Returns the first member with that id, or null when nobody hired has it. Ids come
            // from addRecruit, which keeps them distinct.
            foreach (LifeForm crewMember in currentCrew)
            {
                if (crewMember.MyId == crewMemberId)
                {
                    return crewMember;
                }
            }
            return null;
        }

        #region "Get Crew Tooltips"
        public static string GetCrewTooltip(string crewStat)
        {
            string stringToReturn = string.Empty;
            // Matching ignores case because the key is upper-cased first. crewStat must not be
            // null, and an unknown key returns an empty string.
            switch (crewStat.ToUpper())
            {
                case "INTELLECT":
                    stringToReturn = "Higher intellect requires less experience to increase skills.";
                    break;
                case "LEADERSHIP":
                    stringToReturn = "Bonus given to others working on the same task.";
                    break;
                case "PHYSICALITY":
                    stringToReturn = "Crew movement speed.";
                    break;
                case "PUNCTUALITY":
                    stringToReturn = "Promptnesss when following work schedule.";
                    break;
                case "TEAMWORK":
                    stringToReturn = "Potential bonus when working with a leader.";
                    break;
                case "WORK ETHIC":
                    stringToReturn = "Impact of working on the ship against the need for free time.";
                    break;
                case "CONSOLES":
                    stringToReturn = "Base amount of shields or weapon energy gained when working on the respective console.";
                    break;
                case "HEALING":
                    stringToReturn = "Base amount of health recovered when healing others.";
                    break;
                case "PILOTING":
                    // Piloting, repair and targeting texts add a power-armour line only when the
                    // commander's ship has a hangar.
                    if (Player.Commander.commanderShip.HasHangar)
                    {
                        stringToReturn = "Base amount of added dodge chance when operating a flight console.  Also indicates the defensive skill when operating a personal power armor.";
                    }
                    else
                    {
                        stringToReturn = "Base amount of added dodge chance when operating a flight console.";
                    }
                    break;
                case "REPAIR":
                    if (Player.Commander.commanderShip.HasHangar)
                    {
                        stringToReturn = "Base amount of repairs performed on a ship object or a powered armor.";
                    }
                    else
                    {
                        stringToReturn = "Base amount of repairs performed on a ship object.";
                    }
                    break;
                case "SERVICES":
                    stringToReturn = "Base speed when using a provided service on the ship.";
                    break;
                case "TARGETING":
                    if (Player.Commander.commanderShip.HasHangar)
                    {
                        stringToReturn = "Added bonus chance to hit when operating a weapon console. Also indicates the offensive skill when operating a personal power armor.";
                    }
                    else
                    {
                        stringToReturn = "Added bonus chance to hit when operating a weapon console.";
                    }
                    break;
                // PERK_0, PERK_1, ISSUE_0 and ISSUE_1 read from the recruit currently selected in
                // the recruitment view, not from any hired member.
                case "PERK_0":
                    stringToReturn = GetCurrentSelectedRecruitPerk(0);
                    break;
                case "PERK_1":
                    stringToReturn = GetCurrentSelectedRecruitPerk(1);
                    break;
                case "ISSUE_0":
                    stringToReturn = GetCurrentSelectedRecruitIssue(0);
                    break;
                case "ISSUE_1":
                    stringToReturn = GetCurrentSelectedRecruitIssue(1);
                    break;
            }
            return stringToReturn;
        }
        #endregion

        public static void CheckRemoveAIOrders()
        {
            // Only when the global setting is on, every non-null member has its AI-ordered state
            // cleared with both flags false.
            if (Globals.GlobalVariables.RemoveAIOrderOnCombat)
            {
                foreach (LifeForm crewMember in currentCrew)
                {
                    if (crewMember != null)
                    {
                        crewMember.SetAIOrdered(false, false);
                    }
                }
            }
        }

        public static void CrewDeathEffect()
        {
            // Go through each crew member still alive and reduce their fun.
            foreach (LifeForm crewMember in currentCrew)
            {
                // Each surviving member loses a separately rolled amount of fun, drawn with bounds
                // 40 to 60. Dead members still in currentCrew are skipped.
                if (crewMember.IsAlive)
                {
                    crewMember.currentNeeds.ReduceFun(Globals.randomGenerator.randomInteger(40, 60));
                }
            }
        }

        /// <summary>
        /// This saves our current Player's Crew (Crew, Officers, etc).
        /// </summary>
        public static void SaveCrewMembers(string fileName)
        {
            // Only the sizes of the pools are saved, not the recruits themselves. LoadCrewMembers
            // fills the pools with freshly rolled recruits of those counts. Each value goes under
            // its own "?tag=" key in the same file.
            ES2.Save(availableFlightCrew.Count, fileName + "?tag=CompleteCrewAvailableFlightCrew");
            ES2.Save(availableMechanics.Count, fileName + "?tag=CompleteCrewAvailableMechanics");
            ES2.Save(availablePilots.Count, fileName + "?tag=CompleteCrewAvailablePilots");
            // The full hired and dead lists are written, along with the three crew-behaviour
            // settings held in GlobalVariables.
            ES2.Save(currentCrew, fileName + "?tag=CompleteCrewCurrentCrew");
            ES2.Save(deadCrew, fileName + "?tag=CompleteCrewDeadCrew");
            ES2.Save(DeadCrewCount, fileName + "?tag=CompleteCrewDeadCrewCount");
            ES2.Save(Globals.GlobalVariables.CanLeaveScheduledPosition, fileName + "?tag=CompleteCrewCanLeaveScheduledPosition");
            ES2.Save(Globals.GlobalVariables.LeavePositionPercentage, fileName + "?tag=CompleteCrewLeavePositionPercentage");
            ES2.Save(Globals.GlobalVariables.RemoveAIOrderOnCombat, fileName + "?tag=CompleteCrewRemoveAIOrderOnCombat");
        }

        /// <summary>
        /// This function takes all of our crew members and puts them back into the available list as well as clearing our lists.
        /// </summary>
        public static void ClearCrewMembersForNewGame()
        {
            // Empties the pools and the dead-crew counter before destroying the hired crew's scene
            // objects. The pools are then refilled with ten recruits of each type at commander
            // level 1.
            availableFlightCrew.Clear();
            availableMechanics.Clear();
            availablePilots.Clear();
            DeadCrewCount = 0;

            // Remove everyone from the gamescreen....
            ClearCrew();
            // Then fill the list again with new crew members so they're ready for the game to start.
            initializeRecruits(1);
        }
        /// <summary>
        /// This function will load in all our crew members from our player profile.
        /// </summary>
        public static void LoadCrewMembers(string fileName)
        {

            // The pools are rebuilt with random recruits at the commander's current level using
            // the name arrays from initializeRecruits, which therefore must have run earlier.
            availableFlightCrew.Clear();
            availableMechanics.Clear();
            availablePilots.Clear();

            int FlightCrewCount = ES2.Load<int>(fileName + "?tag=CompleteCrewAvailableFlightCrew");
            int MechanicsCount = ES2.Load<int>(fileName + "?tag=CompleteCrewAvailableMechanics");
            int PilotCount = ES2.Load<int>(fileName + "?tag=CompleteCrewAvailablePilots");
            for (; FlightCrewCount > 0; FlightCrewCount--)
            {
                availableFlightCrew.Add(new FlightCrew(Player.Commander.commanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(17)));
            }
            for (; MechanicsCount > 0; MechanicsCount--)
            {
                availableMechanics.Add(new Mechanic(Player.Commander.commanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(18)));
            }
            for (; PilotCount > 0; PilotCount--)
            {
                availablePilots.Add(new Pilot(Player.Commander.commanderLevel, createRandomName(maleFirstNameLines), createRandomName(femaleFirstNameLines), createRandomName(lastNameLines), createSpriteId(11)));
            }

            // The old crew's scene objects are destroyed before the list is replaced. currentCrew
            // then points to a new list, so code still holding the old reference sees only the
            // emptied one.
            ClearCrew();
            if (ES2.Exists(fileName + "?tag=CompleteCrewCurrentCrew"))
            {
                // The saved crew become the current crew, each back on its saved tile in a
                // GameObject named "<type>_<MyId>", the name the crew scripts look it up by.
                currentCrew = ES2.LoadList<LifeForm>(fileName + "?tag=CompleteCrewCurrentCrew");
                foreach (LifeForm crewMember in currentCrew)
                {
                    // Mechanics and pilots are detected explicitly. Anything else gets the
                    // flight-crew prefab and name.
                    string crewType = crewMember is Mechanic ? "mechanic" : crewMember is Pilot ? "pilot" : "flightCrew";
                    GameObject crewObject = Object.Instantiate(crewMember is Mechanic ? Globals.GlobalVariables.mechanic : crewMember is Pilot ? Globals.GlobalVariables.pilot : Globals.GlobalVariables.flightCrew, getWorldPosition(crewMember.xLoc, crewMember.yLoc, crewMember.floor), Quaternion.identity) as GameObject;
                    crewObject.name = crewType + "_" + crewMember.MyId;
                    // AddTargetObjectsToUsers below reads currentAnimation before the crew
                    // script's Start sets it.
                    crewMember.currentAnimation = new crewAnimationMovement(crewType, crewMember, crewObject);
                }
            }
            // A missing tag leaves the in-memory value untouched. This applies to the dead list,
            // the counter and each setting below.
            if (ES2.Exists(fileName + "?tag=CompleteCrewDeadCrew"))
            {
                deadCrew = ES2.LoadList<LifeForm>(fileName + "?tag=CompleteCrewDeadCrew");
            }

            if (ES2.Exists(fileName + "?tag=CompleteCrewDeadCrewCount"))
            {
                DeadCrewCount = ES2.Load<int>(fileName + "?tag=CompleteCrewDeadCrewCount");
            }

            // This call comes after every crew object and animation has been created, since it
            // reads them.
            RoomsControls.rooms.AddTargetObjectsToUsers();

            if (ES2.Exists(fileName + "?tag=CompleteCrewCanLeaveScheduledPosition"))
            {
                Globals.GlobalVariables.CanLeaveScheduledPosition = ES2.Load<bool>(fileName + "?tag=CompleteCrewCanLeaveScheduledPosition");
            }
            if (ES2.Exists(fileName + "?tag=CompleteCrewLeavePositionPercentage"))
            {
                Globals.GlobalVariables.LeavePositionPercentage = ES2.Load<double>(fileName + "?tag=CompleteCrewLeavePositionPercentage");
            }
            if (ES2.Exists(fileName + "?tag=CompleteCrewRemoveAIOrderOnCombat"))
            {
                Globals.GlobalVariables.RemoveAIOrderOnCombat = ES2.Load<bool>(fileName + "?tag=CompleteCrewRemoveAIOrderOnCombat");
            }
        }

    }


    /// <summary>
    /// A Flight crew's duties are to either operate the S.T.E.E.R system or to be in the barrcks for medic duties.
    /// </summary>
    public class FlightCrew : LifeForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMembers.FlightCrew"/> class.
        /// </summary>
        public FlightCrew()
        {
            // Sets up only the schedule. Names, skills and attributes stay empty unless set later.
            mySchedule.initialize_schedule(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMembers.FlightCrew"/> class.
        /// </summary>
        /// <param name="aFirstName">A first name.</param>
        /// <param name="aLastName">A last name.</param>
        public FlightCrew(int aCommanderLevel, string aFirstName, string aFemaleFirstName, string aLastName, int spriteId)
        {
            // Sprite ids 0–10 use the male first name and 11 and above use the female one, so the
            // name matches the sprite sheet.
            if (spriteId < 11)
            {
                firstName = aFirstName;
            }
            else
            {
                firstName = aFemaleFirstName;
            }
            lastName = aLastName;
            SpriteId = spriteId;
            int researchLevel = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.PilotTraining);
            // pilotStat is researchLevel / 3 rounded up, and targetingStat is (researchLevel + 1)
            // / 3 rounded down. At research level 4, pilotStat is 2 and targetingStat is 1. At
            // level 5, both are 2.
            int pilotStat = (researchLevel % 3 == 1 || researchLevel % 3 == 2) ? researchLevel / 3 + 1 : researchLevel / 3;
            int targetingStat = (researchLevel % 3 == 2) ? researchLevel / 3 + 1 : researchLevel / 3;

            // Half of the medical bay research level, using integer division: level 5 gives 2.
            // This becomes the lowest possible base for the healing roll.
            int currentMedicalResearch = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.MedicalBay) / 2;
            // Consoles, healing, piloting and targeting rolls get 1 added, so each starts at least
            // one above its roll's lower bound. Repair and ship services do not get the extra 1.
            currentSkills.Add(Stats.Skills.CONSOLES, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)) + 1);
            currentSkills.Add(Stats.Skills.HEALING, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(currentMedicalResearch, currentMedicalResearch + aCommanderLevel)) + 1);
            currentSkills.Add(Stats.Skills.REPAIR, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)));
            currentSkills.Add(Stats.Skills.SHIP_SERVICES, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)));
            currentSkills.Add(Stats.Skills.PILOTING, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(pilotStat, pilotStat + aCommanderLevel) + 1));
            currentSkills.Add(Stats.Skills.TARGETING, System.Convert.ToDouble(Globals.randomGenerator.randomInteger(targetingStat, targetingStat + aCommanderLevel)) + 1);

            int totalAttributePoints = 0;
            int intellect = 0,
                leadership = 0,
                physicality = 0,
                punctuality = 0,
                teamwork = 0,
                workEthic = 0;
            // Spends exactly 85 points one at a time on a random attribute, with each attribute
            // capped at 20. A pick that hits the cap spends nothing and the loop draws again. Six
            // caps of 20 allow 120 points, so the loop always ends.
            while (totalAttributePoints < 85)
            {
                int chosenStat = Globals.randomGenerator.randomInteger(0, 6);
                switch (chosenStat)
                {
                    case 0:
                        if (intellect < 20)
                        {
                            intellect++;
                            totalAttributePoints++;
                        }
                        break;
                    case 1:
                        if (leadership < 20)
                        {
                            leadership++;
                            totalAttributePoints++;
                        }
                        break;
                    case 2:
                        if (physicality < 20)
                        {
                            physicality++;
                            totalAttributePoints++;
                        }
                        break;
                    case 3:
                        if (punctuality < 20)
                        {
                            punctuality++;
                            totalAttributePoints++;
                        }
                        break;
                    case 4:
                        if (teamwork < 20)
                        {
                            teamwork++;
                            totalAttributePoints++;
                        }
                        break;
                    case 5:
                        if (workEthic < 20)
                        {
                            workEthic++;
                            totalAttributePoints++;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Each attribute is stored as a double under its Stats key. Calling Add again on the
            // same key would throw, so this constructor runs on empty dictionaries.
            currentAttributes.Add(Stats.Attributes.INTELLECT, System.Convert.ToDouble(intellect));
            currentAttributes.Add(Stats.Attributes.LEADERSHIP, System.Convert.ToDouble(leadership));
            currentAttributes.Add(Stats.Attributes.PHYSICALITY, System.Convert.ToDouble(physicality));
            currentAttributes.Add(Stats.Attributes.PUNCTUALITY, System.Convert.ToDouble(punctuality));
            currentAttributes.Add(Stats.Attributes.TEAMWORK, System.Convert.ToDouble(teamwork));
            currentAttributes.Add(Stats.Attributes.WORK_ETHIC, System.Convert.ToDouble(workEthic));
            // Schedule, walk speed and perks are set up only after all skills and attributes are
            // stored.
            mySchedule.initialize_schedule(this);
            initializeWalkSpeed();
            UpdatePerksAndIssues();
        }
    }
}
