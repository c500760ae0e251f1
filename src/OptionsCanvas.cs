using UnityEngine;
using UnityEngine.UI;
using Steamworks;

using time;
using Globals;
using Research;
using shipEvents;
using CrewMembers;
using CanvasControls;
using SectorSystem;
using Map;
using Player;
using RoomsControls;
using Tutorials;
using IntroGameSystem;

/// <summary>
/// Pause menu. While its canvas is shown, Update holds game speed at 0; ResumeGame restores the
/// speed recorded before it opened.
/// </summary>
public class OptionsCanvas : MonoBehaviour {

	//track initial game speed to set after coming back from pausing
	private int OriginalGameSpeed;

	//grab other canvases so we don't bring up settings over other canvases
	private Canvas SettingsCanvas;
	/// <summary>
	/// Assigned only in the loaded-game scene and null elsewhere; Update null-checks the load and
	/// save canvases before reading them.
	/// </summary>
	private Canvas LoadGameCanvas;
	private Canvas SaveGameCanvas;
	private Canvas HotkeyCanvas;

	//Save button set not interactible until the galaxy map is reached
	private Button SaveButton;

	//Used to disable abandon ship if at earth
	public GameObject ConfirmAbandonShipPanel;
	/// <summary>
	/// Assigned in the inspector. Start disables it outside the loaded-game scene; inside it,
	/// Update sets it every frame.
	/// </summary>
	public Button AbandonButton;

	void Start() {
		//get settings canvas
		SettingsCanvas = GameObject.Find ("SettingsCanvas").GetComponent<Canvas> ();
		if (Application.loadedLevel == (int)GameScenes.LoadedGame) 
		{
			LoadGameCanvas = GameObject.Find ("LoadGameCanvas").GetComponent<Canvas>();
			SaveGameCanvas = GameObject.Find("SaveGameCanvas").GetComponent<Canvas>();
			SaveButton = GameObject.Find("SaveButton").GetComponent<Button>();
			HotkeyCanvas = GameObject.Find("HotkeyCanvas").GetComponent<Canvas>();
		}
		else
		{
			//can't abandon ship if you're not in a ship
			AbandonButton.interactable = false;
		}
		this.gameObject.GetComponent<Canvas> ().enabled = false;
	}

	/// <summary>
	/// Missing references are looked up again each frame, covering objects carried over from an
	/// earlier scene.
	/// </summary>
	void Update() {
		//in case we drag over from last scene
		if(SettingsCanvas == null) 
		{
			SettingsCanvas = GameObject.Find ("SettingsCanvas").GetComponent<Canvas> ();
		}
		if (LoadGameCanvas == null && Application.loadedLevel == (int)GameScenes.LoadedGame) 
		{
			LoadGameCanvas = GameObject.Find ("LoadGameCanvas").GetComponent<Canvas>();
		}
		if (SaveGameCanvas == null && Application.loadedLevel == (int)GameScenes.LoadedGame) 
		{
			SaveGameCanvas = GameObject.Find("SaveGameCanvas").GetComponent<Canvas>();
		}
		if (HotkeyCanvas == null && Application.loadedLevel == (int)GameScenes.LoadedGame) 
		{
			HotkeyCanvas = GameObject.Find ("HotkeyCanvas").GetComponent<Canvas>();
		}
		if (Application.loadedLevel == (int)GameScenes.LoadedGame) 
		{
			if(SaveButton == null)
			{
				SaveButton = GameObject.Find("SaveButton").GetComponent<Button>();
			}
			// Saving is blocked during combat, and until the sector map tutorial is done unless
			// tutorials are off.
			SaveButton.interactable = !CanvasController.IsCombatCanvasActive() && 
				(TutorialManager.IsTutorialCompleted(TutorialTypes.SectorMap) || !GlobalVariables.tutorialEnabled);

			AbandonButton.interactable = SectorManager.IsAtEarth() ? false:true;
		}

		// Example: at speed 2 the closed menu keeps recording 2; once it opens, speed is forced to
		// 0 every frame, and ResumeGame sets 2 back.
		if (this.gameObject.GetComponent<Canvas>().enabled)
		{	
			//pause game completely,  and backup speed earlier in code
			time.gameTime.setGameSpeed(0);
		} 
		else
		{
			//check all other settings
			//check other canvas that pulls up middle screen for player - accuracy here does not matter as only options will be open during pause but wanted to provide release otherwise
			if(SettingsCanvas.enabled)
			{
				//do nothing - stay paused
			}
			else if(LoadGameCanvas != null && LoadGameCanvas.enabled)
			{
				//do nothing - stay paused
			}
			else if(SaveGameCanvas != null && SaveGameCanvas.enabled)
			{
				//do nothing - stay paused
			}
			else if(HotkeyCanvas != null && HotkeyCanvas.enabled)
			{
				//do nothing - stay paused
			}
			else //we are in normal game - continue updating play speed incase player had to load a new canvas such as no play tile
			{
				// Recorded only while no settings, load, save or hotkey canvas is open, so those screens
				// keep the pre-pause speed.
				OriginalGameSpeed = time.gameTime.getGameSpeed();
			}
		}
	}

	/// <summary>
	/// The canvas must end up hidden, otherwise the next Update forces speed back to 0.
	/// </summary>
	public void ResumeGame()
	{
		PlayMouseClickButton ();
		//disable this canvas
		this.gameObject.GetComponent<Canvas>().enabled = false;
	
		//resume set speed
		time.gameTime.setGameSpeed (OriginalGameSpeed);
	}

	public void OpenHotkeys()
	{
		PlayMouseClickButton ();
		// Middle-screen canvases are cleared first so only the one opened here shows.
		CanvasController.DisableMiddleScreenCanvases ();
		HotkeyCanvas.enabled = true;
	}

	public void OpenOptions()
	{
		PlayMouseClickButton ();

		//pause game is taken care of in Update

		//Bring up options popup window
		CanvasController.DisableMiddleScreenCanvases ();
		SettingsCanvas.enabled = true;
	}


	public void SaveGame()
	{
		PlayMouseClickButton ();

		//Bring up options popup window
		CanvasController.DisableMiddleScreenCanvases ();
		
		//only allow save if on galaxy map level
		if(Application.loadedLevel == (int)GameScenes.LoadedGame)
		{
			SaveGameCanvas.enabled = true;
		}
	}

	public void LoadGame()
	{
		PlayMouseClickButton ();
		//pause game is taken care of in Update
		
		//Bring up options popup window
		CanvasController.DisableMiddleScreenCanvases ();

		//only allow load if on galaxy map level
		if(Application.loadedLevel == (int)GameScenes.LoadedGame)
		{
			LoadGameCanvas.enabled = true;
		}
	}

	public void OpenChangeShipConfirmation()
	{
		PlayMouseClickButton ();
		// Toggles, so a second click closes the confirmation panel.
		ConfirmAbandonShipPanel.SetActive (!ConfirmAbandonShipPanel.activeSelf);
	}

	/// <summary>
	/// These systems are reached through static members that outlast the scene change, so each
	/// reset has to run before LoadLevel.
	/// </summary>
	public void ReturnToMenu()
	{
		PlayMouseClickButton ();
		//load main menu scene
		//clear commander data here - prevents data from being wiped if player deletes game suddenly
		Player.commander_controls.removeSelectedCrewMember ();
		Player.commander_controls.RemoveSelectedShipObject ();
		Player.commander_controls.RemoveSelectedRoom ();
		Player.commander_controls.RemoveSelections ();
		
		ResearchSystem.ClearResearchSystem ();

		//clear other data not attached to commander
		Map.GalaxyMap.ClearGalaxyMap ();
		SectorSystem.SectorManager.ClearSectorSystem ();
		SectorSystem.SectorManager.RemoveAllLocations ();
		
		//Turn off any other actions that could later cause the commander to act in a game on load.
		Player.commander_controls.IsWarping = false;
		Player.commander_controls.IsTraveling = false;
		Player.commander_controls.AutoPilotEnabled = false;

		//set game speed
		time.gameTime.ClearGameTime ();

		//Clear tutorials
		TutorialManager.ClearTutorials ();
		
		//clear ship messages
		ShipMessages.ClearShipMessages ();
		
		//remove ship layouts - or they will carry on in new menu
		//for resetting data when starting a new game.
		RoomsControls.rooms.ClearRoomsLoad();
		
		//clear crew data
		CompleteCrew.ClearCrewMembersForNewGame ();
		IntroManager.ClearIntroManager ();

		//load next level
		Application.LoadLevel((int)GameScenes.MainMenu);
	}
	
	public void CloseApplication()
	{
		PlayMouseClickButton ();
		//Exit Unity
		Application.Quit();
	}

	//reboot button - actually confirms ship swap
	public void ConfirmShipConfirmation() 
	{
		//clear crew and ship when abandoning ship and let the commander fly free
		CompleteCrew.ClearCrew ();

		//remove rooms for the next ship
		RoomsControls.rooms.ClearRooms ();
		//lose research points in queue
		ResearchSystem.SetLostResearchPoints ();
		//clear pending research just in case
		ResearchSystem.ClearPendingResearchPoints ();

		//Lose current location
		GalaxyMap.LoseCurrentLocation ();
		// Both the current galaxy location and every sector location are dropped before the
		// intermission scene loads.
		SectorManager.RemoveAllLocations ();

		//Turn off any other actions that could later cause the commander to act in a game on load.
		Player.commander_controls.IsWarping = false;
		Player.commander_controls.IsTraveling = false;
		//hide the canvas screen so it is not in the update loop to remove the ship
		CanvasController.DisableAllCanvases ();
		//disable selections so nothing changes when new ship is loaded
		Player.commander_controls.RemoveSelections ();
		Player.commander_controls.AutoPilotEnabled = false;
	
		//Award achievement
		if (SteamManager.Initialized)
		{	
			SteamManager SManager = GameObject.Find ("SteamworksGameObject").GetComponent<SteamManager> ();

			// SetAchievement only updates the local stats and StoreStats uploads them. Without an
			// initialised Steam both are skipped and the swap still goes ahead.
			SteamUserStats.SetAchievement ("Reboot");
			SteamUserStats.StoreStats ();
		}

		//enter intermission cutscene for the power surge
		Application.LoadLevel((int)GameScenes.ShipIntermission);
	}
	
	public void PlayMouseOverButton() {
		Sound.sfx.playOneShotFx (this.GetComponent<AudioSource> (), GlobalVariables.menuHover, 1.0f);
	}

	public void PlayMouseClickButton() {
		Sound.sfx.playOneShotFx (this.GetComponent<AudioSource> (), GlobalVariables.menuClick, 1.0f);
	}
}
