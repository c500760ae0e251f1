/*
 * Runs the game's data loaders directly, without booting a game. It checks that research,
 * tutorials, events, weapons, rooms, ship objects, crew names and barks read their files under
 * Resources, and that the rules built on that data hold. Each test that changes static state puts
 * it back in a finally block, so later tests see it unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Barks;
using CrewMembers;
using EventGameSystem;
using Globals;
using Research;
using RoomsControls;
using shipObjects;
using Tutorials;
using UnityEngine;
using UnityEngine.UI;
using Weapons;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's loaders read the files under Resources/, and the rules that rest on that data hold.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void ResearchTreeStartsWithInitialItemsAndCostGrowsWithLevel()
        {
            try
            {
                // Clearing first rebuilds the tree, so levels set by earlier tests don't change
                // the costs checked here.
                ResearchSystem.ClearResearchSystem();
                ResearchSystem.SelectedResearchType = ResearchType.ShipControls;
                ResearchItem scout = ResearchSystem.GetResearchList().Single(i => i.ShipControls == ResearchShipControls.ScoutShip);

                // Initial research starts at level 1; ScoutShip has initialCost 2, so cost = 2 x (level + 1).
                Assert.Equal(1, scout.GetLevel());
                Assert.Equal(4, scout.GetCost());
                // At level 3 the cost is 2 x (3 + 1) = 8.
                scout.SetLevel(3);
                Assert.Equal(8, scout.GetCost());

                // Only some ship-control research is unlocked at the start: ShipSpeed is,
                // MedicalBay isn't.
                Assert.True(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.ShipSpeed));
                Assert.False(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay));
                // GetResearchList returns the list for the selected type, so switching the type
                // shows the weapon items.
                ResearchSystem.SelectedResearchType = ResearchType.ShipWeapons;
                Assert.Contains(ResearchSystem.GetResearchList(), i => i.ShipWeapons == ResearchShipWeapons.FlakCannon);
            }
            finally
            {
                // Restores the default type and an empty tree for any later test.
                ResearchSystem.SelectedResearchType = ResearchType.ShipControls;
                ResearchSystem.ClearResearchSystem();
            }
        }

        [Fact]
        public void EveryTutorialTheGameStartsHasADefinition()
        {
            // Saved so the flag is restored whatever the outcome.
            bool wasEnabled = GlobalVariables.tutorialEnabled;
            // Disabled, StartTutorial only looks the type up, which throws for a type without data.
            GlobalVariables.tutorialEnabled = false;
            try
            {
                TutorialTypes[] started =
                {
                    TutorialTypes.ShipSelection, TutorialTypes.MovementControls, TutorialTypes.ShipTravel,
                    TutorialTypes.GameSpeedAndZoom, TutorialTypes.RoomBuilding, TutorialTypes.CompleteRoomBuilding,
                    TutorialTypes.CrewMenu, TutorialTypes.Recruitment, TutorialTypes.Research,
                    TutorialTypes.ShipOverallStatus, TutorialTypes.CombatTutorial, TutorialTypes.CrewDirectManagement,
                    TutorialTypes.RaiseShieldsWeapons, TutorialTypes.FlightStatusOnline, TutorialTypes.FTLStartup,
                    TutorialTypes.SectorMap, TutorialTypes.CompletedSector, TutorialTypes.CrewWander,
                    TutorialTypes.PendingResearch, TutorialTypes.LevelUp, TutorialTypes.ShipDeath,
                };
                // The test passes only if no type in this list throws.
                foreach (TutorialTypes type in started)
                {
                    TutorialManager.StartTutorial(type);
                }
                // A type with no data must still throw, which shows the loop above would fail on a
                // missing definition.
                Assert.Throws<KeyNotFoundException>(() => TutorialManager.StartTutorial(TutorialTypes.ShipTopStatus));
            }
            finally
            {
                GlobalVariables.tutorialEnabled = wasEnabled;
            }
        }

        [Fact]
        public void EventPartsLoadAndAChoiceOpensItsResult()
        {
            // Reset clears the scene, so the text object found below is made fresh for this test
            // and holds only what OpenResult wrote.
            PlayerLoop.Reset();
            EventManager.LoadEvents();
            try
            {
                string[] shipTypes = Enumerable.Range(1, 4).Select(id => EventManager.GetEnemyBattleship((uint)id).GetShipType()).ToArray();
                Assert.Equal(new[] { "Small", "Medium", "Heavy", "Cruiser" }, shipTypes);
                Assert.True(EventManager.GetDemand(1).IsRemoveSupplies());
                Assert.True(EventManager.GetDemand(2).IsTakeDamage());
                Assert.True(EventManager.GetDemand(3).IsRemoveAnyCrew());
                // The reward's supplies amount is kept as text, so a zero amount reads "0".
                Assert.Equal("0", EventManager.GetReward(3).GetSuppliesAmount());

                // Choice 4 ("Fight") leads to result 4, which starts combat 1.
                EventManager.OpenResult(EventManager.GetChoice(4).GetResultId());
                Assert.True(EventManager.ActiveCombat);
                Assert.Equal("A small raider opens fire.", GameObject.Find("EventMainText").GetComponent<Text>().text);
            }
            finally
            {
                // Cleared so later tests don't start inside an open combat or event.
                EventManager.ActiveCombat = false;
                EventManager.ActiveEvent = false;
            }
        }

        [Fact]
        public void WeaponsRoomsAndShipObjectsLoad()
        {
            // Weapon ids also start at 1, one turret type per id.
            string[] turrets = Enumerable.Range(1, 4).Select(id => WeaponSystem.GetBattleshipWeapon((uint)id).WeaponType).ToArray();
            Assert.Equal(new[] { "ion", "plasma", "laser", "flakcannon" }, turrets);
            // Damage divides by mod + level, so a zero mod at level 0 would throw here.
            foreach (BattleshipWeapon weapon in Enumerable.Range(1, 4).Select(id => WeaponSystem.GetBattleshipWeapon((uint)id)))
            {
                Assert.True(weapon.GetHullDmg() >= weapon.HullMinDmg);
            }

            rooms.InitializeRooms();
            WalkMap.walkPositions[] roomTypes =
            {
                WalkMap.walkPositions.COMMAND_DECK, WalkMap.walkPositions.CREW_QUARTERS, WalkMap.walkPositions.BAR,
                WalkMap.walkPositions.BATHROOM, WalkMap.walkPositions.BRIEFING_ROOM, WalkMap.walkPositions.BRIG,
                WalkMap.walkPositions.CAFETERIA, WalkMap.walkPositions.CAPTAIN_ROOM, WalkMap.walkPositions.ENGINES,
                WalkMap.walkPositions.MEDICAL, WalkMap.walkPositions.HANGAR,
            };
            // Every room type listed, the hangar included, must have a description.
            Assert.All(roomTypes, type => Assert.NotNull(rooms.getRoomDescription(type)));

            // The build menu offers the types of these lists and reads each one's tooltip data.
            ship_objects.initializeSpriteObjects();
            var offered = ship_objects.commandDeckObjectTypes.Concat(ship_objects.barObjectTypes).Concat(ship_objects.bathroomObjectTypes)
                .Concat(ship_objects.briefingObjectTypes).Concat(ship_objects.brigObjectTypes).Concat(ship_objects.cafeteriaObjectTypes)
                .Concat(ship_objects.captainRoomObjectTypes).Concat(ship_objects.crewQuartersObjectTypes)
                .Concat(ship_objects.engineObjectTypes).Concat(ship_objects.medicalObjectTypes);
            // The type's name is the failure message, so a missing entry names its type.
            Assert.All(offered, type => Assert.True(ObjectList.ObjectTypeData.ContainsKey(type), type.ToString()));
            Assert.StartsWith("Hunger ", ObjectList.ObjectTypeData[ObjectList.ObjectTypes.FOOD_REPLICATOR].ModifierText);
        }

        [Fact]
        public void RecruitsGetNamesFromTheListsAndBarkForTheirNeeds()
        {
            // The name lists are read straight from the build output folder to compare against
            // what the loader picked.
            string crewFolder = Path.Combine(System.AppContext.BaseDirectory, "Resources", "battleShip", "Crew");
            // A first name may come from either the male or the female list.
            HashSet<string> firstNames = new HashSet<string>(File.ReadAllLines(Path.Combine(crewFolder, "male_first_name.txt"))
                .Concat(File.ReadAllLines(Path.Combine(crewFolder, "female_first_name.txt"))));
            HashSet<string> lastNames = new HashSet<string>(File.ReadAllLines(Path.Combine(crewFolder, "last_name.txt")));
            try
            {
                // Fills the available recruit lists, which the finally block empties again.
                CompleteCrew.initializeRecruits(1);
                Assert.All(CompleteCrew.availableFlightCrew, crew =>
                {
                    Assert.Contains(crew.firstName, firstNames);
                    Assert.Contains(crew.lastName, lastNames);
                });

                BarkSystem.InitializeBarks();
                LifeForm sleeper = CompleteCrew.availableFlightCrew[0];
                // With the needs a recruit is generated with, a sleeping crew member's bark starts
                // with "Zzz".
                Assert.StartsWith("Zzz", BarkSystem.GetActivityText(activityTypes.activityType.SLEEPING, sleeper));
                // An unmet need speaks instead of the activity.
                sleeper.currentNeeds.hunger = 10;
                // Either of the two hunger lines may come back.
                Assert.Contains(BarkSystem.GetActivityText(activityTypes.activityType.SLEEPING, sleeper), new[] { "I'm starving.", "When do we eat?" });
            }
            finally
            {
                // All three available lists are cleared, not only the flight crew that was
                // checked.
                CompleteCrew.availableFlightCrew.Clear();
                CompleteCrew.availableMechanics.Clear();
                CompleteCrew.availablePilots.Clear();
            }
        }
    }
}
