/*
 * Drives the save-game screen: while its canvas is shown, Update rereads the save files from
 * Application.persistentDataPath on every frame, newest first, and writes their names and write
 * times onto a page of seven slot buttons scrolled by buttonOffset. Clicking a slot records its
 * page index in selectedFile. SaveFile then builds a file name from either the new-name input
 * field or that slot's label text, so the name saved to is whatever Update last displayed.
 * SaveGame passes that one name to each game subsystem in turn, then closes the screen and shows
 * the options canvas again.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class SaveGameScript : MonoBehaviour {

	/// <summary>
	/// Slot 0 doubles as the new-save entry while the list is scrolled to the top; once scrolled
	/// down it shows the file just before slot 1's.
	/// </summary>
	public Button saveGameButton0;
	public Button saveGameButton1;
	public Button saveGameButton2;
	public Button saveGameButton3;
	public Button saveGameButton4;
	public Button saveGameButton5;
	public Button saveGameButton6;
	/// <summary>
	/// Update enables or disables these from buttonOffset and the file count; UpButton and
	/// DownButton do no bounds checks of their own.
	/// </summary>
	public Button upButton;
	public Button downButton;
	public Button newSaveGameButton;
	public Button oldSaveGameButton;
	public GameObject NewSaveFilePanel;
	public InputField NewSaveInputField;
	public Text NewSaveGameFileText;
	public Text WarningText;
	

	private Canvas SaveGameCanvas;
	private Canvas OptionsCanvas;
	/// <summary>
	/// How many files the page is scrolled past: slot n from 1 to 6 shows file buttonOffset + n - 1
	/// of the newest-first list, and slot 0 shows file buttonOffset - 1.
	/// </summary>
	private int buttonOffset = 0;
	/// <summary>
	/// Page index 0 to 6 of the clicked slot, not an index into the file list; 0 is also the value
	/// after a reset.
	/// </summary>
	private int selectedFile = 0;
	// Use this for initialization
	void Start () {
		// Both canvases are looked up once; OptionsCanvas is found by name, so the scene needs a
		// GameObject called OptionsCanvas or the GetComponent call here throws.
		SaveGameCanvas = gameObject.GetComponent<Canvas>();
		OptionsCanvas = GameObject.Find("OptionsCanvas").GetComponent<Canvas>();
		// The screen starts hidden, along with the new-name panel.
		SaveGameCanvas.enabled = false;
		NewSaveFilePanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// isActiveAndEnabled is false while the canvas is disabled, which sends every hidden frame
		// to the else branch that resets paging.
		if (SaveGameCanvas.isActiveAndEnabled)
		{
			// The directory is listed again on each frame the screen is open, so the page reflects
			// files added or removed since the last frame.
			DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
			// Gets all the SSV files, sorts by last write time
			List<FileInfo> savedFiles = dir.GetFiles("*.SSV").OrderByDescending(f => f.LastWriteTime).ToList<FileInfo>();
			
			upButton.interactable = (buttonOffset > 0);
			// Example with 10 files: down stays enabled while buttonOffset + 6 < 10, so the
			// deepest offset is 4, where slot 6 shows file 4 + 5 = 9, the last one. With six or
			// fewer files down is never enabled and the offset stays 0.
			downButton.interactable = ((buttonOffset + 6) < savedFiles.Count);

			// At offset 0 slot 0 shows only the new-save caption; past the top it hides that
			// caption and shows a file's name and date instead.
			NewSaveGameFileText.gameObject.SetActive(buttonOffset == 0);
			saveGameButton0.gameObject.transform.FindChild("SaveGameFileText").gameObject.SetActive((buttonOffset > 0));
			saveGameButton0.gameObject.transform.FindChild("SaveGameDateText").gameObject.SetActive((buttonOffset > 0));
			if (buttonOffset > 0)
			{

				// Strips the extension for display; GetSaveFileName later appends ".SSV" to this
				// same label text to rebuild the file name.
				saveGameButton0.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset-1].Name.Replace(".SSV", string.Empty);
				// Invariant culture keeps the month-first, 24-hour format with milliseconds the
				// same under every system locale.
				saveGameButton0.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset-1].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                               CultureInfo.InvariantCulture);
			}
			
			// Overwriting is allowed once a file slot is selected: either selectedFile is 1 to 6,
			// or slot 0 was clicked while scrolled down, which SaveGameButton marks by making slot
			// 0 non-interactable.
			oldSaveGameButton.interactable = (selectedFile > 0) || !saveGameButton0.interactable;
			// Each of slots 1 to 6 appears only when the list holds at least that many files;
			// reaching a nonzero offset needs more than six files, which keeps the indexes read
			// below in range.
			saveGameButton1.gameObject.SetActive(savedFiles.Count > 0);
			if (savedFiles.Count > 0)
			{
				saveGameButton1.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset].Name.Replace(".SSV", string.Empty);
				saveGameButton1.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}

			saveGameButton2.gameObject.SetActive(savedFiles.Count > 1);
			if (savedFiles.Count > 1)
			{
				saveGameButton2.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+1].Name.Replace(".SSV", string.Empty);
				saveGameButton2.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+1].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}

			saveGameButton3.gameObject.SetActive(savedFiles.Count > 2);
			if (savedFiles.Count > 2)
			{
				saveGameButton3.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+2].Name.Replace(".SSV", string.Empty);
				saveGameButton3.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+2].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}

			saveGameButton4.gameObject.SetActive(savedFiles.Count > 3);
			if (savedFiles.Count > 3)
			{
				saveGameButton4.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+3].Name.Replace(".SSV", string.Empty);
				saveGameButton4.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+3].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}

			saveGameButton5.gameObject.SetActive(savedFiles.Count > 4);
			if (savedFiles.Count > 4)
			{
				saveGameButton5.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+4].Name.Replace(".SSV", string.Empty);
				saveGameButton5.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+4].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}

			saveGameButton6.gameObject.SetActive(savedFiles.Count > 5);
			if (savedFiles.Count > 5)
			{
				saveGameButton6.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+5].Name.Replace(".SSV", string.Empty);
				saveGameButton6.gameObject.transform.FindChild("SaveGameDateText").gameObject.GetComponent<Text>().text = savedFiles[buttonOffset+5].LastWriteTime.ToString("MM/dd/yyyy HH:mm:ss.fff", 
					                                                                                                                                 CultureInfo.InvariantCulture);
			}


			// If the NewSaveFilePanel is active, check for name clashes
			if (NewSaveFilePanel.activeSelf)
			{
				bool foundFile = false;
				foreach(FileInfo file in savedFiles)
				{
					// Compares case-insensitively by lowercasing both sides, so a typed "Save1"
					// clashes with an existing "save1.SSV".
					if (file.Name.Replace(".SSV", string.Empty).ToLower() == NewSaveInputField.text.ToLower())
					{
						foundFile = true;
						break;
					}
				}
				WarningText.gameObject.SetActive(foundFile);
				// Creating is allowed only for a non-empty name that matches no existing file.
				newSaveGameButton.interactable = !foundFile && !string.IsNullOrEmpty(NewSaveInputField.text);
				if (foundFile)
				{
					WarningText.text = "Filename exists.  Please create a new file name.";
				}
			}
		}
		else
		{
			// Leaving the screen returns paging to the top with no slot chosen, so reopening
			// starts there.
			buttonOffset = 0;
			selectedFile = 0;
		}
	}

	/// <summary>
	/// Re-enables every slot; a non-interactable slot is how the current selection is shown, so
	/// this clears the previous mark.
	/// </summary>
	void ResetInteractables()
	{
		saveGameButton0.interactable = true;
		saveGameButton1.interactable = true;
		saveGameButton2.interactable = true;
		saveGameButton3.interactable = true;
		saveGameButton4.interactable = true;
		saveGameButton5.interactable = true;
		saveGameButton6.interactable = true;
	}

	/// <summary>
	/// Called with a slot id 0 to 6. Slot 0 at the top opens the new-name panel instead of marking
	/// a selection; otherwise the clicked slot is made non-interactable to mark it. An id outside 0
	/// to 6 is still stored in selectedFile but marks no slot.
	/// </summary>
	public void SaveGameButton(int id)
	{
		ResetInteractables();
		//keep track of highlighted file
		selectedFile = id;
		if (id == 0 && buttonOffset == 0)
		{
			NewSaveFilePanel.SetActive(true);
		}
		else
		{
			switch (id)
			{
				case 0:
					saveGameButton0.interactable = false;
				break;
				case 1:
					saveGameButton1.interactable = false;
				break;
				case 2:
					saveGameButton2.interactable = false;
				break;
				case 3:
					saveGameButton3.interactable = false;
				break;
				case 4:
					saveGameButton4.interactable = false;
				break;
				case 5:
					saveGameButton5.interactable = false;
				break;
				case 6:
					saveGameButton6.interactable = false;
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the file name from the label text Update last wrote on the selected slot plus the
	/// extension; for a selectedFile outside 0 to 6 only the extension is returned.
	/// </summary>
	string GetSaveFileName()
	{
		string file = ".SSV";
		switch (selectedFile)
		{
			case 0:
				file = saveGameButton0.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 1:
				file = saveGameButton1.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 2:
				file = saveGameButton2.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 3:
				file = saveGameButton3.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 4:
				file = saveGameButton4.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 5:
				file = saveGameButton5.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
			case 6:
				file = saveGameButton6.gameObject.transform.FindChild("SaveGameFileText").gameObject.GetComponent<Text>().text + file;
				break;
		}
		return file;

	}

	/// <summary>
	/// isNewFile true takes the typed name, which Update has already checked for clashes and
	/// emptiness; false reuses the selected slot's existing file name.
	/// </summary>
	public void SaveFile(bool isNewFile)
	{
		string file = ".SSV";
		if (isNewFile)
		{
			file = NewSaveInputField.text + file;

		}
		else
		{
			file = GetSaveFileName();
		}
		SaveGame(file);
	}

	/// <summary>
	/// Writes a full save into one file. Any existing file of that name is deleted first, so the
	/// new save does not start from the older file's contents; each subsystem's Save call then
	/// receives the same file name, in the order listed.
	/// </summary>
	void SaveGame(string saveFile)
	{
		// Delete the file if it exists
		if (ES2.Exists(saveFile))
		{
			ES2.Delete(saveFile);
		}
		Research.ResearchSystem.SaveResearchSystem (saveFile);
		Map.GalaxyMap.SaveGalaxyMap (saveFile);
		SectorSystem.SectorManager.SaveSectorSystem (saveFile);
		Tutorials.TutorialManager.SaveTutorialManager(saveFile);
		time.gameTime.SaveGameTime (saveFile);
		shipEvents.ShipMessages.SaveShipMessages (saveFile);
		RoomsControls.rooms.SaveRooms (saveFile);
		shipObjects.ship_objects.SaveShipObjects (saveFile);
		CrewMembers.CompleteCrew.SaveCrewMembers (saveFile);
		IntroGameSystem.IntroManager.SaveIntroManager (saveFile);
		Player.Commander.SaveCommanderSettings (saveFile);

		// Runs only after every subsystem has been given the file: the input text is cleared, the
		// panel and save canvas are hidden, the options canvas is shown, and the selection is
		// cleared.
		CloseNewFileSave();
		CloseSaveGameCanvas();

		selectedFile = 0;
		ResetInteractables();
	}
	
	public void UpButton()
	{
		// No lower bound here; Update makes the up button non-interactable at offset 0.
		buttonOffset--;
	}
	
	public void DownButton()
	{
		// No upper bound here; Update disables the down button once buttonOffset + 6 reaches the
		// file count.
		buttonOffset++;
	}

	public void CloseNewFileSave()
	{
		NewSaveInputField.text = string.Empty;
		NewSaveFilePanel.SetActive(false);
	}

	public void CloseSaveGameCanvas()
	{
		SaveGameCanvas.enabled = false;
		OptionsCanvas.enabled = true;
	}

	public void PlayMouseOverButton()
	{
		// Plays through the AudioSource on this same GameObject with a volume scale of 1.
		Sound.sfx.playOneShotFx (GetComponent<AudioSource> (), Globals.GlobalVariables.menuHover, 1f);
	}

	public void PlayMouseClickButton()
	{
		Sound.sfx.playOneShotFx (GetComponent<AudioSource> (), Globals.GlobalVariables.menuClick, 1f);
	}
}
