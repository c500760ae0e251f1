/*
 * Drives one room's top light each frame. It reads the room ID from its parent object's name and
 * tints the Light during combat. It shows the lit sprite when any crew member is in the room,
 * build mode is open or lights are forced on. It also resumes or pauses a looping ambience for
 * command-deck and engine rooms.
 */
using System;
using UnityEngine;
using RoomsControls;
using CanvasControls;


public class roomTopLight : MonoBehaviour {

	public Sprite LightOnSprite;
	public Sprite LightOffSprite;

	Color dangerColor = new Color(1.000f, 0.647f, 0.647f);
	Color defaultLightColor = new Color(1.0f, 1.0f, 1.0f);

	public AudioClip commandRoomAmbience;
	public AudioClip engineRoomAmbience;
	private AudioClip SoundAmbience;
	private AudioSource myAudioSource;
	
	public room myRoom;

	// Use this for initialization
	void Start () 
	{
		// Cached once; Update assumes an AudioSource sits on this object.
		myAudioSource = gameObject.GetComponent<AudioSource>();
	}

	
	// Update is called once per frame
	void Update () 
	{
		GameObject tempGameObject = gameObject.transform.parent.gameObject;

		// Case-insensitive check on the parent name; under any other parent the script does
		// nothing.
		if(!(tempGameObject.name.ToLower().Contains("toplight")))
		{
			return;
		}

		tempGameObject.name = tempGameObject.name.Replace("(Clone)", string.Empty);
		// Takes the text after the first underscore, e.g. "TopLight_7" gives room 7. A name
		// without an underscore or with a non-numeric part throws.
		int RoomID = Convert.ToInt32(tempGameObject.name.Split('_')[1]);
		myRoom = rooms.getRoom(RoomID);

		// SoundAmbience doubles as a set-up-once flag: the clip starts looping and is paused at
		// once, to be resumed later by UnPause.
		if (myRoom is command_deck && SoundAmbience == null) {
			SoundAmbience = commandRoomAmbience;
			Sound.sfx.playLoopFx (myAudioSource, SoundAmbience, 1.0f);
			myAudioSource.Pause ();
		} else if (myRoom is engines && SoundAmbience == null) {
			SoundAmbience = engineRoomAmbience;
			Sound.sfx.playLoopFx (myAudioSource, SoundAmbience, 1.0f);
			myAudioSource.Pause ();
		}
			
		if(myRoom == null)
		{
			Destroy(tempGameObject);
		}
			
		if(CanvasController.IsCombatCanvasActive())
		{
			gameObject.GetComponent<Light>().color = dangerColor;
		}
		else{
			gameObject.GetComponent<Light>().color = defaultLightColor;
		}

		bool playerControlsCrew = false;
		// Scans every crew member; a single one in the room is enough to light it.
		foreach(CrewMembers.LifeForm c in CrewMembers.CompleteCrew.currentCrew)
		{
			if(rooms.IsInARoom(c, myRoom))
			{
				playerControlsCrew = true;
			}
		}

		if(playerControlsCrew || CanvasController.IsBuildRoomsCanvasActive() || rooms.roomLightsAlwaysOn)
		{
			gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().sprite = LightOnSprite;
			gameObject.GetComponent<Light>().enabled = false;

			if (!myAudioSource.isPlaying && SoundAmbience != null && time.gameTime.getGameSpeed() > 0) 
			{
				myAudioSource.UnPause ();
			} else if (time.gameTime.getGameSpeed () == 0 ) {

				myAudioSource.Pause();
			}

		}
		else if(!playerControlsCrew) 
		{
			gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().sprite = LightOffSprite;
			gameObject.GetComponent<Light>().enabled = false;

			if(myAudioSource.isPlaying && SoundAmbience != null)
			{
				myAudioSource.Pause ();
			}
				

		}

	}
}
