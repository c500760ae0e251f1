using UnityEngine;
using System.Collections.Generic;
using shipSelection;
using CrewMembers;

/// <summary>
/// Drives one ship object from its GameObject name, which ends in "_x_tile_floor". It handles
/// shadows, room lighting materials, hover and clicks.
/// </summary>
public class object_script : MonoBehaviour
{
	string[] tileDetails;
	int floorId;
	int xPos;
	int tilePosition;
	
	shipObjects.ship_object currentObject;
	List<GameObject> shadows = new List<GameObject>();
	
	// Use this for initialization
	void Start ()
	{
		// Shadows are collected once, so shadow children added later are never toggled.
		AddShadows(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
    {
		bool hasCrewInRoom = false;
		// currentObject stays null until the name parses, so the lookup is retried every frame.
		if(currentObject == null)
		{
			//determine what object this is
			LoadCurrentRoomData();
		}
		
		foreach (LifeForm currentLifeForm in CrewMembers.CompleteCrew.currentCrew)
		{			
			if(currentObject != null && 
				currentObject.currentRoom != null &&
				RoomsControls.rooms.IsInARoom(currentLifeForm, currentObject.currentRoom))
			{
				hasCrewInRoom = true;
				break;
			}
		}
		
		// Shadows and lit materials need crew in the room, build mode, or lights forced on.
		ShadowsActivation(hasCrewInRoom || 
			CanvasControls.CanvasController.IsBuildRoomsCanvasActive() ||
			RoomsControls.rooms.roomLightsAlwaysOn);
		
		//sound managagement
		if(currentObject != null)
		{
			currentObject.UpdateObjectSound();
		}
	}
	
	void LateUpdate()
	{
		foreach(GameObject shadowObject in shadows)
		{
			// A shadow under an "EmptyEnergy" holder belongs to the holder's parent sprite.
			GameObject objectSprite = shadowObject.transform.parent.name.Contains("EmptyEnergy") ? shadowObject.transform.parent.parent.gameObject : shadowObject.transform.parent.gameObject;
			
			//make the shadow match the sprite
			if(shadowObject.GetComponent<SpriteRenderer>().sprite.name != objectSprite.GetComponent<SpriteRenderer>().sprite.name)
			{
				shadowObject.GetComponent<SpriteRenderer>().sprite = objectSprite.GetComponent<SpriteRenderer>().sprite;
			}

			//only shadows hidden when the objectSprite is also hidden
			shadowObject.GetComponent<SpriteRenderer>().enabled = shadowObject.transform.parent.name.Contains("EmptyEnergy") ? 
				shadowObject.transform.parent.parent.gameObject.GetComponent<SpriteRenderer>().enabled ||
				shadowObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled : 
				shadowObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled;
		}
	}										
	/// Interactions
	
	void OnMouseHover()
	{				
		if(gameGUI.masterGUI.CheckOverGUI())
		{			
			return;
		}
		
		//if crew is selected
		if(Player.commander_controls.selectedCrew != null && currentObject != null && !CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
		{
			//if this is broken and crew is a mechenic
			if((currentObject.isBroken() || currentObject.repairRequested) &&
				Player.commander_controls.selectedCrew is CrewMembers.Mechanic)
			{
				Cursor.SetCursor(Globals.GlobalVariables.repairingCursor, Vector2.zero, CursorMode.Auto);
				CanvasControls.CanvasController.ShowInteractionTooltip("REPAIR ORDER", "Order " + Player.commander_controls.selectedCrew.firstName + 
					" to repair\nRepair Skill: " + Player.commander_controls.selectedCrew.currentSkills[CrewMembers.Stats.Skills.REPAIR]);
			}
			else
			{			
				//how object will be used by current crew members
				currentObject.CrewUseObjectHover(Player.commander_controls.selectedCrew);
			}			
		}
		//no crew is slected but crew is in build mode
		else if(CanvasControls.CanvasController.IsBuildRoomsCanvasActive() &&
			(shipSelection.battleships.currentBuildSelection == BuildSelections.ObjectSelection ||
			shipSelection.battleships.currentBuildSelection == BuildSelections.WallSelection ||
			shipSelection.battleships.currentBuildSelection == BuildSelections.TurretSelection))
		{
			Cursor.SetCursor(Globals.GlobalVariables.MoveObjectCursor, Vector2.zero, CursorMode.Auto);
			CanvasControls.CanvasController.ShowInteractionTooltip("MOVE OBJECT", "Click to remove and move selected object");
		}
		else if(currentObject != null && currentObject.IsSelectable)
		{
			//so shipobjects can be clicked, but no crew governed action is taking place
			Cursor.SetCursor(Globals.GlobalVariables.hoverCursor, Vector2.zero, CursorMode.Auto);	
			CanvasControls.CanvasController.HideInteractionTip();
		}
		
		//determine what object this is
		if(currentObject == null)
		{			
			LoadCurrentRoomData();
		}
	}
	
	void LoadCurrentRoomData()
	{
		tileDetails = this.gameObject.name.Split('_');
		
		//FLOOR object should have at least 3 elements
		if(tileDetails.Length >= 3)
		{			
			floorId = System.Convert.ToInt32(tileDetails[tileDetails.Length-1]);
			xPos = System.Convert.ToInt32(tileDetails[tileDetails.Length-3]);
			tilePosition = System.Convert.ToInt32(tileDetails[tileDetails.Length-2]);							

			RoomsControls.room me = RoomsControls.rooms.getRoom(xPos, floorId);
			currentObject = me.getObject(xPos,tilePosition);
		}
	}
	
	void OnMouseOut()
	{
		Cursor.SetCursor(Globals.GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);	
		CanvasControls.CanvasController.HideInteractionTip();
	}

	void OnLeftClick()
	{
		if(gameGUI.masterGUI.CheckOverGUI())
		{
			return;
		}
		
		// Re-parsed on every click, so xPos and floorId are current for OnRightClick too.
		tileDetails = this.gameObject.name.Split('_');
		floorId = System.Convert.ToInt32(tileDetails[tileDetails.Length-1]);
		xPos = System.Convert.ToInt32(tileDetails[tileDetails.Length-3]);
		tilePosition = System.Convert.ToInt32(tileDetails[tileDetails.Length-2]);
		RoomsControls.room me = RoomsControls.rooms.getRoom(xPos, floorId);
		
		//select crew from combat scene only!
		if(UnityEngine.Application.loadedLevel == 4 &&
			!CanvasControls.CanvasController.IsBuildRoomsCanvasActive() &&
			currentObject != null &&
			currentObject.IsSelectable)
		{	
			// currentObject is refreshed from the room before objectClick, so the inspector gets
			// the room's current object.
			currentObject = me.getObject(xPos,tilePosition);
			currentObject.objectClick(this.gameObject, me);	
			
			//must do after the above object click(), because inspector needs updated info
			Player.commander_controls.selectShipObject(currentObject);
		}
		
		//if the user is destrying objects	
		else if(	
			shipSelection.battleships.destroyPrompt == false &&
			CanvasControls.CanvasController.IsBuildRoomsCanvasActive() &&
			!name.Contains("HANGAR")
			)
		{
			shipSelection.BuildSelections buildSelection = shipSelection.battleships.getCurrentBuildSelection();		
			if(buildSelection == shipSelection.BuildSelections.DestroySelection)
			{				
				//remove object
				DestroyShipObject(false);
			}
			// move object
			else if(buildSelection == BuildSelections.ObjectSelection ||
				buildSelection == BuildSelections.WallSelection ||
				buildSelection == BuildSelections.TurretSelection)
			{			
				
				//hold on to what this object is for the next placement
				shipSelection.battleships.currentBuildSelection = shipSelection.BuildSelections.ObjectSelection;
				DestroyShipObject(true);
			}
		}
	}
	
	public void DestroyShipObject(bool selectBuildRoomId)
	{
		// tilePosition is not re-read here. It comes from the last parse in LoadCurrentRoomData or
		// OnLeftClick.
		tileDetails = this.gameObject.name.Split('_');
		floorId = System.Convert.ToInt32(tileDetails[tileDetails.Length-1]);
		xPos = System.Convert.ToInt32(tileDetails[tileDetails.Length-3]);
		
		RoomsControls.room curRoom = RoomsControls.rooms.getRoom(xPos, floorId);	
		currentObject = curRoom.getObject(xPos, tilePosition);
	
		//this code removes the child objects from the game
		curRoom.removeObject(xPos, tilePosition, currentObject.isWallObject);

		if(selectBuildRoomId)
		{
			battleships.changeRoomSelection(curRoom.floorType);
			shipObjects.ship_objects.SetSelectedObject(currentObject.objectType);	
		}

		//return building percentage
		Financial.income.ReturnObject(currentObject);
		
		// Plays on the parent's AudioSource, because this object's own source is destroyed with it
		// below.
		if(transform.parent != null &&
			transform.parent.gameObject.GetComponentInParent<AudioSource>() != null)
		{	
			Sound.sfx.playOneShotFx(transform.parent.gameObject.GetComponentInParent<AudioSource>(), 
				Globals.GlobalVariables.DestroyObjectSound, 1.0f);
		}
		
		//remove myself
		Destroy(this.gameObject);
	}
	
	public void PlayFoodCreationSound()
	{
		Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.foodReplicatorSfx, 1.0f);
	}
	
	public void OnRightClick()
	{
		if(gameGUI.masterGUI.CheckOverGUI())
		{			
			return;
		}
		//if crew is selected
		if(Player.commander_controls.selectedCrew != null && currentObject != null)
		{
			LifeForm actingLifeForm =  Player.commander_controls.selectedCrew;
			// Uses xPos and floorId from the last parse. A non-mechanic clicking a broken object
			// gets no order.
			RoomsControls.room me = RoomsControls.rooms.getRoom(xPos, floorId);	
			
			//if this is broken and crew is mechenic
			if(currentObject.isBroken() || currentObject.repairRequested)
			{
				//if crew is a mechenic
				if(actingLifeForm is CrewMembers.Mechanic)
				{
					// The old activity, object and travel are cleared before the new target is
					// set, so the repair order replaces them.
					actingLifeForm.clearActivity();
					actingLifeForm.RemoveCurrentObject();
					actingLifeForm.currentAnimation.stopTraveling();
					actingLifeForm.targetObject = currentObject;
					actingLifeForm.SetAIOrdered(true, false);
					actingLifeForm.performActivity(CrewMembers.activityTypes.activityType.MOVING_TO_REPAIR_OBJECT, me.id);
				}							   
			}
			//if object is not broken, override the usage of the object
			else if(!currentObject.isBroken() && !currentObject.repairRequested)
			{			
				//crew override object, so nobody else can use it
				currentObject.CrewOverrideUseObject(Player.commander_controls.selectedCrew, me.id);
			}			
		}		
	}
	
	/// <summary>
	/// Searches depth-first, children before the object itself. "shadow" is matched
	/// case-insensitively, the root included.
	/// </summary>
	private void AddShadows(GameObject aGameObject)
	{
		//loop through child objects
		foreach (Transform child in aGameObject.transform) 
		{
			AddShadows(child.gameObject);
		}
		
		//if this is object is a shadow
		if(aGameObject.name.ToLower().Contains("shadow"))
		{
			shadows.Add(aGameObject);
		}
	}
	
	private void ShadowsActivation(bool activateShadows)
	{
		foreach(GameObject shadow in shadows)
		{
			shadow.SetActive(activateShadows);
			
			//fix shadow material
			if(activateShadows && shadow.GetComponent<SpriteRenderer>() != null)
			{
				shadow.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DefaultSpriteMaterial;	
			}
			else
			{
				shadow.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DiffuseSpriteMaterial;
			}
		}
		
		// Only direct children are switched here, not deeper descendants.
		foreach (Transform child in gameObject.transform) 
		{
			if(activateShadows && child.gameObject.GetComponent<SpriteRenderer>() != null)
			{				
				child.gameObject.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DefaultSpriteMaterial;
			}		
			else if(child.gameObject.GetComponent<SpriteRenderer>() != null)
			{
				child.gameObject.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DiffuseSpriteMaterial;
			}
		}
		
		//also check the object itself
		if(activateShadows && gameObject.GetComponent<SpriteRenderer>() != null)
		{				
			gameObject.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DefaultSpriteMaterial;
		}		
		else if(gameObject.GetComponent<SpriteRenderer>() != null)
		{
			gameObject.GetComponent<SpriteRenderer>().material = Globals.GlobalVariables.DiffuseSpriteMaterial;
		}
	}
}
