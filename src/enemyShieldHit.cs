/*
 * Plays a shield-hit animation with one of three random sounds, then removes itself once the
 * animation reaches its complete state and the sound has stopped.
 */
using UnityEngine;


public class enemyShieldHit : MonoBehaviour
{
	Animator myAnimator;
	bool Initialized = false;
	
	//sounds
	public AudioClip EnemyShieldHitSound_0;
	public AudioClip EnemyShieldHitSound_1;
	public AudioClip EnemyShieldHitSound_2;
	
	void Start ()
	{
		if(!Initialized)
		{
			//play animation
			myAnimator = GetComponent<Animator>();
			myAnimator.Play("ShieldHit");
			
			PlayHitSound();
			
			Initialized = true;
		}
	}
	
	private void PlayHitSound()
	{
		// A roll of 0, 1 or 2 picks the matching clip; any other value falls back to the first.
		int randomVal = Globals.randomGenerator.randomInteger(0, 3);
		AudioClip hitSound = null;
		
		switch(randomVal)
		{
		case 0:
			hitSound = EnemyShieldHitSound_0;
			break;		
		case 1:
			hitSound = EnemyShieldHitSound_1;
			break;		
		case 2:
			hitSound = EnemyShieldHitSound_2;
			break;		
		default:
			hitSound = EnemyShieldHitSound_0;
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
			if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("ShieldHitComplete") && !gameObject.GetComponent<AudioSource>().isPlaying)
			{
				Destroy(this.gameObject);
			}	
		}
		else
		{
			// Until Start has run, Update calls it, so the animation and sound still begin.
			Start();	
		}
	}
}
