using UnityEngine;

public class PlayerSCText : MonoBehaviour {

	/* 
	 * 
	 * PlayerSCText.cs
	 * 
	 * This script is used to handle the player's SC text to rise into the air until it is finally
	 * destroyed
	 * 
	 * */

	bool Initialized;
	Vector3 endTarget = new Vector3();
	float lifetime = 2.0f;

	void Start()
	{
		endTarget.x = transform.position.x;
		endTarget.y = transform.position.y + 100;
		Initialized = true;
	}
	void Update()
	{
		if(Initialized)
		{
			float speed = 50.0f;
			if(GetComponent<UnityEngine.UI.Text>() != null)
			{
				speed = 2;
			}
			// Each frame moves by game speed / 2 for UI text, or / 50 for world objects, ignoring
			// deltaTime. Lifetime only counts down while game speed is nonzero.
			transform.position = Vector3.MoveTowards(transform.position, endTarget, time.gameTime.getGameSpeed()/speed);

			if(time.gameTime.getGameSpeed() != 0)
			{
				lifetime -= Time.deltaTime;
			}
			if(lifetime <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
