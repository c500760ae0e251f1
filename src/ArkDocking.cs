using UnityEngine;

public class ArkDocking : MonoBehaviour {

	private Animator arkDockAnimator = new Animator();

	// Use this for initialization
	void Start () {
		arkDockAnimator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// Animation speed follows the game speed every frame, so a speed of 0 freezes the docking
		// animation.
		arkDockAnimator.speed = time.gameTime.getGameSpeed ();
	}
}
