/*
 * Plays a ship-loss sequence on this object. Once PlayExplosions sets the flag, Update spawns a
 * timed run of small explosion prefabs, parented here at random offsets. BeginShipDestroyed tears
 * down crew, selections and rooms, hides the current ship's sprites by scene name, destroys the
 * tile container, widens the camera and reveals this object's child sprites. EndShipDestroyed only
 * shows the ship-lost panel, and nothing here chains the three public calls together.
 */
using UnityEngine;

public class MainShipExplosion : MonoBehaviour {

	/// <summary>
	/// Set only by PlayExplosions and never cleared here, so once started the explosion run
	/// continues until the count limit is reached.
	/// </summary>
	private bool BeginningExplosions;

	public GameObject shipExplosion;
	/// <summary>
	/// Counts explosions spawned so far; Start resets it to 0, overriding any value set in the
	/// Inspector.
	/// </summary>
	public int totalExplosions;
	
	/// <summary>
	/// Countdown in seconds to the next spawn: the first explosion comes 0.1 s after
	/// PlayExplosions, and later ones every 0.15 s.
	/// </summary>
	private float lifetime = 0.1f;

	// Use this for initialization
	void Start () {
		totalExplosions = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The count starts at 0 and the check is <= 15, so spawning stops after the 16th
		// explosion, when the count reaches 16.
		if (BeginningExplosions && totalExplosions <= 15) {
			//this will adjust to time
			if(time.gameTime.getGameSpeed() != 0){
				lifetime -= Time.deltaTime;
			}
			if(lifetime <= 0){
				GameObject newExplosion = Instantiate(shipExplosion, this.gameObject.transform.position, Quaternion.identity) as GameObject;
				newExplosion.transform.SetParent(this.gameObject.transform);
				// Offsets are in this object's local space: an x draw of 5 gives 0.5 to the side,
				// and a y draw of 8 places the explosion 0.8 above the origin.
				newExplosion.transform.localPosition = new Vector3(Globals.randomGenerator.randomInteger(-10,10)/10f, Globals.randomGenerator.randomInteger(5,11)/10f);
				newExplosion.transform.localScale = new Vector3(0.4f,0.4f);
				lifetime = 0.15f;
				this.totalExplosions++;
			}
		}
	}

	public void PlayExplosions()
	{
		BeginningExplosions = true;
	}

	/// <summary>
	/// Crew and selections are cleared before rooms are removed; then the ship sprites are hidden,
	/// the tile container is destroyed and the camera is switched to a wider fixed view.
	/// </summary>
	public void BeginShipDestroyed()
	{
		//here we also do general clean up of lingering elements 
		CrewMembers.CompleteCrew.SetDeadCrewCount();
		CrewMembers.CompleteCrew.ClearCrew();
		
		//deselecting all selections before abandoning ship
		Player.commander_controls.removeSelectedCrewMember();
		Player.commander_controls.RemoveSelectedRoom();
		Player.commander_controls.RemoveSelectedShipObject();
		
		//clear rooms fromm last ship
		RoomsControls.rooms.ClearRooms();
		
		//Ship is Lost
		
		//remove ships
		GameObject objById = GameObject.Find("ShipSprite");
		// GameObject.Find returns only active objects, so a sprite that is already inactive or
		// absent is skipped by the null checks instead of throwing.
		if(objById != null && objById.GetComponent<SpriteRenderer>() != null)
		{
			objById.GetComponent<SpriteRenderer>().enabled = false;
		}
		// The sprites to hide depend on the ship type; a null commanderShip or any other type
		// leaves only ShipSprite hidden.
		if(Player.Commander.commanderShip != null && Player.Commander.commanderShip.GetResearchShipType() == Research.ResearchShipControls.ScoutShip)
		{
			GameObject TopLeft = GameObject.Find("TopLeftAnim");
			if(TopLeft != null && TopLeft.GetComponent<SpriteRenderer>() != null)
			{
				TopLeft.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject TopRight = GameObject.Find("TopRightAnim");
			if(TopRight != null && TopRight.GetComponent<SpriteRenderer>() != null)
			{
				TopRight.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject BottomLeft = GameObject.Find("BottomLeftAnim");
			if(BottomLeft != null && BottomLeft.GetComponent<SpriteRenderer>() != null)
			{
				BottomLeft.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject BottomRight = GameObject.Find("BottomRightAnim");
			if(BottomRight != null && BottomRight.GetComponent<SpriteRenderer>() != null)
			{
				BottomRight.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		else if(Player.Commander.commanderShip != null && Player.Commander.commanderShip.GetResearchShipType() == Research.ResearchShipControls.MediumTransportShip)
		{
			GameObject TopFLoor = GameObject.Find("MediumTopFloor");
			if(TopFLoor != null && TopFLoor.GetComponent<SpriteRenderer>() != null)
			{
				TopFLoor.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject SecondFLoor = GameObject.Find("MediumSecondFloor");
			if(SecondFLoor != null && SecondFLoor.GetComponent<SpriteRenderer>() != null)
			{
				SecondFLoor.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject ThirdFLoorA = GameObject.Find("MediumThirdFloorA");
			if(ThirdFLoorA != null && ThirdFLoorA.GetComponent<SpriteRenderer>() != null)
			{
				ThirdFLoorA.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject ThirdFLoorB = GameObject.Find("MediumThirdFloorB");
			if(ThirdFLoorB != null && ThirdFLoorB.GetComponent<SpriteRenderer>() != null)
			{
				ThirdFLoorB.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject FourthFLoorA = GameObject.Find("MediumFourthFloorA");
			if(FourthFLoorA != null && FourthFLoorA.GetComponent<SpriteRenderer>() != null)
			{
				FourthFLoorA.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject FourthFLoorB = GameObject.Find("MediumFourthFloorB");
			if(FourthFLoorB != null && FourthFLoorB.GetComponent<SpriteRenderer>() != null)
			{
				FourthFLoorB.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		else if(Player.Commander.commanderShip != null && Player.Commander.commanderShip.GetResearchShipType() == Research.ResearchShipControls.HeavyBattleCruiser)
		{
			GameObject TopFLoor = GameObject.Find("HeavyTopFloor");
			if(TopFLoor != null && TopFLoor.GetComponent<SpriteRenderer>() != null)
			{
				TopFLoor.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject SecondFLoorA = GameObject.Find("HeavySecondFloorA");
			if(SecondFLoorA != null && SecondFLoorA.GetComponent<SpriteRenderer>() != null)
			{
				SecondFLoorA.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject SecondFLoorB = GameObject.Find("HeavySecondFloorB");
			if(SecondFLoorB != null && SecondFLoorB.GetComponent<SpriteRenderer>() != null)
			{
				SecondFLoorB.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject ThirdFLoorA = GameObject.Find("HeavyThirdFloorA");
			if(ThirdFLoorA != null && ThirdFLoorA.GetComponent<SpriteRenderer>() != null)
			{
				ThirdFLoorA.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject ThirdFloorB = GameObject.Find("HeavyThirdFloorB");
			if(ThirdFloorB != null && ThirdFloorB.GetComponent<SpriteRenderer>() != null)
			{
				ThirdFloorB.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject FourthFLoorA = GameObject.Find("HeavyFourthFloorA");
			if(FourthFLoorA != null && FourthFLoorA.GetComponent<SpriteRenderer>() != null)
			{
				FourthFLoorA.GetComponent<SpriteRenderer>().enabled = false;
			}
			GameObject FourthFLoorB = GameObject.Find("HeavyFourthFloorB");
			if(FourthFLoorB != null && FourthFLoorB.GetComponent<SpriteRenderer>() != null)
			{
				FourthFLoorB.GetComponent<SpriteRenderer>().enabled = false;
			}
		}	
		//Remove Ship Background - this actually removes both window and background in the ship based on current design
		Destroy(GameObject.Find("BattleshipTileContainer"));
		//remove player control for ship movement
		Camera.main.GetComponent<PixelPerfectCamera>().enabled = false;
		//change orthos to doubles so you can see what you're doing
		Camera.main.orthographicSize = 12;
		//enable sprites for all privilege officer sprites
		foreach(Transform child in transform)
		{
			// Only direct children are visited; explosions spawned by Update are also children
			// here, so their SpriteRenderers, if they have one, are enabled too.
			SpriteRenderer childSR = child.gameObject.GetComponent<SpriteRenderer>();
			if(childSR != null)
			{
				childSR.enabled = true;
			}
		}	
	}
	/// <summary>
	/// Shows only the ship-lost panel; all teardown lives in BeginShipDestroyed, so the two can be
	/// called at different times.
	/// </summary>
	public void EndShipDestroyed()
	{
		//display message
		CanvasControls.CanvasController.ShipLostPanelActivation(true);
	}
}
