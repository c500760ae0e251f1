using UnityEngine;
using shipSelection;

public class playerFighterBattle : MonoBehaviour
{
	//fighter
	public Fighter currentFighter;
	
	public GameObject shieldCrash;
	public GameObject shipWreck;
	
	/// <summary>
	/// Runs in Awake so delegates are in place before any collision. Only "Shield" and
	/// "ShipCollision" children report touches.
	/// </summary>
	void Awake()
	{		
		//go through children of this ship and add onTouched delegates
		foreach(Transform child in transform)
		{
			if(child.gameObject.name.Contains("Shield") || child.gameObject.name.Contains("ShipCollision"))
			{
				ChildObjectDetection c = child.gameObject.AddComponent<ChildObjectDetection>(); 
				c.TouchDelegate += OnTouchedChild;				
			}
		}
	}
		
	private void OnTouchedChild(GameObject childObject, string collisionObjectName)
	{		
		//stop self damage!
		if(collisionObjectName.Contains("player"))
		{
			return;
		}
		
		// The colliding object's name must hold numbers in its second and third '_' parts, or this
		// throws.
		int shieldDmg = System.Convert.ToInt32(collisionObjectName.Split('_')[1]);
		int hullDmg = System.Convert.ToInt32(collisionObjectName.Split('_')[2]);
		
		//if this object is a shield
		if(childObject.name.Contains("playerShield"))
		{
			//decrease shields if something hit it
			currentFighter.DecreaseShields(shieldDmg);
			
			//play animation
			if(currentFighter.shields <= 0)
			{
				//destroy shiled object
				transform.FindChild("playerShield").GetComponent<CapsuleCollider>().enabled = false;
				transform.FindChild("playerShield").GetComponent<MeshRenderer>().enabled = false;
				// create shield collapse object
				Instantiate(shieldCrash, transform.position, transform.rotation);
			}
		}
		else // if its a hull
		{
			//decrease hull if something hit it
			currentFighter.DecreaseHull(hullDmg);
			
			//check to destroy ship
			if(currentFighter.hull <= 0)
			{
				// Marked dead and removed as an enemy target before the wreck spawns and the
				// object is destroyed.
				currentFighter.IsDead = true;
				
				//remove as enemy target
				Combat.CombatManager.RemoveEnemyTarget(gameObject.name);
				
				//show life boat
				Instantiate(shipWreck, transform.position, transform.rotation);
				
				//destory object
				Destroy(this.gameObject);
				Destroy(this);
			}
		}
	}
	
	void OnLeftClick() {
		
		string[] objectDetails = this.gameObject.name.Split('_');
		// The second '_' part of the name is the fighter id and must be numeric.
		int playerFighterId = System.Convert.ToInt32(objectDetails[1]);
		
		//set selected in list
		Combat.CombatManager.SelectedFighterUpdate(playerFighterId);	
	}
}
