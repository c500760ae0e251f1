/*
 * Keeps a flight crew member's sprite, shadows, depth and indicators in step with its crew data
 * each frame. Start links the object to its CompleteCrew entry by the id in its name and gives
 * that entry its animation, dialogue text and level-up object. Update fades out and destroys dead
 * crew, switches layer, material and shadow by whether the member is in a room, hides members
 * while they shower or use the toilet, and advances movement. LateUpdate then swaps in the
 * member's own sprite for the animation frame and realigns the shadows. The mouse handlers receive
 * the hover, out and left-click messages that __mainGame sends.
 */
using System;
using CrewMembers;
using UnityEngine;

public class flightCrewScript : MonoBehaviour {
    private int currentId;
    private FlightCrew thisCrewMember;
    private GameObject HallwayShadow;
    private GameObject RoomShadow;
    private SpriteRenderer mySpriteRenderer;
    private float myZ;
    private Vector3 alteredTransform;
    private bool initialized;
    private string crewType = string.Empty;
    private Vector3 Offset = new Vector3();

    /// <summary>
    /// Real-time delay before movement is first checked.
    /// </summary>
    private float waitTime = 0.25f;
    /// <summary>
    /// Seconds of game time that a dead member stays fully visible before the fade starts.
    /// </summary>
    private float lifetime = 5f;
	
	/// <summary>
	/// Guarded by initialized, so a second call does nothing. The name must be type_id with a
	/// numeric id that belongs to a FlightCrew; otherwise thisCrewMember is null and the next line
	/// throws.
	/// </summary>
	public void Start () {
        if (!initialized){
            string[] crewFullId = name.Split('_');
            crewType = crewFullId[0];
            currentId = Convert.ToInt32(crewFullId[1]);
            thisCrewMember = CompleteCrew.GetCrewMember(currentId) as FlightCrew;
            thisCrewMember.currentAnimation = new crewAnimationMovement(crewType, CompleteCrew.GetCrewMember(currentId), gameObject);
            thisCrewMember.initialized = true;
            thisCrewMember.DialogueObject = gameObject.transform.FindChild("DialogueText").gameObject.GetComponent<TextMesh>();
            mySpriteRenderer = GetComponent<SpriteRenderer>();
            thisCrewMember.updateSortingOrder(mySpriteRenderer, transform);
            // Depth comes from the id, so id 7 gives z 0.007; Update re-applies it every frame
            // after movement.
            myZ = Convert.ToSingle(currentId) / 1000;
            thisCrewMember.LevelUpGameObject = transform.Find("LvlUpGameObject").gameObject;
            initialized = true;
            HallwayShadow = gameObject.transform.FindChild("HallwayShadow").gameObject;
            RoomShadow = gameObject.transform.FindChild("RoomShadow").gameObject;
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() {
        // For dead members, both the countdown and the fade scale with game speed, so a paused
        // game freezes them. At speed 1, alpha drops 0.002 per frame, so an opaque sprite vanishes
        // after about 500 frames; at speed 3 it takes about 167. The early return skips all
        // living-crew logic.
        if (!thisCrewMember.IsAlive){
            lifetime -= Time.deltaTime * time.gameTime.getGameSpeed(); 
            if (lifetime <= 0){
                Color spriteAlpha = mySpriteRenderer.color;
                spriteAlpha.a -= 0.002f * time.gameTime.getGameSpeed();
                mySpriteRenderer.color = spriteAlpha;
                // The shadows copy the body's alpha so that they fade together.
                if(HallwayShadow != null)
                {
                    Color subSpriteAlpha = HallwayShadow.GetComponent<SpriteRenderer>().color;
                    subSpriteAlpha.a = spriteAlpha.a;
                    HallwayShadow.GetComponent<SpriteRenderer>().color = subSpriteAlpha;
                }
           		if( RoomShadow != null ){
               		Color subSpriteAlpha = RoomShadow.GetComponent<SpriteRenderer>().color;
					subSpriteAlpha.a = spriteAlpha.a;
               		RoomShadow.GetComponent<SpriteRenderer>().color = subSpriteAlpha;
          		}
                if(mySpriteRenderer.color.a <= 0){
                    Destroy(gameObject);
                }
            }
            return;
        }
        // In a room the member gets RoomLayer, the room shadow and the default material; in the
        // hallway it gets the Default layer, the hallway shadow and the diffuse material. A
        // material is set only when both the renderer and the global material exist.
        if (RoomsControls.rooms.IsInARoom(thisCrewMember) )
        {
            gameObject.layer = LayerMask.NameToLayer("RoomLayer");
            HallwayShadow.SetActive(false);
            RoomShadow.SetActive(true);
            if (mySpriteRenderer != null && Globals.GlobalVariables.DefaultSpriteMaterial != null)
            {
                mySpriteRenderer.material = Globals.GlobalVariables.DefaultSpriteMaterial;
            }
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
            HallwayShadow.SetActive(true);
            RoomShadow.SetActive(false);
            if (mySpriteRenderer != null && Globals.GlobalVariables.DiffuseSpriteMaterial != null)
            {
                mySpriteRenderer.material = Globals.GlobalVariables.DiffuseSpriteMaterial;
            }
        }

        thisCrewMember.updateSortingOrder(mySpriteRenderer, transform);

        // The hallway shadow sits one step behind the body; the room shadow shares the body's
        // order.
        HallwayShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder - 1;
        RoomShadow.GetComponent<SpriteRenderer>().sortingOrder = mySpriteRenderer.sortingOrder;

        // Movement is checked only after the initial 0.25 seconds of real time, and only while the
        // animation reports travel.
        if (waitTime <= 0 && thisCrewMember.currentAnimation.isTraveling()){
            thisCrewMember.currentAnimation.checkMovement();
        }else{
            waitTime -= Time.deltaTime;
        }


        // Re-applies the id-based z, since movement may have moved the object.
        alteredTransform = gameObject.transform.position;
        alteredTransform.z = myZ;
        gameObject.transform.position = alteredTransform;

        //If the character is in the shower or toilet, the character will disappear
        if( thisCrewMember.currentActivity == activityTypes.activityType.SHOWERING || thisCrewMember.currentActivity == activityTypes.activityType.USING_TOILET ){
            // The member is hidden only while the target object confirms it as the user; on the
            // way there, the member stays visible.
            if( thisCrewMember.targetObject != null && thisCrewMember.targetObject.checkUser(thisCrewMember) ){                   
                mySpriteRenderer.enabled = false;
                HallwayShadow.GetComponent<SpriteRenderer>().enabled = false;
             	RoomShadow.GetComponent<SpriteRenderer>().enabled = false;
            }else{
                mySpriteRenderer.enabled = true;
                HallwayShadow.GetComponent<SpriteRenderer>().enabled = true;
             	RoomShadow.GetComponent<SpriteRenderer>().enabled = true;
            }
        }else{
            mySpriteRenderer.enabled = true;
            HallwayShadow.GetComponent<SpriteRenderer>().enabled = true;
         	RoomShadow.GetComponent<SpriteRenderer>().enabled = true;
        }

        //Shows that this crew member can level up
        if( mySpriteRenderer.enabled ){
            // The indicator shows when the XP text contains lvl in any case. On every frame it
            // shows, the level-up tutorial is started again.
            thisCrewMember.LevelUpGameObject.SetActive(thisCrewMember.GetXpToLevel().ToLower().Contains("lvl"));
            thisCrewMember.LevelUpGameObject.GetComponent<SpriteRenderer>().enabled = true;
            thisCrewMember.LevelUpGameObject.GetComponent<SpriteRenderer>().sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder;

            if( thisCrewMember.LevelUpGameObject.activeSelf ){
                Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.LevelUp);
            }
        }else{
            thisCrewMember.LevelUpGameObject.SetActive(false);
        }
        thisCrewMember.CheckDialogue();
    }

    /// <summary>
    /// This runs once every frame, but after the Update method; this is to make sure that the character
    /// is properly updated after the update method.
    /// </summary>
    void LateUpdate()
    {
        if (mySpriteRenderer == null)
            mySpriteRenderer = GetComponent<SpriteRenderer>();


        // The frame index is the third underscore segment of the current sprite name, so a_b_12
        // gives 12. The same frame is taken from this member's own sprite set, and the body and
        // shadows get it only when their names differ.
        string currentSprite = mySpriteRenderer.sprite.name;
        string currentShadow = HallwayShadow.GetComponent<SpriteRenderer>().sprite.name;
        string currentRoomShadow = RoomShadow.GetComponent<SpriteRenderer>().sprite.name;

        string[] spriteName = currentSprite.Split('_');
        Sprite sprite = CompleteCrew.flightCrewSprites[thisCrewMember.SpriteId][Convert.ToInt32(spriteName[2])];

        if (sprite.name != currentSprite) {
            mySpriteRenderer.sprite = sprite;
        }

        if (sprite.name != currentShadow) {
            HallwayShadow.GetComponent<SpriteRenderer>().sprite = sprite;
        }

        if (sprite.name != currentRoomShadow){
            RoomShadow.GetComponent<SpriteRenderer>().sprite = sprite;

            // The shadow offset is recomputed only when the room shadow's sprite changes. For
            // example, center.y 0 with extents.y 0.5 gives 0.5, negated plus 0.01 to -0.49;
            // center.y 1 gives -0.5, flipped to 0.5; center.y 0.5 gives 0.
            Bounds myBounds = mySpriteRenderer.sprite.bounds;
            Offset.x = 0;
            Offset.y = ((-(myBounds.center.y / myBounds.extents.y)/2) + .5f);
            if(Offset.y < 0){
                Offset.y *= -1;
            }else if(Offset.y > 0){
                Offset.y = (Offset.y * -1) + 0.01f;
            }
            // A sleeping member with a zero offset gets a fixed offset for seat 1 or seat 2 of its
            // target object; any other seat keeps 0.
            if(Offset.y == 0 && thisCrewMember.currentActivity == activityTypes.activityType.SLEEPING ){
                if(thisCrewMember.targetObject != null && thisCrewMember.targetObject.getMyChair(thisCrewMember) == 1){
                    Offset.y = -0.189f;
                }else if(thisCrewMember.targetObject != null && thisCrewMember.targetObject.getMyChair(thisCrewMember) == 2){
                    Offset.y = -0.628f;
                }
            }

            RoomShadow.transform.localPosition = Offset;
        }
    }

    #region #MouseInputs

    private void OnMouseHover()
    {
        // The hover cursor replaces the default one, and any interaction tip is hidden.
        Cursor.SetCursor(Globals.GlobalVariables.hoverCursor, Vector2.zero, CursorMode.Auto);
        CanvasControls.CanvasController.HideInteractionTip();
    }

    private void OnMouseOut()
    {
		Cursor.SetCursor(Globals.GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
		CanvasControls.CanvasController.HideInteractionTip();
    }

    private void OnLeftClick()
    {
        // Over GUI the click is ignored; otherwise this member becomes the commander's selection.
        if (gameGUI.masterGUI.CheckOverGUI())
        {
            return; // we are over a UI element. So don't do anything.
        }else{
            Player.commander_controls.selectCrewMember(thisCrewMember);
        }
    }
    #endregion
}
