/*
 * Drives the scene object of one mechanic crew member. Start reads the object name as type_id and
 * fetches that crew member. It attaches a movement animation, the dialogue text and the level-up
 * marker, and finds the hallway and room shadow children. Update fades and destroys the object
 * after death. While the mechanic is alive, Update handles sorting, travel, room layering, hiding
 * during a shower or toilet visit, depth and the level-up marker. LateUpdate keeps the body and
 * both shadows on the same sprite frame and places the shadows under the body.
 */
using UnityEngine;
using System;
using CanvasControls;
using CrewMembers;

public class mechanicScript : MonoBehaviour {
	private int currentId;
	private Mechanic thisCrewMember;
	private SpriteRenderer mySpriteRenderer;
	private float myZ;
	private Vector3 alteredTransform;
	private string crewType = string.Empty;
	/// <summary>
	/// Seconds after death, scaled by game speed, before fading starts; at game speed 2 the 5
	/// seconds pass in 2.5 real seconds.
	/// </summary>
	private float lifetime = 5;
	private Vector3 Offset;

    private GameObject HallwayShadow;
    private GameObject RoomShadow;
 
    // Use this for initialization
    public void Start () {
		string[] nameAndId = name.Split ('_');
		crewType = nameAndId [0];
		currentId = Convert.ToInt32 (nameAndId [1]);
		thisCrewMember = CompleteCrew.GetCrewMember(currentId) as Mechanic;
		thisCrewMember.currentAnimation = new CrewMembers.crewAnimationMovement(crewType, CompleteCrew.GetCrewMember(currentId), this.gameObject);
		thisCrewMember.initialized = true;
		thisCrewMember.DialogueObject = transform.FindChild ("DialogueText").gameObject.GetComponent<TextMesh> ();
		mySpriteRenderer = GetComponent<SpriteRenderer> ();
		// Depth taken from the crew id; for example, id 7 gives z 0.007. Update writes it back
		// every frame so each crew member keeps its own z.
		myZ = Convert.ToSingle (currentId) / 1000f;

		thisCrewMember.LevelUpGameObject = transform.Find ("LvlUpGameObject").gameObject;

        this.HallwayShadow = transform.FindChild("HallwayShadow").gameObject;
        this.RoomShadow = transform.FindChild("RoomShadow").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!thisCrewMember.IsAlive){
			lifetime -= UnityEngine.Time.deltaTime * time.gameTime.getGameSpeed();
			if(lifetime <= 0){
				Color alpha = mySpriteRenderer.color;
				// Alpha falls per frame, not per second: at game speed 1 a fully opaque sprite
				// needs 500 frames to reach 0. Both shadows copy the same alpha.
				alpha.a -= 0.002f * time.gameTime.getGameSpeed();
				mySpriteRenderer.color = alpha;

                if (this.HallwayShadow != null) {
                    Color shadow_alpha = this.HallwayShadow.GetComponent<SpriteRenderer>().color;
                    shadow_alpha.a = alpha.a;
                    this.HallwayShadow.GetComponent<SpriteRenderer>().color = shadow_alpha;
                }

                if (this.RoomShadow != null) {
                    Color shadow_alpha = this.RoomShadow.GetComponent<SpriteRenderer>().color;
                    shadow_alpha.a = alpha.a;
                    this.RoomShadow.GetComponent<SpriteRenderer>().color = shadow_alpha;
                }

				if(mySpriteRenderer.color.a <= 0){
					Destroy (gameObject);
				}
			}
			// Dead crew members skip all of the live logic below.
			return;
		}
		
		//Update crew member sorting order
		thisCrewMember.updateSortingOrder(mySpriteRenderer, this.transform);
        // The hallway shadow is drawn one order below the body, and the room shadow at the same
        // order.
        this.HallwayShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder - 1;
        this.RoomShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder;

        if (thisCrewMember.currentAnimation.isTraveling()) {
            thisCrewMember.currentAnimation.checkMovement();
        }
		
		// Inside a room the object joins RoomLayer, shows the room shadow and uses the default
		// material. In a hallway it uses the Default layer, the hallway shadow and the diffuse
		// material.
		if(RoomsControls.rooms.IsInARoom(thisCrewMember)){
			gameObject.layer = LayerMask.NameToLayer("RoomLayer");
            this.HallwayShadow.SetActive(false);
            this.RoomShadow.SetActive(true);
            if(mySpriteRenderer != null && Globals.GlobalVariables.DefaultSpriteMaterial != null){
                mySpriteRenderer.material = Globals.GlobalVariables.DefaultSpriteMaterial;
            }
		} else {
			gameObject.layer = LayerMask.NameToLayer("Default");
            this.HallwayShadow.SetActive(true);
            this.RoomShadow.SetActive(false);
            if(mySpriteRenderer != null && Globals.GlobalVariables.DiffuseSpriteMaterial != null){
			    mySpriteRenderer.material = Globals.GlobalVariables.DiffuseSpriteMaterial;
            }
		}

        //Hide if no longer visible
        if (this.thisCrewMember.currentActivity == CrewMembers.activityTypes.activityType.SHOWERING || this.thisCrewMember.currentActivity == CrewMembers.activityTypes.activityType.USING_TOILET) {
            // While showering or using the toilet, the body and shadows are hidden only when the
            // target object reports this crew member as its user, so they stay visible on the way
            // there.
            if (this.thisCrewMember.targetObject != null && this.thisCrewMember.targetObject.checkUser(thisCrewMember)) {
                this.mySpriteRenderer.enabled = false;
                this.HallwayShadow.GetComponent<SpriteRenderer>().enabled = false;
                this.RoomShadow.GetComponent<SpriteRenderer>().enabled = false;
            }
            else {
                this.mySpriteRenderer.enabled = true;
                this.HallwayShadow.GetComponent<SpriteRenderer>().enabled = true;
                this.RoomShadow.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else {
            this.mySpriteRenderer.enabled = true;
            this.HallwayShadow.GetComponent<SpriteRenderer>().enabled = true;
            this.RoomShadow.GetComponent<SpriteRenderer>().enabled = true;
        }

        alteredTransform = gameObject.transform.position;
		alteredTransform.z = this.myZ;
		gameObject.transform.position = alteredTransform;

		//update level up sprite
		if (mySpriteRenderer.enabled) {
			// The marker shows when the XP text contains lvl in any letter case. While it shows,
			// the LevelUp tutorial start is requested every frame.
			thisCrewMember.LevelUpGameObject.SetActive(thisCrewMember.GetXpToLevel().ToLower().Contains("lvl"));
			thisCrewMember.LevelUpGameObject.GetComponent<SpriteRenderer> ().enabled = true;
			if (thisCrewMember.LevelUpGameObject.activeSelf) {
				Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.LevelUp);
			}
		} else {
			thisCrewMember.LevelUpGameObject.SetActive(false);
		}

		thisCrewMember.CheckDialogue ();
	}
	
	void LateUpdate(){
		if(mySpriteRenderer == null){
			mySpriteRenderer = GetComponent<SpriteRenderer>();
		}
        string the_name = this.mySpriteRenderer.sprite.name;
        string shadow_name = this.HallwayShadow.GetComponent<SpriteRenderer>().sprite.name;
        string room_shadow_name = this.RoomShadow.GetComponent<SpriteRenderer>().sprite.name;
        string[] name_split = the_name.Split('_');
		// The third underscore-separated part of the current sprite name is the frame index, and
		// the new frame comes from this mechanic's sprite set, chosen by SpriteId.
		Sprite newSprite = CompleteCrew.mechanicSprites[thisCrewMember.SpriteId][Convert.ToInt32(name_split[2])];

        if (newSprite.name != the_name){
			mySpriteRenderer.sprite = newSprite;
		} if (newSprite.name != shadow_name){
            this.HallwayShadow.GetComponent<SpriteRenderer>().sprite = newSprite;
            Bounds mechanicBounds = this.mySpriteRenderer.sprite.bounds;
            Offset.x = 0;
            // Worked values from the body's bounds: center.y 0.5 with extents.y 0.5 gives 0.
            // center.y 0 gives 0.5, which becomes -0.49. center.y 1 with extents.y 0.5 gives -0.5,
            // which is flipped to 0.5.
            Offset.y = ((-mechanicBounds.center.y / mechanicBounds.extents.y) / 2) + 0.5f;
            if (Offset.y < 0)
                Offset.y *= -1;
            else if (Offset.y > 0)
                Offset.y = (Offset.y * -1) + 0.01f;

            this.HallwayShadow.transform.localPosition = Offset;
        } if (newSprite.name != room_shadow_name) {
            this.RoomShadow.GetComponent<SpriteRenderer>().sprite = newSprite;
            Bounds mechanicBounds = this.mySpriteRenderer.sprite.bounds;
            Offset.x = 0;
            Offset.y = ((-mechanicBounds.center.y / mechanicBounds.extents.y) / 2) + 0.5f;
            if (Offset.y < 0)
                Offset.y *= -1;
            else if (Offset.y > 0)
                Offset.y = (Offset.y * -1) + 0.01f;

            // A sleeping mechanic with a zero offset gets a fixed room-shadow offset chosen by the
            // chair number 1 or 2 that the target object returns; any other number keeps 0.
            if (Offset.y == 0 && this.thisCrewMember.currentActivity == activityTypes.activityType.SLEEPING) {
                if (this.thisCrewMember.targetObject != null && this.thisCrewMember.targetObject.getMyChair(thisCrewMember) == 1)
                    Offset.y = -0.189f;
                else if (this.thisCrewMember.targetObject != null && this.thisCrewMember.targetObject.getMyChair(thisCrewMember) == 2)
                    Offset.y = -0.628f;
            }

            this.RoomShadow.transform.localPosition = Offset;
        }
	}

	void OnMouseHover(){
		Cursor.SetCursor(Globals.GlobalVariables.hoverCursor, Vector2.zero, CursorMode.Auto);
		CanvasController.HideInteractionTip();
	}

	void OnMouseOut(){
		Cursor.SetCursor(Globals.GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
		CanvasController.HideInteractionTip();
	}

	/// <summary>
	/// Clicks over the GUI are ignored; otherwise the commander controls select this crew member.
	/// </summary>
	private void OnLeftClick(){
		if(gameGUI.masterGUI.CheckOverGUI())
			return;
		Player.commander_controls.selectCrewMember(thisCrewMember);
	}
}
