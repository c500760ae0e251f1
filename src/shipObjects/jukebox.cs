/*
 * Toggles music through the main camera's AudioSource, which other sounds on that camera also use.
 * Option 0 loads the current track and flips the source's enabled flag, and option 1 moves to the
 * next track. UpdateVisuals keeps the first menu label and the sprite matched to the enabled flag.
 */
using UnityEngine;
using Player;
using Globals;

namespace shipObjects
{
	public class jukebox : ship_object
	{
		private AudioSource myAudio;
		public jukebox()
		{
			setSize(1);
			roomType = 4;
			isUnique = true;
			interactionText.Add("Turn On");
			interactionText.Add("Change Track");
			name = "Jukebox";
			// Camera.main must exist when this object is constructed.
			myAudio = Camera.main.GetComponent<AudioSource>();
		}
		
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
			UpdateVisuals();
		}
		public override void useObject()
		{
			UpdateVisuals();
		}
		
		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				myAudio.clip = Sound.music.GetTrack();
				myAudio.enabled = !myAudio.enabled;
				UpdateVisuals();
			}
			else
			if(interactionChoice == 1)
			{
				ChangeTrack();
			}
			// Re-running objectClick refreshes the label and sprite after either option.
			this.objectClick(this.getGameObject(), currentRoom);
		}

		private void UpdateVisuals()
		{
			if(myAudio.enabled)
			{
				interactionText[0] = "Turn Off";
				this.getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.jukeBoxOn;
			}
			else
			{
				interactionText[0] = "Turn On";
				this.getGameObject().GetComponent<SpriteRenderer>().sprite = GlobalVariables.jukeBoxOff;
			}
		}

		public override string GetStatus()
		{
			if(myAudio != null && myAudio.enabled)
			{
				return "MUSIC ON";
			}
			else
			{
				return "MUSIC OFF";
			}
		}

		private void ChangeTrack()
		{
			// Tracks are not changed while the combat canvas is active. A playing source is
			// stopped and restarted so the new clip is heard at once.
			if(!CanvasControls.CanvasController.IsCombatCanvasActive())
			{
				Sound.music.ChangeTrack();

				if(myAudio.isPlaying)
				{
					myAudio.Stop();
					myAudio.clip = Sound.music.GetTrack();
					myAudio.Play();
				}
				else
				{
					myAudio.clip = Sound.music.GetTrack();
				}
			}
		}
	}
}
