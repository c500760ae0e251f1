using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using RoomsControls;
using gameGUI;
using shipObjects;
using Globals;
using shipSelection;
using Tutorials;
using CanvasControls;

public class floorTile : MonoBehaviour {
	public AudioClip PlaceObjectSound;
	public AudioClip DestroyObjectSound;

	private Animator MyAnimator;

	// Use this for initialization
	void Start () {
		MyAnimator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(MyAnimator != null){
			if(CanvasController.IsBuildRoomsCanvasActive()){
				// The tile stays on ActiveSolution only while the build canvas is open and the
				// selected object fits here. Every other case falls through to DisabledSolution
				// below.
				if(!MyAnimator.GetCurrentAnimatorStateInfo(0).IsName("ActiveSolution") && IsValidPlacement()){
					MyAnimator.Play("ActiveSolution");
					return;
				}
			} if(!CanvasController.IsBuildRoomsCanvasActive() || !IsValidPlacement()){
				if(!MyAnimator.GetCurrentAnimatorStateInfo(0).IsName("DisabledSolution")){
					MyAnimator.Play("DisabledSolution");
				}
			}
		}
	}

	/*
     * IsValidPlacement(): determine if the selected object can be placed on this tile
    */
	private bool IsValidPlacement(){
		//first, is there even an object selected in the first place
		if(battleships.currentBuildSelection != shipSelection.BuildSelections.ObjectSelection){
			return false;		//we're not placing anything, don't show any indication
		}

		// Floor tiles are named with at least four '_' fields: [1] room id, [2] x, [3] y. Only
		// "tile_4" has fewer fields, and it reads its data from the parent's name.
		string[] tileName = gameObject.name.Split('_');
		int targetWall = 0;
		
		List<Globals.ObjectList.ObjectTypes> objTypeList = battleships.GetObjectTypeList();
		// selectedObject is an index into the object type list, so it must be in range whenever
		// ObjectSelection is active.
		shipObjects.ship_object currentObject = shipObjects.ship_objects.getObjectClass(objTypeList[shipObjects.ship_objects.selectedObject]);

		//it's not a top tile, handle it accordingly
		if(tileName.Length > 3){
			int rid = Convert.ToInt32(tileName[1]);
			int x = Convert.ToInt32(tileName[2]);
			int y = Convert.ToInt32(tileName[3]);

			RoomsControls.room thisRoom = RoomsControls.rooms.getRoom(x, rid);
			// Floor tiles never accept wall objects.
			if(thisRoom == null || currentObject.isWallObject){
				return false;
			}

			if(!thisRoom.checkIfValidObjectPlacement(x, y, currentObject, thisRoom, rid, currentObject.isWallObject)){
				return false;
			}

			return true;
		}
		//it's a top tile, we need to do extra math
		else{
			if(gameObject.name == "tile_4" && currentObject.isWallObject){
				string[] parentTile = gameObject.transform.parent.gameObject.name.Split('_');
				targetWall = Convert.ToInt32(parentTile[2]);
				int rid = Convert.ToInt32(parentTile[1]);
				int y = -1;

				RoomsControls.room thisRoom = RoomsControls.rooms.getRoom(targetWall, rid);
				if(thisRoom != null){
					// Wall objects may only go on walls strictly between the room's left and right
					// walls, never on the outer walls.
					if(targetWall > thisRoom.leftWall && targetWall < thisRoom.rightWall){
						int x = Convert.ToInt32(parentTile[0]);
						if(!thisRoom.checkIfValidObjectPlacement(targetWall, y, currentObject, thisRoom, x, currentObject.isWallObject)){
							return false;
						}
						return true;
					}
				}
			}
		}
		return false;			//for all other cases, return false by default
	}

	//on left click, place or destroy objects on this tile
	private void OnLeftClick(){
		Sprite the_sprite = gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().sprite;
		// Clicks do nothing while the destroy prompt is open, while the pointer is over the GUI,
		// outside the build canvas, or when the parent sprite's name contains "empty"
		// (case-insensitive).
		if(!battleships.destroyPrompt && !masterGUI.CheckOverGUI() && CanvasController.IsBuildRoomsCanvasActive() && !the_sprite.name.ToLower().Contains("empty")){
			string[] tile_name = gameObject.name.Split('_');
			int y = Convert.ToInt32(tile_name[3]);
			shipSelection.BuildSelections cur_type = battleships.getCurrentBuildSelection();
			// Tiles with index 1 respond only in destroy mode.
			if(y == 1 && cur_type != shipSelection.BuildSelections.DestroySelection) {
				return;
			}
			//roomOrPlacement
			if(!gameObject.name.Contains("down") && !gameObject.name.Contains("up") && y != 3) {
				if(cur_type == shipSelection.BuildSelections.DestroySelection) {
					DeleteRoomSelection();
				}
				else if(cur_type == shipSelection.BuildSelections.ObjectSelection) {
					int x = Convert.ToInt32(tile_name[1]);
					int rid = Convert.ToInt32(tile_name[2]);
					int oid = Convert.ToInt32(tile_name[3]);
					//find out room id
					int the_id = rooms.getRoomId(rid, x);
					//retrieve room for placement purposes
					RoomsControls.room curRoom = rooms.getRoom(the_id);

					// Objects are never placed in hangar rooms.
					if(battleships.getWalkMap(battleships.selectedRoom) == Globals.WalkMap.walkPositions.HANGAR) {
						return;
					}
					Globals.ObjectList.ObjectTypes holdType = shipObjects.ship_objects.getGameObjectType(shipObjects.ship_objects.getGameObject(oid));
					shipObjects.ship_object tempObj = shipObjects.ship_objects.getObjectClass(holdType);
					
					// A successful placement plays the place sound and completes the tutorial
					// objective. A failed one plays the menu fail click.
					if(shipObjects.ship_object_creation.drawFinalObject(curRoom, gameObject, rid, y, x, false, null, holdType, null)){
						if(GetComponent<AudioSource>() != null && PlaceObjectSound != null){
							Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), PlaceObjectSound, 1f);
						}
						Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.PlaceAnObject);
					} else {
							Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuFailClick, 1f);
					}
				}
			}
		} else if(Application.loadedLevel == 4) { // else if in commander view
			string[] tile_name = gameObject.name.Split('_');
			if(!gameObject.name.Contains("empty") && !gameObject.name.Contains("down") && !gameObject.name.Contains("up")) {
				// The argument order (field [2], then [1]) matches the getRoomId call in build
				// mode.
				int the_id = rooms.getRoomId(Convert.ToInt32(tile_name[2]), Convert.ToInt32(tile_name[1]));
				Player.commander_controls.selectRoom(rooms.getRoom(the_id));
			}
			//else, just ignore. walls will be handled differently.
		}
	}

	//called to delete the room selection quickly
	public void DeleteRoomSelection() {
		if(!gameObject.name.Contains("empty")) {
			string[] hold_name = gameObject.name.Split('_');
			// The name fields here are read as direction, x, y, in that order.
			int direction = Convert.ToInt32(hold_name[0]);
			int x = Convert.ToInt32(hold_name[1]);
			int y = Convert.ToInt32(hold_name[2]);
			ship_Selection.selectRoomTiles(direction, x, y, false);
		}
	}

	//Function runs tooltip on mouse over
	void OnMouseHover(){
		Sprite the_sprite = gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().sprite;
		if(!battleships.destroyPrompt && !masterGUI.CheckOverGUI() && CanvasController.IsBuildRoomsCanvasActive()){
			if(!the_sprite.name.ToLower().Contains("empty")) {
				// The build cursor and tooltip appear before the index and hangar checks, so those
				// tiles still show them.
				Cursor.SetCursor(Globals.GlobalVariables.buildIcon, Vector2.zero, CursorMode.Auto);
				CanvasController.ShowInteractionTooltip("BUILD OBJECT", "Place object");
				string[] tile_name = gameObject.name.Split('_');
				int x = Convert.ToInt32(tile_name[1]);
				int rid = Convert.ToInt32(tile_name[2]);
				int oid = Convert.ToInt32(tile_name[3]);
				if(oid == 1){
					return;
				}
				if(battleships.getWalkMap(battleships.selectedRoom) == Globals.WalkMap.walkPositions.HANGAR) {
					return;
				}
				//show an outline of the selected tile or wall
				//roomOrPlacement
				if(!gameObject.name.Contains("down") && !gameObject.name.Contains("up") && oid != 3) {
					//find out room id
					int the_id = rooms.getRoomId(rid, x);
					//retrieve room for placement purposes
					RoomsControls.room curRoom = rooms.getRoom(the_id);
					// The object preview is drawn only in object-placement mode.
					if(battleships.getCurrentBuildSelection() == shipSelection.BuildSelections.ObjectSelection) {
						shipObjects.ship_object_creation.tileEntrance(curRoom, gameObject, rid, oid, x, null);
					}
				}
			}
		}
	}

	//Function destroys preview of object when not hovering
	void OnMouseOut(){
		// Any preview is removed whatever the build mode.
		shipObjects.ship_object_creation.removeTempObjects();
	}
}
