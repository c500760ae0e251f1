/*
 * Runs each game system's one-time loading in a fixed order, from globals and sprites through
 * barks, weapons, recruits, tutorials, research, rooms and music to ship object sprites. Recruits
 * are generated from the commander's current level.
 */
using UnityEngine;
using Weapons;
using Player;
using CrewMembers;
using Tutorials;
using Research;
using RoomsControls;
using Barks;
using SectorSystem;
using Globals;
using System;
using shipObjects;
using Sound;

namespace ResourceLoadingScreen
{
	public static class ResourceLoader
	{

		public static bool ResourcesLoaded = false;

		public static void LoadResources()
		{
			// Global Variables
			GlobalVariables.LoadGlobalResources();

			// ship_selection
			shipSelection.ship_Selection.loadSprites();

			// Load Barks
			BarkSystem.InitializeBarks();

			// Load Weapons.
			WeaponSystem.InitializeWeapons();

			// Lifeforms
			CompleteCrew.initializeRecruits(Commander.commanderLevel);

			// Tutorial Manager
			TutorialManager.InitializeTutorials();

			// Initialize Research system
			ResearchSystem.InitializeResearchSystem();

			// Rooms
			rooms.InitializeRooms();

			// Music
			music.LoadMusicTracks();

			// Ship Object Sprites
			ship_objects.initializeSpriteObjects();

			// Set only after every loader has returned, so an exception anywhere leaves it false.
			ResourcesLoaded = true;
		}
	}
}
