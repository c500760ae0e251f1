using UnityEngine;

public class ScoutShipScript : MonoBehaviour {
	private Animator myAnimator;
	/// <summary>
	/// 0 to 3 pick the top-left, top-right, bottom-left or bottom-right flight path. Any other
	/// value plays no animation.
	/// </summary>
	public int myAnimationType = 0;
	// Use this for initialization
	void Start ()
	{
		myAnimator = gameObject.GetComponent<Animator>();
		if (myAnimator != null)
		{
			switch (myAnimationType)
			{
				case 0:
					//Top left
					myAnimator.Play("scoutShipTopLeftAnim");
				break;
				case 1:
					// Top Right
					myAnimator.Play("scoutShipTopRightAnim");
				break;
				case 2:
					// Bottom Left
					myAnimator.Play("scoutShipBottomLeftAnim");
				break;
				case 3:
					// Bottom Right
					myAnimator.Play("scoutShipBottomRightAnim");
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The Animator is fetched again if it was missing at Start.
		if (myAnimator == null)
		{
			myAnimator = gameObject.GetComponent<Animator>();
		}
		if(myAnimator != null)
		{
			// Animation speed follows the game speed every frame, so the ship keeps pace with game
			// time.
			myAnimator.speed = time.gameTime.getGameSpeed();
		}
	}
}
