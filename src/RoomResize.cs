/*
 * Runs one of four arrow buttons that move a wall of a neighbouring room by one tile while rooms
 * are being built. Start reads the floor and tile from the grandparent's name and the button kind
 * from its own name. Update recomputes whether the button is usable, then tints or hides it. A
 * left click calls one of four wall methods that all lead into ChangeRoomLayout, which removes the
 * room, adds it back with shifted walls and re-places whichever of its objects still fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomResize : MonoBehaviour {

	private GameObject parentObject;
	public AudioClip BuildRoomSound;
	private string floorId = "0";
	private string tileId = "0";
	/// <summary>
	/// The neighbour tile that an increase button checks for emptiness: tile - 1 for IncreaseLeft
	/// and DecreaseRight, tile + 1 for the other two.
	/// </summary>
	private string tileNextId = string.Empty;
	private bool isDecreaseLeft;
	private bool isIncreaseLeft;
	private bool isDecreaseRight;
	private bool isIncreaseRight;
	private bool isButtonEnabled;
	private bool MouseHover;

	private AudioSource myAudioSource;

	// Use this for initialization
	void Start () {
		parentObject = this.gameObject.transform.parent.parent.gameObject;
		floorId = parentObject.name.Split ('_') [1];
		tileId = parentObject.name.Split ('_') [2];

		if (this.name.Contains ("DecreaseRightRoomSize")) {
			tileNextId = (System.Convert.ToInt32 (tileId) - 1).ToString ();
			isDecreaseRight = true;
		} else if (this.name.Contains ("IncreaseRightRoomSize")) {
			tileNextId = (System.Convert.ToInt32 (tileId) + 1).ToString ();
			isIncreaseRight = true;
		} else if (this.name.Contains ("DecreaseLeftRoomSize")) {
			tileNextId = (System.Convert.ToInt32 (tileId) + 1).ToString ();
			isDecreaseLeft = true;
		} else if (this.name.Contains ("IncreaseLeftRoomSize")) {
			tileNextId = (System.Convert.ToInt32 (tileId) - 1).ToString ();
			isIncreaseLeft = true;
		}

		if (this.gameObject.transform.parent.parent.GetComponent<AudioSource> () != null) {
			myAudioSource = this.gameObject.transform.parent.parent.GetComponent<AudioSource> ();
		}

		// Calling Update once here sets the colour and visibility before the first frame is drawn.
		Update ();
	}
	
	// Update is called once per frame
	void Update () {

		// This flag is cached for the frame and is the only gate on clicks and hover sounds.
		isButtonEnabled = CanvasControls.CanvasController.IsBuildRoomsCanvasActive () && shipSelection.battleships.currentBuildSelection != shipSelection.BuildSelections.DestroySelection && IsValidRoomPlacement();

		if(MouseHover)
		{
			this.gameObject.GetComponent<SpriteRenderer> ().color = Color.cyan;
		} else {
			this.gameObject.GetComponent<SpriteRenderer> ().color = isButtonEnabled ? Color.white : Color.grey;
		}


		// The sprite stays visible, greyed, when the placement is invalid; it is hidden only when
		// the canvas is closed or the destroy tool is selected.
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = CanvasControls.CanvasController.IsBuildRoomsCanvasActive() && shipSelection.battleships.currentBuildSelection != shipSelection.BuildSelections.DestroySelection;
	}

	bool IsValidRoomPlacement()
	{
		
		if(isIncreaseLeft || isIncreaseRight)
		{
			foreach(GameObject floorTile in shipSelection.battleships.GetFloorPlanObjects())
			{
				// An increase is allowed only if the adjacent floor tile of this floor is still an
				// empty sprite.
				if(floorTile.name == string.Format("empty_{0}_{1}", floorId, tileNextId))
				{
					if(floorTile.GetComponent<SpriteRenderer>() != null && floorTile.GetComponent<SpriteRenderer>().sprite.name == "empty")
					{
						return true;
					}
				}
			}
		} else if (isDecreaseLeft)
		{
			RoomsControls.room DecreaseRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32 (tileId) + 1, System.Convert.ToInt32 (floorId));

			// The strict comparison keeps a shrink from going below the minimum: with a minimum of
			// 4, a width of 5 may shrink to 4, but a width of 4 is refused.
			if(DecreaseRoom.rightWall - DecreaseRoom.leftWall > shipSelection.ship_Selection.GetMinimumRoomSize(DecreaseRoom.floorType))
			{
				return true;
			}

		} else if (isDecreaseRight)
		{
			RoomsControls.room DecreaseRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32 (tileId) - 1, System.Convert.ToInt32 (floorId));

			if(DecreaseRoom.rightWall - DecreaseRoom.leftWall > shipSelection.ship_Selection.GetMinimumRoomSize(DecreaseRoom.floorType))
			{
				return true;
			}
		}

		return false;
	}
	public void DecreaseLeftWall()
	{
		ChangeRoomLayout (1, 1, 0);
	}

	public void IncreaseLefttWall()
	{
		ChangeRoomLayout (1, -1, 0);
	}

	public void DecreaseRightWall()
	{
		ChangeRoomLayout (-1, 0, -1);
	}

	public void IncreaseRightWall()
	{
		ChangeRoomLayout (-1, 0, 1);
	}

	/// <summary>
	/// tileCheck picks the room at tile + 1 for left-wall buttons and tile - 1 for right-wall
	/// buttons, and the two modifiers shift each wall by -1, 0 or +1.
	/// </summary>
	void ChangeRoomLayout(int tileCheck, int newLeftWallMod, int newRightWallMod)
	{
		// Re-checks the flag because the wall methods are public and can be called without
		// OnLeftClick.
		if (isButtonEnabled) {

			if (myAudioSource != null && BuildRoomSound != null) {
				Sound.sfx.playOneShotFx (myAudioSource, BuildRoomSound, 1.0f);
			}

			RoomsControls.room DecreaseRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32 (tileId) + tileCheck, System.Convert.ToInt32 (floorId));

			// Every property is copied before removal because removeRoom and addRoom replace the
			// room, and the object list is read only from this earlier reference.
			int newLeftWall = DecreaseRoom.leftWall + newLeftWallMod;
			int newRightWall = DecreaseRoom.rightWall + newRightWallMod;
			int floorType = DecreaseRoom.floorType;
			int floor = DecreaseRoom.floor;
			int wallselection = DecreaseRoom.SelectedWallId;
			List<shipObjects.ship_object> roomObjects = DecreaseRoom.currentRoomObjects;

			// Selects the room through one of its tiles (rightWall - 1) so that removeRoom deletes
			// that room.
			shipSelection.ship_Selection.selectRoomTiles (DecreaseRoom.floorType, floor, DecreaseRoom.rightWall - 1, true);
			shipSelection.ship_Selection.removeRoom ();

			RoomsControls.rooms.addRoom (newLeftWall, newRightWall, floorType, floor, true, wallselection);

			RoomsControls.room updatedRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32 (tileId) + tileCheck, System.Convert.ToInt32 (floorId));
			foreach (shipObjects.ship_object shipObject in roomObjects) {
				// Objects are kept only inside leftWall + 2 to rightWall - 2; wall objects go back
				// with y = -1, and floor objects are also dropped when they block the door. Any
				// object that fails these checks is not re-added.
				if (shipObject.isWallObject && !ObjectInWall (updatedRoom.leftWall + 2, updatedRoom.rightWall - 2, shipObject.getSize (), shipObject.getLocX ())) {
					shipSelection.battleships.AddRoomObject (floor, shipObject.getLocX (), -1, GameObject.Find (string.Format ("{0}_{1}_{2}", floorType, floor, shipObject.getLocX ())), shipObject.objectType);
				} else if (!ObjectIsInFrontOfDoor (updatedRoom.getDoorXLocation (), shipObject.getSize (), shipObject.getLocX (), shipObject.getLocY ()) && !ObjectInWall (updatedRoom.leftWall + 2, updatedRoom.rightWall - 2, shipObject.getSize (), shipObject.getLocX ())) {
					shipSelection.battleships.AddRoomObject (floor, shipObject.getLocX (), shipObject.getLocY (), GameObject.Find (string.Format ("{0}_{1}_{2}_{3}", floorType, floor, shipObject.getLocX (), shipObject.getLocY ())), shipObject.objectType);
				}
			}
		}
	}

	bool ObjectIsInFrontOfDoor(int doorXLocation, int objectSize, int objectXPos, int objectYPos)
	{
		// Objects with y below 2 never count as blocking the door.
		if (objectYPos < 2) {
			return false;
		}

		if(doorXLocation == objectXPos)
		{
			return true;
		}

		// Size 2 and 3 objects also block when the door is one tile to either side: a door at 12
		// and a size-3 object at 11 blocks.
		if(objectSize == 2 || objectSize == 3)
		{
			if(objectXPos + 1 == doorXLocation || objectXPos - 1 == doorXLocation)
			{
				return true;
			}
		}

		return false;
	}

	bool ObjectInWall(int leftWall, int rightWall, int objectSize, int objectXPos)
	{
		// Size 2 and 3 objects reach one tile each side of x. With bounds of 10 to 15, a size-3
		// object at 10 touches 9 and fails, while a size-1 object at 10 fits. Any other size
		// always returns false.
		if(objectSize == 2 || objectSize == 3)
		{
			if(objectXPos - 1 < leftWall || objectXPos + 1 > rightWall)
			{
				return true;
			}
		}

		if(objectSize == 1)
		{
			if(objectXPos < leftWall || objectXPos > rightWall)
			{
				return true;
			}
		}

		return false;
	}

	void OnLeftClick()
	{
		if (isDecreaseLeft) {
			DecreaseLeftWall ();
		} else if (isIncreaseLeft) {
			IncreaseLefttWall ();
		} else if (isDecreaseRight) {
			DecreaseRightWall ();
		} else if (isIncreaseRight) {
			IncreaseRightWall ();
		}
	}

	void OnMouseHover()
	{
		// The hover highlight and sound only happen while the button is usable; OnMouseOut clears
		// the flag without any check.
		if (isButtonEnabled) {
			Sound.sfx.playOneShotFx (myAudioSource, Globals.GlobalVariables.menuHover, 1.0f);
			MouseHover = true;
		}
	}

	void OnMouseOut()
	{
		MouseHover = false;
	}
}
