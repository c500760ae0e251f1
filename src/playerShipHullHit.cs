using UnityEngine;

/// <summary>
/// One script serves both hull and shield hit effects. A name containing "shield" picks the shield
/// sound.
/// </summary>
public class playerShipHullHit : MonoBehaviour
{
	bool Initialized = false;
	Animator myAnimator;
	
	//sounds
	public AudioClip PlayerHullHitSound_0;
	public AudioClip PlayerHullHitSound_1;
	public AudioClip PlayerHullHitSound_2;
	public AudioClip PlayerShieldHitSound_0;

	void Start ()
	{
		//play animation
		myAnimator = GetComponent<Animator>();
		PlayHitSound();
		Initialized = true;
	}
	
	private void PlayHitSound()
	{
		AudioClip hitSound = null;
		
		//if shield animation is playing
		if(gameObject.name.ToLower().Contains("shield"))
		{
			hitSound = PlayerShieldHitSound_0;
		}
		// expolsion
		else
		{			
			int randomVal = Globals.randomGenerator.randomInteger(0, 3);
			
			// Any value outside 0 to 2 falls back to hull clip 0.
			switch(randomVal)
			{	
			case 0:
				hitSound = PlayerHullHitSound_0;
				break;		
			case 1:
				hitSound = PlayerHullHitSound_1;
				break;		
			case 2:
				hitSound = PlayerHullHitSound_2;
				break;		
			default:
				hitSound = PlayerHullHitSound_0;
				break;
			}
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
			
			//if hull hit animation is complete, destroy it
			if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("HullHitAnimation_Complete") && !gameObject.GetComponent<AudioSource>().isPlaying)
			{
				Destroy(this.gameObject);
			}
			//if shield hit animation is complete, destory it
			else if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("ShieldPlayerComplete") && !gameObject.GetComponent<AudioSource>().isPlaying)
			{
				Destroy(this.gameObject);
			}			
		}
	}
}
