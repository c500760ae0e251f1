/*
 * Plays a randomly chosen explosion animation with a random hull-hit sound, then destroys its
 * object once the animator is in "Explosion_Complete" and the audio source has stopped.
 */
using UnityEngine;

public class enemyShipExplosion : MonoBehaviour
{
	Animator myAnimator;
	bool Initialized = false;
	
	//sounds
	public AudioClip EnemyHullHitSound_0;
	public AudioClip EnemyHullHitSound_1;
	public AudioClip EnemyHullHitSound_2;
	
	void Start ()
	{
		//play animation
		myAnimator = GetComponent<Animator>();
		int randomVal = Globals.randomGenerator.randomInteger(0, 4);
		// The roll picks the state by name, so a roll of 2 plays "Explosion_2"; each possible
		// value needs a matching animator state.
		myAnimator.Play("Explosion_" + randomVal);
		
		PlayHitSound();
		
		Initialized = true;
	}
	
	private void PlayHitSound()
	{
		// A roll of 0, 1 or 2 picks the matching clip; any other value falls back to the first.
		int randomVal = Globals.randomGenerator.randomInteger(0, 3);
		AudioClip hitSound = null;
		
		switch(randomVal)
		{
		case 0:
			hitSound = EnemyHullHitSound_0;
			break;		
		case 1:
			hitSound = EnemyHullHitSound_1;
			break;		
		case 2:
			hitSound = EnemyHullHitSound_2;
			break;		
		default:
			hitSound = EnemyHullHitSound_0;
			break;
		}
		
		Sound.sfx.playOneShotFx(gameObject.GetComponent<AudioSource>(), hitSound);
	}
	
	void Update ()
	{
		if(Initialized)
		{
			//handle when gameobject as been destroyed
			if(myAnimator == null)
			{
				myAnimator = GetComponent<Animator>();
			}
			
			//if animation is complete, destroy it
			if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Explosion_Complete") && !gameObject.GetComponent<AudioSource>().isPlaying)
			{
				Destroy(this.gameObject);
			}	
		}
	}
}
