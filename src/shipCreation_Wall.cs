/*
 * Controls one ship-grid tile, both during room building and in play. The tile's name holds
 * underscore-separated fields: a leading field, then y, then x, along with keywords such as empty,
 * tunnel, up, down and hangar that mark its state. Each frame, Update uses EmptyNameCheck to set
 * the layer, toggles the build highlight, and chooses a lit or diffuse material from room
 * occupancy. On click and hover, the build selection decides the action. With walls selected, a
 * click on an empty tile starts a wall and sets mouseClicked, and hovering other empty tiles then
 * passes them to newWall. With destroy selected, a click selects room tiles. With objects
 * selected, hovering shows wallEntrance and a click places an object. Outside building, in level
 * 4, hovering shows room labels and a click selects rooms.
 */
using UnityEngine;
using System;
using PathFinding;
using Player;
using time;
using RoomsControls;
using Globals;
using shipObjects;
using Tutorials;
using Sound;
using gameGUI;
using CanvasControls;

public class shipCreation_Wall : MonoBehaviour 
{
	/// <summary>
	/// StartBuildRoom plays on the first wall click, PlaceObjectSound on a successful placement,
	/// and BuildRoomSound on a mouse-up that checkForValidRoom accepts.
	/// </summary>
	public AudioClip BuildRoomSound, PlaceObjectSound, DestroyObjectSound, StartBuildRoom;
	private GameObject RoomBuildingHighlight;
	/// <summary>
	/// This flag is cleared when the tile has no highlight child, so Update never touches a null
	/// highlight.
	/// </summary>
	private bool IsRoomBuildingHighlight = true;
	private string CurrentName = string.Empty;
	private string PreviousName = string.Empty;

	// Use this for initialization
	void Start () 
	{
		if(transform.FindChild("RoomBuildingHighlight") != null)
		{
			RoomBuildingHighlight = transform.FindChild("RoomBuildingHighlight").gameObject;
		}else
			IsRoomBuildingHighlight = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Tiles that count as empty use the Default layer, and built room tiles use RoomLayer.
		if(EmptyNameCheck())
		{
			gameObject.layer = LayerMask.NameToLayer("Default");
		}else
		{
			gameObject.layer = LayerMask.NameToLayer("RoomLayer");
		}

		if(IsRoomBuildingHighlight)
		{
			RoomBuildingHighlight.SetActive(IsRoomHighlightActive());
		}
		
		PreviousName = gameObject.name;
		if(!EmptyNameCheck())
		{
			// Materials are set only when the name has at least three fields.
			string[] tempArray = gameObject.name.Split('_');
			int y = 4, x = 0;
			if(tempArray.Length > 2)
			{
				// Field 1 is y and field 2 is x; for example, a_2_5 looks up getRoom(5, 2).
				y = Convert.ToInt32(tempArray[1]);
				x = Convert.ToInt32(tempArray[2]);
				room tempR = rooms.getRoom(x, y);
				bool ToDiffuse = false;
				
				// Hangars and tiles with no room keep their current material.
				if(tempR != null && !(tempR is hangar))
				{
					// A room is lit with the default material when lights are always on or the
					// build canvas is open; otherwise it is lit only while some crew member is
					// inside it, and it falls back to diffuse.
					if(rooms.roomLightsAlwaysOn || CanvasController.IsBuildRoomsCanvasActive())
					{
						gameObject.GetComponent<SpriteRenderer>().material = GlobalVariables.DefaultSpriteMaterial;
						ToDiffuse = true;
					}else
					{
						foreach(CrewMembers.LifeForm lf in CrewMembers.CompleteCrew.currentCrew)
						{
							if(rooms.IsInARoom(lf, tempR))
							{
								if(gameObject.GetComponent<SpriteRenderer>() != null)
								{
									gameObject.GetComponent<SpriteRenderer>().material = GlobalVariables.DefaultSpriteMaterial;
									ToDiffuse = true;
									break;
								}
							}
						}
					}
					if(!ToDiffuse)
						gameObject.GetComponent<SpriteRenderer>().material = GlobalVariables.DiffuseSpriteMaterial;
				}
			}
		}else
		{
			// Tiles that count as empty are always drawn diffuse.
			gameObject.GetComponent<SpriteRenderer>().material = GlobalVariables.DiffuseSpriteMaterial;
		}
		
		CurrentName = gameObject.name;
	}
	
	/// <summary>
	/// Returns true only when all of these hold: the build canvas is open, walls are selected, the
	/// tile counts as empty, there are either no walls yet or the tile is next to a wall sprite,
	/// and isRoomToBuild accepts the tile.
	/// </summary>
	private bool IsRoomHighlightActive()
	{
		if(CanvasController.IsBuildRoomsCanvasActive() && shipSelection.battleships.currentBuildSelection == shipSelection.BuildSelections.WallSelection && EmptyNameCheck())
		{
			if((shipSelection.ship_Selection.GetWallList().Count == 0 || shipSelection.ship_Selection.IsAdjacentSpriteWall(GetComponent<SpriteRenderer>())))
			{
				if(shipSelection.ship_Selection.isRoomToBuild(gameObject))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Treats a tile as empty when its name contains empty, tunnel or up, ignoring case. On
	/// MediumTransportShip and HeavyBattleCruiser ships, tunnel or up tiles in row 4 do not count
	/// as empty. For example, on those ships tunnel_4_3 gives false and tunnel_2_3 gives true.
	/// </summary>
	private bool EmptyNameCheck()
	{
		string[] tempNameArray = gameObject.name.Split('_');
		int temp = 4;
		if(tempNameArray.Length > 0)
		{
			// Field 1 is read as the row, as in Update.
			temp = Convert.ToInt32(tempNameArray[1]);
		}

		if(Player.Commander.commanderShip.GetResearchShipType() == Research.ResearchShipControls.MediumTransportShip
		   || Player.Commander.commanderShip.GetResearchShipType() == Research.ResearchShipControls.HeavyBattleCruiser)
		{
			if(temp == 4)
			{
				if(gameObject.name.ToLower().Contains("tunnel") || gameObject.name.ToLower().Contains("up"))
				{
					return false;
				}
			}
		}
		return gameObject.name.ToLower().Contains("empty") || gameObject.name.ToLower().Contains("tunnel") || gameObject.name.ToLower().Contains("up");
	}

	void OnLeftClick()
	{
		if(gameGUI.masterGUI.CheckOverGUI())
			return;
		
		if(!shipSelection.battleships.destroyPrompt && !gameGUI.masterGUI.CheckOverGUI() && CanvasController.IsBuildRoomsCanvasActive())
		{
			// Tiles named down, up, hangar or tunnel ignore build clicks.
			if(!gameObject.name.Contains("down") && !gameObject.name.Contains("up") && !gameObject.name.Contains("hangar") && !gameObject.name.Contains("tunnel"))
			{
				switch(shipSelection.battleships.getCurrentBuildSelection())
				{
					case shipSelection.BuildSelections.WallSelection:
					{
						// A wall can start only when selectedRoom is not 10, the tile is empty and
						// isRoomToBuild accepts it.
						if(shipSelection.battleships.selectedRoom != 10 && gameObject.name.Contains("empty") && shipSelection.ship_Selection.isRoomToBuild(gameObject))
						{
							SpriteRenderer oldSprite = GetComponent<SpriteRenderer>();
							if(shipSelection.ship_Selection.checkEmptySprite(oldSprite.sprite))
							{
								// The empty sprite becomes a red wall and is recorded with
								// originalWall. Setting mouseClicked makes OnMouseOver pass later
								// empty tiles to newWall.
								oldSprite.sprite = shipSelection.ship_Selection.placeWall(shipObjects.ship_objects.selectedWall);
								oldSprite.color = Color.red;
								shipSelection.ship_Selection.originalWall(oldSprite);
								shipSelection.ship_Selection.mouseClicked = true;
								if(GetComponent<AudioSource>() != null && StartBuildRoom != null)
									sfx.playOneShotFx(GetComponent<AudioSource>(), StartBuildRoom);
							}
						}
					}break;
					case shipSelection.BuildSelections.DestroySelection:
					{
						DeleteRoomSelection();
					}break;
					case shipSelection.BuildSelections.ObjectSelection:
					{
						// Objects can be placed only on tiles whose sprite is not empty.
						if(!GetComponent<SpriteRenderer>().sprite.name.Contains("empty"))
						{
							string[] tempName = gameObject.name.Split('_');
							// The y and x fields give the room id, and the click does nothing if
							// no room exists there.
							int yPos = Convert.ToInt32(tempName[1]);
							int xPos = Convert.ToInt32(tempName[2]);
							int id = rooms.getRoomId(xPos, yPos);
							room currRoom = rooms.getRoom(id);
							if(currRoom == null)
								return;
							GameObject newObject = ship_objects.getGameObject(2);
							if(newObject != null)
							{
								ObjectList.ObjectTypes type = ship_objects.getGameObjectType(newObject);
								ship_object newObj = ship_objects.getObjectClass(type);
								// A successful placement completes the PlaceAnObject tutorial
								// objective and plays the place sound; a failure plays the fail
								// click.
								if(ship_object_creation.drawFinalObject(currRoom, gameObject, xPos, -1, yPos, true, null, type, null))
								{
									TutorialManager.CompleteTutorialObjective(TutorialObjectives.PlaceAnObject);
									if(GetComponent<AudioSource>() != null && PlaceObjectSound != null)
										sfx.playOneShotFx(GetComponent<AudioSource>(), PlaceObjectSound);
								}else
								{
									sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuFailClick);
								}
							}
						}
					}break;
				}
			}
		}else if(Application.loadedLevel == 4)
		{
			string[] roomPosition = gameObject.name.Split('_');
			string tempName = gameObject.name;
			if(!tempName.Contains("empty")  && !tempName.Contains("down") && !tempName.Contains("up"))
			{
				int id = rooms.getRoomId(Convert.ToInt32(roomPosition[2]), Convert.ToInt32(roomPosition[1]));
				commander_controls.selectRoom(RoomsControls.rooms.getRoom(id));
			}
		}
	}

	/// <summary>
	/// For a non-empty tile, passes field 0 (the length), then y and x, with false to
	/// selectRoomTiles.
	/// </summary>
	public void DeleteRoomSelection ()
	{
		if(!gameObject.name.Contains("empty"))
		{
			string[] tempString = gameObject.name.Split('_');
			int totalArrayLength = Convert.ToInt32(tempString[0]);
			int yValue = Convert.ToInt32(tempString[1]);
			int xValue = Convert.ToInt32(tempString[2]);
			
			shipSelection.ship_Selection.selectRoomTiles(totalArrayLength, yValue, xValue, false);
			
		}
	}

	/// <summary>
	/// The first matching branch wins. In level 4 outside building, the room label is shown. During
	/// wall building, the build cursor is set and an active wall is extended. During object
	/// building on non-empty, non-hangar tiles, an object preview is shown.
	/// </summary>
	void OnMouseOver()
	{
		if(gameGUI.masterGUI.CheckOverGUI())
			return;

		if(Application.loadedLevel == 4 && !CanvasController.IsBuildRoomsCanvasActive())
		{
			if(gameObject.name.Contains("hangar"))
			{
				commander_controls.enableRoomLabel("Hangar");
			}else if(!gameObject.name.Contains("empty") && !gameObject.name.Contains("down") && !gameObject.name.Contains("up") && !gameObject.name.Contains("tunnel"))
			{
				string[] tempString = gameObject.name.Split('_');
				if(tempString.Length >= 3)
				{
					int totalArrayLength = Convert.ToInt32(tempString[0]);
					int yValue = Convert.ToInt32(tempString[1]);
					int xValue = Convert.ToInt32(tempString[2]);
					// The label comes from the tile at x, 2, y in tileManager.
					commander_controls.enableRoomLabel(tileManager.findTile(xValue, 2, yValue).roomType);
				}
			}
		}else if(CanvasController.IsBuildRoomsCanvasActive() && shipSelection.battleships.getCurrentBuildSelection() == shipSelection.BuildSelections.WallSelection)
		{
			Cursor.SetCursor(GlobalVariables.buildIcon, Vector2.zero, CursorMode.Auto);
			CanvasController.HideInteractionTip();
			if(!gameObject.name.Contains("down") && !gameObject.name.Contains("up") && !gameObject.name.Contains("hangar") && !gameObject.name.Contains("tunnel") && 
			   shipSelection.ship_Selection.mouseClicked && gameObject.name.Contains("empty"))
			{
				SpriteRenderer oldSprite = GetComponent<SpriteRenderer>();
				shipSelection.ship_Selection.newWall(oldSprite);
			}
		}else if(CanvasController.IsBuildRoomsCanvasActive() && !gameObject.name.Contains("hangar") && 
		         shipSelection.battleships.getCurrentBuildSelection() == shipSelection.BuildSelections.ObjectSelection && !gameObject.GetComponent<SpriteRenderer>().sprite.name.Contains("empty"))
		{
			Cursor.SetCursor(GlobalVariables.buildIcon, Vector2.zero, CursorMode.Auto);
			CanvasController.HideInteractionTip();
			// Previews are skipped when the selected room's walk map is HANGAR.
			if(shipSelection.battleships.getWalkMap(shipSelection.battleships.getSelectedRoom()) == WalkMap.walkPositions.HANGAR)
				return;
			string[] tempString = gameObject.name.Split('_');
			string type = tempString[0];
			int yPos = Convert.ToInt32(tempString[1]);
			int xPos = Convert.ToInt32(tempString[2]);
			int id = rooms.getRoomId(xPos, yPos);
			// Here field 0 is compared as a type name, so it is used both as a type and as a
			// length.
			if(type != "empty" && type != "up" && type != "down")
			{
				room currRoom = rooms.getRoom(id);
				ship_object_creation.wallEntrance(currRoom, gameObject, xPos, 2, yPos);
			}
		}
	}
	/// <summary>
	/// Hides the room label outside building; in build mode, removes temporary objects.
	/// </summary>
	void OnMouseExit()
	{
		if(Application.loadedLevel == 4 && !CanvasController.IsBuildRoomsCanvasActive())
		{
			commander_controls.disableRoomLabel();
		}else if(CanvasController.IsBuildRoomsCanvasActive())
		{
			ship_object_creation.removeTempObjects();
		}
	}


	void OnMouseUp()
	{
		// When GUIUtility.hotControl is non-zero, an IMGUI control holds the mouse, so the release
		// is not treated as a build action.
		if(GUIUtility.hotControl != 0)
			return;
		
		if(CanvasController.IsBuildRoomsCanvasActive() && shipSelection.battleships.getCurrentBuildSelection() == shipSelection.BuildSelections.WallSelection)
		{
			if(shipSelection.ship_Selection.checkForValidRoom())
				if(GetComponent<AudioSource>() != null && BuildRoomSound != null)
					sfx.playOneShotFx(GetComponent<AudioSource>(), BuildRoomSound);
		}
	}

}
