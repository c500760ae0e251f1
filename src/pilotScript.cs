/*
 * Drives the scene object for one pilot crew member. Start splits the object's name into crew type
 * and id, fetches the matching Pilot record, attaches a movement animation and caches the dialogue
 * text, level-up marker and two shadow children. Update and LateUpdate do nothing while that
 * record is null. Each frame, a living pilot has its sorting order, room or hallway look,
 * visibility, level-up marker and dialogue refreshed; a dead one waits, fades out with its
 * shadows, then destroys itself. LateUpdate keeps the body and both shadows on the matching frame
 * from pilotSprites and repositions the shadows when their sprite changes.
 */
using UnityEngine;
using System;
using CrewMembers;
using PathFinding;
using time;
using Tutorials;
using Globals;
using RoomsControls;
using gameGUI;
using Player;

public class pilotScript : MonoBehaviour {
	private int currentId;
	private string crewType = string.Empty;
	private Pilot thisCrewMember;
	private SpriteRenderer mySpriteRenderer;
	/// <summary>
	/// Depth is derived from the id so that each pilot sits on its own z plane.
	/// </summary>
	private float myZ;
	private Vector3 alteredTransform;
	/// <summary>
	/// Game-speed-scaled seconds to wait after death before the fade starts.
	/// </summary>
	private float lifetime = 5.0f;
	private GameObject HallwayShadow, RoomShadow;
	/// <summary>
	/// A scratch vector shared by both shadow placements in LateUpdate.
	/// </summary>
	private Vector3 Offset = new Vector3 ();

	// Use this for initialization
	public void Start () 
	{
		// The name must have the form type_id. For example, X_3 gives crew type X and id 3; a name
		// with fewer parts leaves thisCrewMember null.
		string[] tempString = name.Split('_');
		if(tempString.Length >= 2) {
			crewType = tempString[0];
			currentId = Convert.ToInt32(tempString[1]);
			thisCrewMember = CrewMembers.CompleteCrew.GetCrewMember(currentId) as Pilot;
			// The animation is given the crew type, the record and this GameObject, and Update
			// polls it through isTraveling and checkMovement.
			thisCrewMember.currentAnimation = new crewAnimationMovement(crewType, CrewMembers.CompleteCrew.GetCrewMember(currentId), gameObject);	
			thisCrewMember.initialized = true;
			thisCrewMember.DialogueObject = transform.FindChild("DialogueText").gameObject.GetComponent<TextMesh>();
			mySpriteRenderer = GetComponent<SpriteRenderer>();
			// For example, id 7 gives z 0.007.
			myZ = Convert.ToSingle(currentId) / 1000.0f;
			thisCrewMember.LevelUpGameObject = transform.Find("LvlUpGameObject").gameObject;
			// The marker starts hidden, and Update decides each frame whether to show it.
			thisCrewMember.LevelUpGameObject.SetActive(false);
			HallwayShadow = transform.FindChild("HallwayShadow").gameObject;
			RoomShadow = transform.FindChild("RoomShadow").gameObject;
		}
	}
	
	private void Update () 
	{
		if(thisCrewMember == null) 
			return;
		
		if(!thisCrewMember.IsAlive) 
		{
			// At game speed 2, the 5-second wait runs out after 2.5 real seconds.
			lifetime -= Time.deltaTime * time.gameTime.getGameSpeed();
			if(lifetime <= 0)
			{
				Color oldColor = mySpriteRenderer.color;
				// Alpha drops by a fixed amount per frame rather than per second; at speed 1, full
				// opacity takes 500 frames to reach 0.
				oldColor.a -= 0.002f * time.gameTime.getGameSpeed();
				mySpriteRenderer.color = oldColor; 

				if(HallwayShadow != null)
				{
					Color oldColorHallway = HallwayShadow.GetComponent<SpriteRenderer>().color;
					// The shadows copy the body's alpha so that all three fade together.
					oldColorHallway.a = oldColor.a;
					HallwayShadow.GetComponent<SpriteRenderer>().color = oldColorHallway;
				}

				if(RoomShadow != null)
				{
					Color oldColorRoom = RoomShadow.GetComponent<SpriteRenderer>().color;
					oldColorRoom.a = oldColor.a;
					RoomShadow.GetComponent<SpriteRenderer>().color = oldColorRoom;
				}
				
				if(mySpriteRenderer.color.a <= 0.0f)
					Destroy(gameObject);
			}
			// A dead pilot skips all of the live-pilot handling below.
			return;
		}

		thisCrewMember.updateSortingOrder(mySpriteRenderer, transform);
		// The hallway shadow draws one step behind the body, and the room shadow draws at the same
		// order.
		HallwayShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder - 1;
		RoomShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder;
		if(thisCrewMember.currentAnimation.isTraveling())
			thisCrewMember.currentAnimation.checkMovement();

		// Inside a room, the pilot uses RoomLayer, the room shadow and the default material; in a
		// hallway it uses the Default layer, the hallway shadow and the diffuse material.
		if(RoomsControls.rooms.IsInARoom(thisCrewMember)) 
		{
			gameObject.layer = LayerMask.NameToLayer("RoomLayer");
			HallwayShadow.SetActive(false);
			RoomShadow.SetActive(true);
			if(mySpriteRenderer != null && GlobalVariables.DefaultSpriteMaterial != null)
				mySpriteRenderer.material = GlobalVariables.DefaultSpriteMaterial;
		}else 
		{
			gameObject.layer = LayerMask.NameToLayer("Default");
			HallwayShadow.SetActive(true);
			RoomShadow.SetActive(false);
			if(mySpriteRenderer != null && GlobalVariables.DiffuseSpriteMaterial != null)
				mySpriteRenderer.material = GlobalVariables.DiffuseSpriteMaterial;

		}

		// myZ is reapplied after the movement check, so z stays id/1000 whatever set the position.
		alteredTransform = gameObject.transform.position;
		alteredTransform.z = myZ;
		gameObject.transform.position = alteredTransform;

		// The pilot is hidden while showering or using the toilet only when the target object
		// confirms this pilot as its user; otherwise the activity switch below decides.
		if((thisCrewMember.currentActivity == activityTypes.activityType.SHOWERING || thisCrewMember.currentActivity == activityTypes.activityType.USING_TOILET)
		   && thisCrewMember.targetObject != null && thisCrewMember.targetObject.checkUser(thisCrewMember))
		{
			mySpriteRenderer.enabled = false;
			HallwayShadow.GetComponent<SpriteRenderer>().enabled = false;
			RoomShadow.GetComponent<SpriteRenderer>().enabled = false;
		}else
		{
			// Docking, armor, launch and flight activities hide the body and both shadows, and
			// every other activity shows them.
			switch(thisCrewMember.currentActivity)
			{
				case activityTypes.activityType.DOCKING:
				case activityTypes.activityType.OPEN_ARMOR:
				case activityTypes.activityType.CLOSE_ARMOR:
				case activityTypes.activityType.MOVING_TO_LAUNCH:
				case activityTypes.activityType.LAUNCHING_SHIP:
				case activityTypes.activityType.IN_FLIGHT:
				{
					mySpriteRenderer.enabled = false;
					HallwayShadow.GetComponent<SpriteRenderer>().enabled = false;
					RoomShadow.GetComponent<SpriteRenderer>().enabled = false;
				}
				break;
				default:
				{
					mySpriteRenderer.enabled = true;
					HallwayShadow.GetComponent<SpriteRenderer>().enabled = true;
					RoomShadow.GetComponent<SpriteRenderer>().enabled = true;
				}
				break;
			}
		}

		if(mySpriteRenderer.enabled)
		{
			// The marker appears when the XP text contains "lvl" in any case. The LevelUp tutorial
			// is started on every frame that the marker is visible.
			thisCrewMember.LevelUpGameObject.SetActive(thisCrewMember.GetXpToLevel().ToLower().Contains("lvl"));
			thisCrewMember.LevelUpGameObject.GetComponent<SpriteRenderer>().enabled = true;
			if(thisCrewMember.LevelUpGameObject.activeSelf == true)
			{
				TutorialManager.StartTutorial(TutorialTypes.LevelUp);
			}
		}else
			thisCrewMember.LevelUpGameObject.SetActive(false);

		// Dialogue is checked every frame for a living pilot, even when the pilot is hidden.
		thisCrewMember.CheckDialogue();

	}

	/// <summary>
	/// Runs after Update. It rebuilds the current frame from this pilot's sprite set, so whatever
	/// sprite is set is swapped for the same frame index in pilotSprites[SpriteId].
	/// </summary>
	private void LateUpdate () 
	{
		if(thisCrewMember == null) 
			return;

		string characterSpriteName = mySpriteRenderer.sprite.name;
		string shadowHallSpriteName = HallwayShadow.GetComponent<SpriteRenderer>().sprite.name;
		string shadowRoomSpriteName = RoomShadow.GetComponent<SpriteRenderer>().sprite.name;
		// The third underscore field of the sprite name is the frame index; for example, a_b_4
		// selects index 4.
		string[] tempString = characterSpriteName.Split('_');
		Sprite nextSprite = CrewMembers.CompleteCrew.pilotSprites[thisCrewMember.SpriteId][Convert.ToInt32(tempString[2])];
		// The sprite is assigned only when the name differs, which also lets each shadow below
		// skip repositioning when it already matches.
		if(nextSprite.name != characterSpriteName)
			mySpriteRenderer.sprite = nextSprite;
		if(nextSprite.name != shadowHallSpriteName)
		{
			HallwayShadow.GetComponent<SpriteRenderer>().sprite = nextSprite;
			Bounds spriteBounds = mySpriteRenderer.sprite.bounds;
			Offset.x = 0;
			// This formula works out the offset from the sprite's pivot. A centred sprite gives
			// 0.5, which flips to -0.49. A bottom pivot gives 0 and stays 0. A top pivot gives 1,
			// which becomes -0.99.
			Offset.y = (-spriteBounds.center.y / spriteBounds.extents.y)/2.0f + 0.5f;
			if(Offset.y < 0)
			{
				Offset.y *= -1;
			}else if (Offset.y > 0)
			{
				Offset.y = Offset.y * -1 + 0.01f;
			}
			HallwayShadow.transform.localPosition = Offset;
		}
		if(nextSprite.name != shadowRoomSpriteName)
		{
			RoomShadow.GetComponent<SpriteRenderer>().sprite = nextSprite;
			Bounds spriteBounds = mySpriteRenderer.sprite.bounds;
			Offset.x = 0;
			Offset.y = (-spriteBounds.center.y / spriteBounds.extents.y)/2.0f + 0.5f;
			if(Offset.y < 0)
			{
				Offset.y *= -1;
			}else if (Offset.y > 0)
			{
				Offset.y = Offset.y * -1 + 0.01f;
			}
			// A sleeping pilot whose offset came out 0 gets a fixed offset chosen by chair slot 1
			// or 2 from the target object; other slots keep 0.
			if(Offset.y == 0 && thisCrewMember.currentActivity == activityTypes.activityType.SLEEPING)
			{
				if(thisCrewMember.targetObject != null && thisCrewMember.targetObject.getMyChair(thisCrewMember) == 1)
					Offset.y = -0.189f;
				else if(thisCrewMember.targetObject != null && thisCrewMember.targetObject.getMyChair(thisCrewMember) == 2)
					Offset.y = -0.628f;
			}
			RoomShadow.transform.localPosition = Offset;
		}
	}
	/// <summary>
	/// Shows the hover cursor and hides the interaction tip.
	/// </summary>
	void OnMouseHover()
	{
		Cursor.SetCursor(GlobalVariables.hoverCursor, Vector2.zero, CursorMode.Auto);
		CanvasControls.CanvasController.HideInteractionTip();
	}
	/// <summary>
	/// Restores the default cursor and hides the interaction tip.
	/// </summary>
	void OnMouseOut()
	{
		Cursor.SetCursor(GlobalVariables.defaultCursor,Vector2.zero,CursorMode.Auto);
		CanvasControls.CanvasController.HideInteractionTip();
	}
	void OnLeftClick()
	{
		// Clicks that land over the GUI are ignored.
		if(gameGUI.masterGUI.CheckOverGUI())
			return;
		
		commander_controls.selectCrewMember(thisCrewMember);
	}
}
