/*
 * Each frame, finds which room this wall light belongs to from its grandparent object's name. It
 * then tints the light for combat and turns the light and its wall sprite on when a crew member is
 * in that room, the build-rooms canvas is open, or room lights are forced on.
 */
using UnityEngine;

public class RoomWallScript : MonoBehaviour
{
	public Sprite LightOnSprite, LightOffSprite;
	
	public RoomsControls.room myRoom;
	private Color dangerColor = new Color (1f, 0.647f, 0.647f);
	private Color defaultLightColor = new Color (1f, 1f, 1f);

	private int x = 1, floor = 1;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		GameObject base_gameobject	= gameObject.transform.parent.gameObject;
		// Without a grandparent there is no name to parse, so the light and sprite are left as
		// they are.
		if (base_gameobject.transform.parent == null)	return;
		base_gameobject			= base_gameobject.transform.parent.gameObject;

		//remove clone string in name
		base_gameobject.name = base_gameobject.name.Replace ("(Clone)", string.Empty);

		//WE NEED TO CHECK WHICH FLOOR AND ROOM WE ARE IN
		if (base_gameobject.name.ToLower ().Contains ("wall")) {
			// Names containing "wall" hold floor and x at underscore fields 2 and 3, and other
			// names at fields 1 and 2.
			x				= System.Convert.ToInt32 (base_gameobject.name.Split ('_') [3]);
			floor			= System.Convert.ToInt32 (base_gameobject.name.Split ('_') [2]);
		} else {
			x				= System.Convert.ToInt32 (base_gameobject.name.Split ('_') [2]);
			floor			= System.Convert.ToInt32 (base_gameobject.name.Split ('_') [1]);
		}
		//WE NEED TO CHECK IF WE ARE A LEFT OR RIGHT WALL SEGMENT
		if (gameObject.transform.parent.gameObject.name.ToLower ().Contains ("leftwall"))
			x += 2;
		else if (gameObject.transform.parent.gameObject.name.ToLower ().Contains ("rightwall"))
			x -= 2;

		// The room x is shifted by the wall side: a parsed x of 5 gives room 7 on a left wall and
		// room 3 on a right wall.
		myRoom		= RoomsControls.rooms.getRoom (x, floor);

		//LIGHT COLOR
		if(CanvasControls.CanvasController.IsCombatCanvasActive())
			GetComponent<Light> ().color = dangerColor;
		else
			GetComponent<Light> ().color = defaultLightColor;

		//ROOM CHECK TO TURN ON OR OFF
		bool test = false;
		// The loop does not stop at the first match; any one crew member in the room turns the
		// light on.
		foreach (var crew in CrewMembers.CompleteCrew.currentCrew) {
			if (RoomsControls.rooms.IsInARoom (crew, myRoom))
				test = true;

		}
		if (test || CanvasControls.CanvasController.IsBuildRoomsCanvasActive () || RoomsControls.rooms.roomLightsAlwaysOn) {
			// Walls other than left walls swap their parent's sprite, while left walls swap this
			// object's own sprite.
			if (!gameObject.transform.parent.gameObject.name.ToLower ().Contains ("leftwall"))
				gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer> ().sprite = LightOnSprite;
			else
				GetComponent<SpriteRenderer> ().sprite = LightOnSprite;

			
			GetComponent<Light> ().enabled = true;
		} else {
			if (!gameObject.transform.parent.gameObject.name.ToLower ().Contains ("leftwall"))
				gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer> ().sprite = LightOffSprite;
			else
				GetComponent<SpriteRenderer> ().sprite = LightOffSprite;
			
			GetComponent<Light> ().enabled = false;
		}
	}
}
