/*
 * Keeps a UI image's ship sprite matching the selected ship type. Each LateUpdate it reads the
 * number after the first underscore in the current sprite's name, then takes the sprite at that
 * index from the scout, medium or heavy array chosen by shipSelection.ship_Selection.selectedShip.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleshipShipSelection : MonoBehaviour {

	Image mySpriteImage;

	public Sprite[] scoutShip;
	public Sprite[] mediumShip;
	public Sprite[] heavyShip;

	// Use this for initialization
	void Start () {
		mySpriteImage = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate () {
		if (mySpriteImage == null)
			mySpriteImage = GetComponent<Image>();
		string spriteName = mySpriteImage.sprite.name;
		// Sprite names need an integer after the first underscore; for example "ship_3" selects
		// index 3 of the chosen array.
		string[] tokens = spriteName.Split('_');
		if (mySpriteImage == null)
			mySpriteImage = GetComponent<Image>();
		// Any value other than 1 or 2 uses the scout array.
		switch (shipSelection.ship_Selection.selectedShip) {
		case 0:
		default:
			Sprite newSprite0 = scoutShip [System.Convert.ToInt32 (tokens [1])];
			if (newSprite0.name != spriteName) {
				mySpriteImage.sprite = newSprite0;
			}
			break;
		case 1:
			Sprite newSprite1 = mediumShip [System.Convert.ToInt32 (tokens [1])];
			if (newSprite1.name != spriteName) {
				mySpriteImage.sprite = newSprite1;
			}
			break;
		case 2:
			Sprite newSprite2 = heavyShip [System.Convert.ToInt32 (tokens [1])];
			if (newSprite2.name != spriteName) {
				mySpriteImage.sprite = newSprite2;
			}
			break;
		}
	}
}
