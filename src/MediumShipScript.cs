/*
 * Plays one of six floor animation states on this object's Animator, chosen by myAnimationType,
 * and each frame sets the Animator's speed to the current game speed, so the animation stops while
 * game speed is 0.
 */
using UnityEngine;

public class MediumShipScript : MonoBehaviour {


	private Animator myAnimator;
	public int myAnimationType;

	// Use this for initialization
	void Start () {
		myAnimator = gameObject.GetComponent<Animator>();
		if(myAnimator != null)
		{
			// Values outside 0 to 5 match no case, so the Animator keeps its default state.
			switch(myAnimationType)
			{
			case 0:
				myAnimator.Play ("MediumShipTopFloorAnim");
				break;
			case 1:
				myAnimator.Play ("MediumShipSecondFloorAnim");
				break;
			case 2:
				myAnimator.Play ("MediumShipThirdFloorAnimA");
				break;
			case 3:
				myAnimator.Play ("MediumShipThirdFloorAnimB");
				break;
			case 4:
				myAnimator.Play ("MediumShipFourthFloorAnimA");
				break;
			case 5:
				myAnimator.Play ("MediumShipFourthFloorAnimB");
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(myAnimator == null)
		{
			myAnimator = gameObject.GetComponent<Animator>();
		}
		if(myAnimator != null)
		{
			myAnimator.speed = time.gameTime.getGameSpeed();
		}
	}
}
