/*
 * Shows one fighter sprite in the commander ship's hangar and moves it to the fighter's target.
 * The slot number comes from the last character of the object name, so only slots 0 to 9 can be
 * told apart. Update binds the fighter once the hangar list reaches that slot, then moves the
 * sprite while the fighter travels. LateUpdate keeps the shown frame in step with the fighter.
 */
using UnityEngine;
using System;
using CanvasControls;
using shipSelection;

public class hangarShip : MonoBehaviour {
	private Fighter thisFighter;
	/// <summary>
	/// Extra distance added to each frame's movement. It grows by 0.001 on every travelling frame
	/// and goes back to 0 when the fighter is idle, so a longer flight speeds up.
	/// </summary>
	private float speedAcceleration;
	private SpriteRenderer mySpriteRenderer;

    private int hangarId;

    private Vector3 originalPosition;


	// Use this for initialization
	void Start () {
		mySpriteRenderer = GetComponent<SpriteRenderer>();
        hangarId = Convert.ToInt32(gameObject.name.Substring(gameObject.name.Length - 1));
        originalPosition = gameObject.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        //assign fighter
        if (thisFighter == null) {
            if (Player.Commander.commanderShip != null)
                if (Player.Commander.commanderShip.shipHangar != null)
                    if (Player.Commander.commanderShip.shipHangar.hangarFighters != null)
                        if (Player.Commander.commanderShip.shipHangar.hangarFighters.Count > hangarId) {
                            thisFighter = Player.Commander.commanderShip.shipHangar.hangarFighters[hangarId];
                            // The fighter receives this slot's starting position, read in Start;
                            // for example, a name ending in 2 binds hangarFighters[2].
                            thisFighter.originalPosition = originalPosition;
                        }
        }

            if (thisFighter != null && thisFighter.travelToLocation){
                mySpriteRenderer.sortingOrder = 15;
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, 
	                                                         thisFighter.targetLocation, 0.01f * time.gameTime.getGameSpeed() + speedAcceleration);
                // MoveTowards returns the target exactly once it is within one step, so this
                // equality ends the flight and puts the sprite back to sorting order 8.
                if(gameObject.transform.position == thisFighter.targetLocation){
                    thisFighter.stopMovement();
                    mySpriteRenderer.sortingOrder = 8;
                }
                speedAcceleration += 0.001f;
            } else 
	            speedAcceleration = 0;
	}
	
	private void OnLeftClick(){
		//if this is clicked on, show fighter info and allow player to select its movement
		if(thisFighter == null){
			thisFighter = Player.Commander.commanderShip.shipHangar.hangarFighters[Convert.ToInt32(gameObject.name.Substring(gameObject.name.Length - 1))];
		}
		
		if(Application.loadedLevel == 4){
			Player.commander_controls.SelectFighterObject(thisFighter);
		}
	}
	
	private void LateUpdate(){
		if(thisFighter != null){
			string the_name = mySpriteRenderer.sprite.name;
			string[] full_name = the_name.Split('_');
			// The second underscore-separated part of the current sprite name is the frame index
			// passed to the fighter; the sprite is only reassigned when the returned name differs.
			Sprite newSprite = thisFighter.GetSprite(Convert.ToInt32(full_name[1]));
			if(newSprite.name != the_name){
				mySpriteRenderer.sprite = newSprite;
			}
		}
	}
}
