using UnityEngine;
using UnityEngine.UI;
using shipObjects;

namespace shipObjects {
	/// <summary>
	/// Stateless helpers for the placement preview and final placement. The preview is always
	/// located by its name "temp_object", so only one preview should exist at a time.
	/// </summary>
	public static class ship_object_creation
	{
		/// <summary>
		/// Reapplied after parenting to a tile. Setting transform.parent keeps the world scale, so
		/// without this reset the object's local scale would depend on the tile's scale.
		/// </summary>
		static Vector3 DefaultScale = new Vector3(1f,1f,1f);
		
		/// <summary>
		/// Remove the temp object when you move off of the tile that you were hovering over
		/// </summary>
		public static void removeTempObjects() {
			//Destroying the temp object
			Object.Destroy(GameObject.Find("temp_object"));	
		}


		/// <summary>
		/// Draws a temporary object meant to show the player what they are currently 
		/// placing to ensure that they are placing the correct object
		/// </summary>
		/// <param name="aColor">What color to make this temporary object</param>
		/// <param name="aGameObject">The tile entrance that you are hovering over</param>
		/// <param name="aTilePos">0 for main floor, 1 for second floor, -1 for wall objects</param>
		/// <param name="aWallObject">If trying to place something on the wall</param>
		public static void drawObject(Color aColor, GameObject aGameObject, int aTilePos, bool aWallObject) {
			// tileEntrance and wallEntrance check this flag before destroying the previous
			// preview. It is only ever set to true here.
			RoomsControls.rooms.drawingTempObject = true;

			//getting the object in our hand that we want to create
			GameObject objectInHand = Object.Instantiate(ship_objects.getGameObject(aTilePos));
			
			//does the object that we are trying to place a wall object, and if so mounting it to the wall
			if (aWallObject) {
				//calculations for wall placement
				objectInHand.transform.position = new Vector3(aGameObject.transform.position.x, aGameObject.transform.position.y + .64f);
				
			} else {
				//going by tile placement
				objectInHand.transform.position = aGameObject.transform.position;
			}

			//applying the temporary color to the actual gameobject
			objectInHand.GetComponent<SpriteRenderer>().color = aColor;
			
			//renaming the object to reference once it has been destroyed
			objectInHand.name = "temp_object";

			//setting the order that the object shows up in
			if (aWallObject) {
				// Wall items always use order 1, whatever aTilePos is. wallEntrance passes -1,
				// which lands here.
				objectInHand.GetComponent<SpriteRenderer>().sortingOrder = 1;
			} else if (aTilePos < 2) {
				// Floor 0 gives order 1 and floor 1 gives order 6. Each floor gets a band of 5
				// orders.
				objectInHand.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 1;
			} else {
				// From position 2 upward, the parent sits above its children. For example,
				// position 2 gives the parent 12 and the children 9.
				objectInHand.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 2;
			}

			//getting the child objects of the object to change its color
			foreach (Transform child in objectInHand.transform) {
				//looking for the sprite renderer which tells us that we will be affecting it
				if(child.GetComponent<SpriteRenderer>() != null) {
					//setting the z-order
					if (aTilePos < 2) {
						// Floor children sit above their parent. For example, floor 0 gives the
						// parent 1 and the children 5, and floor 1 gives 6 and 10.
						child.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 5;
					} else {
						child.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) - 1;
					}
					//only changing the color of non shadow objects
					if(!child.gameObject.name.ToLower().Contains("shadow")) {
						// Shadow children keep their own colour so they still read as shadows
						// under the tint.
						child.GetComponent<SpriteRenderer>().color = aColor;
					}	
				}
				
			}

		}

		/// <summary>
		/// Use when the player wants to actually place an object down on a tile
		/// </summary>
		/// <param name="aCurrentRoom">The current Room that the object is going to go in</param>
		/// <param name="aGameObject">The object that we are rooted to</param>
		/// <param name="aXPos">The x position in the room the tile is</param>
		/// <param name="aTilePos">0 if main floor, 1 if second floor, 2 if wall front, 3 if wall right, 4 if wall left</param>
		/// <param name="aFloorId">1 if left side of room, 2 if right side of room</param>
		/// <param name="aWallObject">Is the object that we are trying to create a wall object</param>
		/// <param name="aShipObject">Object that we want to create for shops, null if given a level position</param>
		public static bool drawFinalObject(RoomsControls.room aCurrentRoom, GameObject aGameObject, int aXPos, int aTilePos, int aFloorId, 
			bool aWallObject, ship_object aShipObject, Globals.ObjectList.ObjectTypes objectType, GameObject shipGameObject) {

			//the ship_object that we want to create, initalized to a defualt value
			ship_object shipObject = null;
			
			//if null first load the object that we want to create
			if (aShipObject == null) {
				
				//loading the type and class of that type
				Globals.ObjectList.ObjectTypes objType = ship_objects.getGameObjectType(ship_objects.getGameObject(aTilePos));
				// Here only the nullness of aShipObject picks the branch. In the else branch the
				// class is built from objectType, not from aShipObject itself.
				shipObject = ship_objects.getObjectClass(objType);
				
			} else {
				
				//loading the ship object from the one given from the urigsUI class
				shipObject = ship_objects.getObjectClass(objectType);
				
			}

			//first check if we can place something down
			if (aCurrentRoom.checkIfValidObjectPlacement(aXPos, aTilePos, shipObject, aCurrentRoom, aFloorId, aWallObject)) {			
				
				// If shipGameObject is given, the preview is left alone and that object is moved
				// and reparented instead of a new copy being made.
				GameObject tempObjectInHand = null;
				//getting the object in our hand that we want to create; not loaded for ships
				if (shipGameObject == null) {
					//destroy the temp object
					removeTempObjects ();
					// Object.Destroy is deferred to the end of the frame. The copy instantiated
					// here is renamed further down, so it is never taken for the preview.
					tempObjectInHand = Object.Instantiate(ship_objects.getGameObject(aTilePos));
				} else {
					tempObjectInHand = shipGameObject;
				}
				
				//does the object that we are trying to place a wall object, and if so mounting it to the wall
				if (aWallObject) {
					//calculations for wall placement
					tempObjectInHand.transform.position = new Vector3(aGameObject.transform.position.x, aGameObject.transform.position.y + .64f);
					//attaching the object to the index of the parent object of its tile
					tempObjectInHand.transform.parent = aGameObject.transform;
					// Same reason as DefaultScale: after parenting, the item takes on the tile's
					// scale.
					tempObjectInHand.transform.localScale = DefaultScale;
				} else {
					
					tempObjectInHand.transform.position = aGameObject.transform.position;
					//attaching the object to the index of the parent object of its tile
					tempObjectInHand.transform.parent = aGameObject.transform;
					tempObjectInHand.transform.localScale = DefaultScale;
				}

				//setting the placed object's collider to true to actually allow us to interact with it
				tempObjectInHand.GetComponent<PolygonCollider2D>().enabled = true;
					
				//setting the order that the object shows up in
				if (aWallObject) {
					// Wall items use the same order 1 that the wall preview uses.
					tempObjectInHand.GetComponent<SpriteRenderer>().sortingOrder = 1;
				} else if (aTilePos == 0) {
					//had to do a check for the commander chair since the way exterior objects are ordered
					//seemed to upset it.
					if (shipObject is commander_chair) {
						// On the main floor the commander chair gets 3 and everything else gets 2.
						// This puts the chair above other floor-0 items.
						tempObjectInHand.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 3;
					} else {
						tempObjectInHand.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 2;
					}
				} else {
					// For floor 1, 1 * 5 + 7 gives 12.
					tempObjectInHand.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 7;
				}

				//setting the z-order for the children of the main object
				foreach (Transform child in tempObjectInHand.transform) {
					//looking for the sprite renderer which tells us that we will be affecting it
					if(child.GetComponent<SpriteRenderer>() != null) {
						
						// Unlike in drawObject, the children always get (aTilePos * 5) + 5. Floor
						// 0 gives 5 and floor 1 gives 10.
						child.GetComponent<SpriteRenderer>().sortingOrder = (aTilePos * 5) + 5;
						
					}
				}
				
				//finializing the creation of the object by applying a few settings to the object and instilaizing information to the object
				shipObject.setLocation(aXPos, aTilePos, aFloorId, objectType);

				//finalizing creation of the object
				shipObject.finalizeObject();

				//proper tile creation naming
				if (shipGameObject == null) {
					//redrawing the tile entrance indicator
					tileEntrance(aCurrentRoom, aGameObject, aXPos, aTilePos, aFloorId, aShipObject);
					
					//renaming the object to reference once it has been destroyed
					tempObjectInHand.name = ship_objects.getGameObjectType(ship_objects.getGameObject(aTilePos)) + "_"
						+ aXPos + "_" + aTilePos + "_" + aFloorId;
				} else {
					//for when a ship object created the tile
					tempObjectInHand.name = objectType + "_" + aXPos + "_" + aTilePos + "_" + aFloorId;
					
				}
				
				//keeping track of the actual object in the system
				shipObject.setGameObject(tempObjectInHand);

				//save the object to the current room gameobject
				aCurrentRoom.addObject(shipObject, aWallObject);

				//spend some cash on the objects
				Financial.expenses.PurchaseObject(shipObject);
				
				//we did, in fact, place something
				return true;
			}
			
			//we did not place anything
			return false;
		}
		
		/// <summary>
		/// Creates a tile entrance indicator to allow us to show if we can place an object there
		/// </summary>
		/// <param name="aCurrentRoom">The current room that we are in</param>
		/// <param name="aGameObject">The parent game object of the tile entrance that we are going to create</param>
		/// <param name="aXPos">The position in the room that this object is in</param>
		/// <param name="aTilePos">0 for main floor, 1 for second floor</param>
		/// <param name="aFloorId">Floor Id (1 for left, 2 for right)</param> 
		/// <param name="aShipObject">The ship object we want to place, null if given level position</param>
		public static void tileEntrance(RoomsControls.room aCurrentRoom, GameObject aGameObject, int aXPos, int aTilePos, int aFloorId, 
			ship_object aShipObject) {
			//destroy the temp object
			if (RoomsControls.rooms.drawingTempObject) {
				
				// Clears the previous preview before a new one may be drawn, so a stale preview
				// does not remain on the tile that was left.
				removeTempObjects ();
			}
			
			//the ship_object that we want to create, initalized to a defualt value
			ship_object shipObject = null;
			
			//if null first load the object that we want to create
			if (aShipObject == null) {
				
				//loading the type and class of that type
				Globals.ObjectList.ObjectTypes objType = ship_objects.getGameObjectType(ship_objects.getGameObject(aTilePos));
				// Unlike drawFinalObject, a given aShipObject is used directly here.
				shipObject = ship_objects.getObjectClass(objType);
				
			} else {
				
				//loading the ship object from the one given from the urigsUI class
				shipObject = aShipObject;
				
			}
			
			//checking if its a wall object
			if (shipObject.isWallObject) {
				
				//DONT DRAW SIR
				return;
				
			} else {
				
				//checking if the position is avaliable
				if (aCurrentRoom.checkIfValidObjectPlacement(aXPos, aTilePos, shipObject, aCurrentRoom, aFloorId, false)) {
					
					// Green is drawn when the placement passes validation.
					drawObject(Color.green, aGameObject, aTilePos, false);
					
				} else if(aCurrentRoom.checkIfPositionEmpty(aXPos, aTilePos, shipObject)) {		
					
					// Red is drawn only when the spot is empty but still invalid. When the spot is
					// occupied, no preview is drawn at all.
					drawObject(Color.red, aGameObject, aTilePos, false);
					
				}
			}
		}
		
		/// <summary>
		/// Creates a wall entrance indicator to allow us to show if they can, or potentially can, allow us to place and object there
		/// </summary>
		/// <param name="aCurrentRoom">The current room that we are in</param>
		/// <param name="aGameObject">The Parent game object of the wall entrance object we are mirroring</param>
		/// <param name="aXPos">The position in the room that this object is in</param>
		/// <param name="aTilePos">2 for front wall, 3 for right wall, 4 for left wall</param>
		public static void wallEntrance(RoomsControls.room aCurrentRoom, GameObject aGameObject, int aXPos, int aTilePos, int aFloorId) {

			//destroy the temp object
			if (RoomsControls.rooms.drawingTempObject) {
				
				// Same as in tileEntrance: the previous preview goes before anything new is drawn.
				removeTempObjects ();
			}
			
			//the ship_object that we want to create, initalized to a defualt value
			ship_object shipObject = null;

			//loading the type and class of that type
			Globals.ObjectList.ObjectTypes aObjType = ship_objects.getGameObjectType(ship_objects.getGameObject(aTilePos));
			// The item type is always taken from aTilePos. The placement checks below still use -1
			// as the tile position.
			shipObject = ship_objects.getObjectClass(aObjType);

			//checking if its a wall object
			if (shipObject.isWallObject && aCurrentRoom != null) {
				
				//checking if the position is avaliable
				if (aCurrentRoom.checkIfValidObjectPlacement(aXPos, -1, shipObject, aCurrentRoom, aFloorId, true)) {
					
					// Passing -1 with true makes the preview use the wall offset of 0.64 above the
					// tile and sorting order 1.
					drawObject(Color.green, aGameObject, -1, true);
					
				} else if(aCurrentRoom.checkIfPositionEmpty(aXPos, -1, shipObject)) {
					
					// As for floors, red means an empty but invalid spot, and an occupied spot
					// shows nothing.
					drawObject(Color.red, aGameObject, -1, true);
				}
			}
		}

	}
}
