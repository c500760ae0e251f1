/*
 * Lists the *.SSV save files in Application.persistentDataPath, newest first, in a seven-row
 * scrolling window, and lets the player load or delete the chosen one. Each frame while the canvas
 * is visible, Update rescans the folder and fills each row from index buttonOffset + row. A row
 * click stores only the row number in LoadedID and sets LoadSelected, which enables the delete and
 * confirm buttons. Confirming passes the row and offset through Player.Commander, then either
 * loads level 4 or calls each subsystem loader on the chosen file.
 */
using System;
using System.IO;
using System.Linq;
using Globals;
using Research;
using Map;
using SectorSystem;
using shipEvents;
using shipObjects;
using shipSelection;
using Tutorials;
using UnityEngine;
using UnityEngine.UI;

public class LoadGameScript : MonoBehaviour 
{
	//Buttons
	public Button loadGameButton0;
	public Button loadGameButton1;
	public Button loadGameButton2;
	public Button loadGameButton3;
	public Button loadGameButton4;
	public Button loadGameButton5;
	public Button loadGameButton6;
	/// <summary>
	/// Up and down shift the window by one file; Update enables each only when rows exist above or
	/// below.
	/// </summary>
	public Button upButton;
	public Button downButton;
	public Button DeleteSaveButton;
	public Button ConfirmLoadButton;
	
	//Text
	public Text NoSaveFileText;

	//GameObjects
	public GameObject DeleteWarning;

	//Canvas
	private Canvas LoadGameCanvas;
	/// <summary>
	/// Found by name in Start, so the scene needs an object called OptionsCanvas with a Canvas
	/// component.
	/// </summary>
	private Canvas OptionsCanvas;
	
	//Vars
	private int buttonOffset;
	/// <summary>
	/// Row index 0 to 6 within the visible window, not a file index; with offset 3 and row 2 the
	/// file is fileList[5].
	/// </summary>
	private int LoadedID;
	/// <summary>
	/// True from a row click until a confirm, delete, scroll or close; it gates the delete and
	/// confirm buttons.
	/// </summary>
	private bool LoadSelected;
	private int CurrentMajorVersion = 3;
	private int CurrentMinorVersion = 1;
	private int SaveMajorVersion = 2;
	private int SaveMinorVersion = 6;

	void Start () 
	{
		LoadGameCanvas = gameObject.GetComponent<Canvas>();
		OptionsCanvas = GameObject.Find("OptionsCanvas").GetComponent<Canvas>();
		LoadGameCanvas.enabled = false;
		LoadSelected = false;
		DeleteWarning.SetActive(false);
	}
	
	/// <summary>
	/// The folder is rescanned every frame, so added or deleted saves show on the next frame. While
	/// hidden, the offset is reset to 0, so a value from SetOffSet lasts only if the canvas is
	/// enabled before the next Update.
	/// </summary>
	void Update () 
	{
		if (LoadGameCanvas.isActiveAndEnabled) 
		{
			var dir = new DirectoryInfo(Application.persistentDataPath);
			// LoadGame and DeleteSavedGame sort the same way, so an index names the same file only
			// while the folder is unchanged.
			var fileList = dir.GetFiles("*.SSV")
				.OrderByDescending(f => f.LastWriteTime)
					.ToList();
			NoSaveFileText.gameObject.SetActive(fileList.Count == 0);

			//Disable buttons if needed
			upButton.interactable = buttonOffset > 0;
			// With 10 files and offset 3, 3 + 7 is not below 10, so down is disabled and rows show
			// files 3 to 9.
			downButton.interactable = buttonOffset + 7 < fileList.Count;
			// Row i is shown only when a file exists at buttonOffset + i; with two files at offset
			// 0, only rows 0 and 1 appear.
			loadGameButton0.gameObject.SetActive(fileList.Count > buttonOffset);
			if (fileList.Count > buttonOffset)
			{
				loadGameButton0.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset].Name.Replace(".SSV", string.Empty);
				loadGameButton0.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton0.interactable = !LoadSelected || LoadedID != 0;
			}
			loadGameButton1.gameObject.SetActive(fileList.Count > buttonOffset + 1);
			if (fileList.Count > buttonOffset + 1)
			{
				loadGameButton1.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset+1].Name.Replace(".SSV", string.Empty);
				loadGameButton1.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset+1].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton1.interactable = !LoadSelected || LoadedID != 1;
			}
			loadGameButton2.gameObject.SetActive(fileList.Count > buttonOffset + 2);
			if (fileList.Count > buttonOffset + 2)
			{
				loadGameButton2.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 2].Name.Replace(".SSV", string.Empty);
				loadGameButton2.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 2].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);

				//Set Disabled
				loadGameButton2.interactable = !LoadSelected || LoadedID != 2;
			}
			loadGameButton3.gameObject.SetActive(fileList.Count > buttonOffset + 3);
			if (fileList.Count > buttonOffset + 3)
			{
				loadGameButton3.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 3].Name.Replace(".SSV", string.Empty);
				loadGameButton3.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 3].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton3.interactable = !LoadSelected || LoadedID != 3;
			}
			loadGameButton4.gameObject.SetActive(fileList.Count > buttonOffset + 4);
			if (fileList.Count > buttonOffset + 4)
			{
				loadGameButton4.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 4].Name.Replace(".SSV", string.Empty);
				loadGameButton4.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 4].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton4.interactable = !LoadSelected || LoadedID != 4;
			}
			loadGameButton5.gameObject.SetActive(fileList.Count > buttonOffset + 5);
			if (fileList.Count > buttonOffset + 5)
			{
				loadGameButton5.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 5].Name.Replace(".SSV", string.Empty);
				loadGameButton5.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 5].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton5.interactable = !LoadSelected || LoadedID != 5;
			}
			loadGameButton6.gameObject.SetActive(fileList.Count > buttonOffset + 6);
			if (fileList.Count > buttonOffset + 6)
			{
				loadGameButton6.gameObject.transform.FindChild("LoadGameFileText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 6].Name.Replace(".SSV", string.Empty);
				loadGameButton6.gameObject.transform.FindChild("LoadGameDateText").gameObject.GetComponent<Text>().text = fileList[buttonOffset + 6].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				
				//Set Disabled
				loadGameButton6.interactable = !LoadSelected || LoadedID != 6;
			}

			DeleteSaveButton.interactable = LoadSelected;
			ConfirmLoadButton.interactable = LoadSelected;

			//Reset the warning
			if (!LoadSelected) 
			{
				DeleteWarning.SetActive(false);
			}
		}
		else
		{
			buttonOffset = 0;
		}
	}

	/// <summary>
	/// Nothing is read from disk here; the file is resolved later from this row and the current
	/// offset.
	/// </summary>
	public void LoadFromMainMenu(int loadId)
	{
		PlayMouseClickButton();
		LoadedID = loadId;

		LoadSelected = true;
	}

	public void LoadFromMidGame(int loadId)
	{
		PlayMouseClickButton();
		LoadedID = loadId;

		LoadSelected = true;
	}

	/// <summary>
	/// Restores the offset that LoadGame stored on Player.Commander before the level change.
	/// </summary>
	public void SetOffSet()
	{
		buttonOffset = Player.Commander.RequestButtonOffset;
	}

	/// <summary>
	/// The flag and offset go on Player.Commander first, so they are there after
	/// Application.LoadLevel(4); that branch reads no file here.
	/// </summary>
	public void LoadGame(bool isMainMenuLoad = false)
	{
		Player.Commander.RequestedGameLoad = isMainMenuLoad;
		Player.Commander.RequestButtonOffset = buttonOffset;
		if (Application.loadedLevel != 4)
		{
			Application.LoadLevel(4);
		}
		else
		{
			// Clears the UI, selections and travel state before the loaders run.
			CanvasControls.CanvasController.CombatCanvasActivation(false);
			Player.commander_controls.removeSelectedCrewMember();
			Player.commander_controls.RemoveSelectedShipObject();
			Player.commander_controls.RemoveSelectedRoom();
			Player.commander_controls.IsWarping = false;
			Player.commander_controls.IsTraveling = false;
			Player.commander_controls.AutoPilotEnabled = false;

			var dir = new DirectoryInfo(Application.persistentDataPath);
			var fileList = dir.GetFiles("*.SSV")
				.OrderByDescending(f => f.LastWriteTime)
				.ToList();

			// The row is resolved against a fresh listing, using RequestedLoadId set by
			// ConfirmLoadGame.
			string FilePath = fileList[buttonOffset + Player.Commander.RequestedLoadId].Name;

			ResearchSystem.LoadResearchSystem(FilePath);
			GalaxyMap.LoadGalaxyMap(FilePath);
			SectorManager.LoadSectorSystem(FilePath);
			TutorialManager.LoadTutorialManager(FilePath);
			time.gameTime.LoadGameTime(FilePath);
			ShipMessages.LoadShipMessages(FilePath);
			RoomsControls.rooms.LoadRooms(FilePath);
			ship_objects.LoadShipObjects(FilePath);
			Player.Commander.LoadCommanderSettings(FilePath);
			// The floor map, walk maps and path finding are rebuilt after rooms and ship objects
			// load and before the crew loader runs.
			battleships.createFloorMap();
			RoomsControls.rooms.updateWalkMaps();
			RoomsControls.rooms.UpdatePathFinding();
			CrewMembers.CompleteCrew.LoadCrewMembers(FilePath);
			IntroGameSystem.IntroManager.LoadIntroManager(FilePath);

			//Load Complete
			CloseLoadGameCanvas();
		}
	}

	/// <summary>
	/// There is no bounds check here; the offset stays in range because Update disables the button
	/// at 0. Scrolling clears the selection because the row would then point at a different file.
	/// </summary>
	public void UpButton()
	{
		PlayMouseClickButton();
		buttonOffset--;
		LoadSelected = false;
	}

	public void DownButton()
	{
		PlayMouseClickButton();
		buttonOffset++;
		LoadSelected = false;
	}

	public void CloseLoadGameCanvas()
	{
		PlayMouseClickButton();
		// Clearing LoadSelected below also makes Update hide the delete warning.
		LoadGameCanvas.enabled = false;
		// A load from the title menu starts play instead of returning to the pause menu.
		if (Application.loadedLevel == 4 && !Player.Commander.RequestedGameLoad)
			OptionsCanvas.enabled = true;
		LoadSelected = false;
	}

	public void PlayMouseOverButton()
	{
		// Both sounds need an AudioSource on this object.
		Sound.sfx.playOneShotFx(this.GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
	}

	public void PlayMouseClickButton()
	{
		Sound.sfx.playOneShotFx(this.GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
	}

	/// <summary>
	/// RequestedLoadId is set before LoadGame because LoadGame reads it. From any level below 4,
	/// isMainMenuLoad is true, so closing later does not reopen the options canvas.
	/// </summary>
	public void ConfirmLoadGame()
	{
		PlayMouseClickButton();
		Player.Commander.RequestedLoadId = LoadedID;
		LoadGame(Application.loadedLevel < 4);
		LoadSelected = false;
	}

	/// <summary>
	/// Needs a selection on a listed file, since the index is buttonOffset + LoadedID.
	/// NoSaveFileText reflects the count before the deletion; Update corrects it on the next frame.
	/// If ES2 reports no such file, the selection is kept.
	/// </summary>
	public void DeleteSavedGame()
	{
		var dir = new DirectoryInfo(Application.persistentDataPath);
		var fileList = dir.GetFiles("*.SSV")
			.OrderByDescending(f => f.LastWriteTime)
				.ToList();
		NoSaveFileText.gameObject.SetActive(fileList.Count == 0);

		//Delete File
		if(ES2.Exists(fileList[buttonOffset+LoadedID].Name))
		{
			ES2.Delete(fileList[buttonOffset+LoadedID].Name);
			LoadSelected = false;
		}
	}
	
	public void ShowDeleteWarning()
	{
		// Update hides the warning again whenever no row is selected.
		DeleteWarning.SetActive(true);
	}
	
	public void HideDeleteWarning()
	{
		DeleteWarning.SetActive(false);
	}
}
