/*
 * Flies an enemy shot toward a point near the player's ship sprite and, on a shield or hull hit,
 * applies the enemy battleship's damage and spawns effects. Start picks the target and rolls a
 * dodge, Update moves the shot and ages it, and OnTriggerEnter2D resolves the hit.
 */
using UnityEngine;


public class enemyProjectile : MonoBehaviour
{
	
	GameObject targetShipSprite;
	Vector3 endTarget =new Vector3();
	float lifetime = 15.0f; //15 seconds before selfdestruct
		
	public GameObject BattleshipShieldCollapse;
	public GameObject PlayerHullHit;
	public GameObject PlayerShieldHit;
	public GameObject SCText;
	private bool Initialized = false;
	
	void Start ()
	{
		targetShipSprite = GameObject.Find("ShipSprite");
	
		//find a random x value along the center bar
		Rect spriteSize = targetShipSprite.GetComponent<SpriteRenderer>().sprite.rect;
		// The x offset is a random roll within a quarter of the sprite's pixel width either side,
		// divided by 100; a 400-pixel sprite rolls from -100 to 100.
		endTarget.x = targetShipSprite.transform.position.x + (Globals.randomGenerator.randomInteger(System.Convert.ToInt32(-(spriteSize.width/4)), System.Convert.ToInt32(spriteSize.width/4))/100);
		endTarget.y = targetShipSprite.transform.position.y; 
		Initialized = true;
		
		// A roll at or under the dodge chance makes a miss: the collider is turned off so no
		// trigger fires, and the target shifts 70 left and 30 down.
		if(Globals.randomGenerator.randomInteger(0, 100) <= Player.commander_controls.GetShipDodgeChance())
		{
			GetComponent<PolygonCollider2D>().enabled = false;
			endTarget.x -= 70;
			endTarget.y -= 30;	
		}
		else
		{
			GetComponent<PolygonCollider2D>().enabled = true;				
		}
	}
	
	void Update ()
	{
		if(Initialized)
		{
			//move to target
			transform.position = Vector3.MoveTowards(transform.position, endTarget, (time.gameTime.getGameSpeed()/2.0f));
			transform.rotation = Quaternion.Euler( 0, 0, 180);
			
			//update lifetime if game is not paused
			if(time.gameTime.getGameSpeed() != 0)
			{
				// Lifetime runs in game time: at speed 2 the 15 seconds last 7.5 real seconds.
				lifetime -= Time.deltaTime * time.gameTime.getGameSpeed();
			}
			
			//destroy if lifetime is up or combat canvas is not loaded
			if(lifetime <= 0 || !CanvasControls.CanvasController.IsCombatCanvasEnabled())
			{
				Destroy(gameObject);	
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		uint hullDmg = Combat.CombatManager.enemyBattleship.GetHullDmg();
		uint shieldDmg = Combat.CombatManager.enemyBattleship.GetShieldDmg();
		
		//hit the shields
		if(collider.name.Contains("Shield"))
		{
			//player has shields
			if(Player.Commander.commanderShip.currentShield > 0)
			{
				//shield absorbs the hit
				if(Player.Commander.commanderShip.CanShieldAbsorbHit(shieldDmg))
				{
					Player.Commander.commanderShip.TakeDamage(hullDmg, shieldDmg);
					
					//destroy this projectile
					Destroy(this.gameObject);
				}
				//shield collapses
				else
				{	
					// A hit the shield cannot absorb hides the shield mesh and spawns a collapse
					// effect where the shield stands.
					GameObject battleshipShield = GameObject.Find("battleshipShield");
					battleshipShield.GetComponent<MeshRenderer>().enabled = false;
					Instantiate(BattleshipShieldCollapse, battleshipShield.transform.position, Quaternion.identity);
						
				}
			}
		}
		//hit the hull
		else if(collider.name.Contains("ShipSprite"))
		{
			GameObject shipSprite = GameObject.Find("ShipSprite");
			
			//play animation
			if(Player.Commander.commanderShip.currentShield >= shieldDmg)
			{
				// Which effect plays depends on whether the shield covers the shield damage,
				// checked before TakeDamage applies it.
				Instantiate(PlayerShieldHit, transform.position, Quaternion.identity);
			}
			else
			{
				Instantiate(PlayerHullHit, transform.position, Quaternion.identity);
			}
			
			
			//play damage text
			SCText = Instantiate(SCText, transform.position, Quaternion.identity) as GameObject;
			SCText.GetComponent<TextMesh>().text = Player.Commander.commanderShip.TakeDamage(hullDmg, shieldDmg);
			
			//destroy this projectile	
			Destroy(this.gameObject);
		}
	}
}
