/*
 * Drives a wall-mounted status screen whose behaviour is chosen once in Start from the
 * GameObject's name. A shield-power screen swaps a single sprite by shield fraction, while the
 * shield-output, food, drinks and medical screens switch a row of 24 child segments on or off.
 * Start also builds a ship_object for click selection and looks up the room from the parent's
 * name. Update redraws from the commander's ship or the room's supplies each frame, and
 * OnLeftClick passes the ship_object to the commander controls.
 */
using UnityEngine;
using System.Collections.Generic;
using Globals;
using shipObjects;

public class RightWallMonitor : MonoBehaviour {


	/// <summary>
	/// The five mode flags are set in mutually exclusive branches of Start, so at most one is true
	/// and Update follows only that one.
	/// </summary>
	private bool shieldPowerMonitor;
	private bool shieldOutputMonitor;
	private bool foodOutputMonitor;
	private bool drinksOutputMonitor;
	private bool medicalOutputMonitor;
	private Sprite[] mySpriteStatuses;
	/// <summary>
	/// Holds 24 segment renderers, filled in Start for every mode except shield power; index x is
	/// lit when the value exceeds x.
	/// </summary>
	private List<SpriteRenderer> ScreenOutput = new List<SpriteRenderer>();
	public SpriteRenderer ChildMonitor;
	private RoomsControls.room MyRoom;

	private ship_object currentObject;

	void Start () {

		currentObject = new ship_object();

		currentObject.setGameObject(this.gameObject);

		// The parent's name is split on underscores; its fourth part is the first argument to
		// getRoom and its third part the second, so the parent needs at least four parts or the
		// indexing throws.
		string[] objectName = this.gameObject.transform.parent.gameObject.name.Split('_');
		MyRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32(objectName [3]), System.Convert.ToInt32(objectName [2]));

		// Contains checks run in this order and the first match wins, so a name holding two of
		// these markers takes the earlier branch.
		if(gameObject.name.Contains("ShieldPowerStatusMonitor"))
		{

			mySpriteStatuses = GlobalVariables.ScreenShieldEnergy;
			shieldPowerMonitor = true;

			currentObject.ObjectViewSelection = ObjectInteractionViews.ShipPowerMonitor;
			currentObject.name = "Shield Power Monitor";

		} else if (gameObject.name.Contains("ShieldOutputStatusMonitor")) {

			for(int i = 0; i < 24; i++)
			{
				// If a child with this name is missing, Find returns null and the GetComponent
				// call throws.
				ScreenOutput.Add (transform.Find("ScreenShieldOutput_" + i).GetComponent<SpriteRenderer>());
			}

			shieldOutputMonitor = true;

			currentObject.ObjectViewSelection = ObjectInteractionViews.ShipOutputMonitor;
			currentObject.name = "Shield Output Monitor";
		} else if (gameObject.name.Contains("FoodOutputStatusMonitor")) {

			mySpriteStatuses = GlobalVariables.FoodOutputStatusMonitor;

			for(int i = 0; i < 24; i++)
			{
				ScreenOutput.Add (transform.Find("ScreenFoodOutput_" + i).GetComponent<SpriteRenderer>());
			}
				

			foodOutputMonitor = true;

			currentObject.ObjectViewSelection = ObjectInteractionViews.ShipOutputMonitor;
			currentObject.name = "Food Remaining Monitor";
		} else if (gameObject.name.Contains("DrinksOutputStatusMonitor")) {

			mySpriteStatuses = GlobalVariables.DrinksOtputStatusMonitor;
			for(int i = 0; i < 24; i++)
			{
				ScreenOutput.Add (transform.Find("ScreenDrinksOutput_" + i).GetComponent<SpriteRenderer>());
			}

			drinksOutputMonitor = true;

			currentObject.ObjectViewSelection = ObjectInteractionViews.ShipOutputMonitor;
			currentObject.name = "Drinks Remaining Monitor";
		} else if (gameObject.name.Contains("MedicalOutputStatusMonitor")) {

			mySpriteStatuses = GlobalVariables.MedicalOutputStatusMonitor;
			for(int i = 0; i < 24; i++)
			{
				ScreenOutput.Add (transform.Find("ScreenMedicalOutput_" + i).GetComponent<SpriteRenderer>());
			}

			medicalOutputMonitor = true;

			currentObject.ObjectViewSelection = ObjectInteractionViews.ShipOutputMonitor;
			currentObject.name = "Medical Output Monitor";
		}
	}
	
	// Update is called once per frame
	void Update () {

		// With no commander ship, nothing is redrawn and the screen keeps whatever state it last
		// showed.
		if(Player.Commander.commanderShip != null)
		{

			if(shieldPowerMonitor)
			{
				// Example: 7 of 10 shields gives 0.7 * 20 = 14. If fullShields is zero, the double
				// division yields infinity or NaN and Convert.ToInt32 throws.
				int ShieldLevel = System.Convert.ToInt32 ((System.Convert.ToDouble (Player.Commander.commanderShip.currentShield) / System.Convert.ToDouble (Player.Commander.commanderShip.fullShields)) * 20);

				// Full shields give 20, so the index is clamped to the last sprite when the array
				// is shorter than 21.
				if(ShieldLevel >= mySpriteStatuses.Length)
				{
					ShieldLevel = mySpriteStatuses.Length - 1;
				}
				ChildMonitor.sprite = mySpriteStatuses [ShieldLevel];
			} else if (shieldOutputMonitor) {
				int ShieldOutput = Player.Commander.GetShieldOutput();
				for(int x = 0; x < 24; x++)
				{
					// Each segment stands for 10 units of output using integer division, so an
					// output of 57 gives 5 and lights segments 0 to 4.
					if(ShieldOutput/10 > x)
					{
						ScreenOutput [x].enabled = true;
					} else {
						ScreenOutput [x].enabled = false;
					}
				}
			} else if (foodOutputMonitor) {

				// When the stored room is not a cafeteria, the lookup is repeated two tiles lower
				// on the first coordinate, and it runs every frame until a cafeteria is found.
				if(!(MyRoom is RoomsControls.cafeteria))
				{
					string[] objectName = this.gameObject.transform.parent.gameObject.name.Split('_');
					MyRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32(objectName [3]) - 2, System.Convert.ToInt32(objectName [2]));
				}

				int ShieldOutput = MyRoom.currentSupplies;
				for(int x = 0; x < 24; x++)
				{
					// A supply count of 5 lights segments 0 to 4; any count of 24 or more lights
					// all of them.
					if(ShieldOutput > x)
					{
						ScreenOutput [x].enabled = true;
					} else {
						ScreenOutput [x].enabled = false;
					}
				}
			} else if (drinksOutputMonitor) {

				if(!(MyRoom is RoomsControls.bar))
				{
					string[] objectName = this.gameObject.transform.parent.gameObject.name.Split('_');
					MyRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32(objectName [3]) - 2, System.Convert.ToInt32(objectName [2]));
				}

				int ShieldOutput = MyRoom.currentSupplies;
				for(int x = 0; x < 24; x++)
				{
					if(ShieldOutput > x)
					{
						ScreenOutput [x].enabled = true;
					} else {
						ScreenOutput [x].enabled = false;
					}
				}
			} else if (medicalOutputMonitor) {

				if(!(MyRoom is RoomsControls.medical))
				{
					string[] objectName = this.gameObject.transform.parent.gameObject.name.Split('_');
					MyRoom = RoomsControls.rooms.getRoom (System.Convert.ToInt32(objectName [3]) - 2, System.Convert.ToInt32(objectName [2]));
				}

				int ShieldOutput = MyRoom.currentSupplies;
				for(int x = 0; x < 24; x++)
				{
					if(ShieldOutput > x)
					{
						ScreenOutput [x].enabled = true;
					} else {
						ScreenOutput [x].enabled = false;
					}
				}
			}

		}
	
	}

	void OnLeftClick()
	{

		// Selection happens only in scene index 4 and only while the room-building canvas is
		// closed.
		if (Application.loadedLevel == 4 && !CanvasControls.CanvasController.IsBuildRoomsCanvasActive ()) {
			Player.commander_controls.selectShipObject (currentObject);
		}

	}
}
