using UnityEngine;
using UnityEngine.UI;
using Combat;
using CanvasControls;
using time;
using Globals;
using Player;
using Weapons;
using shipEvents;

/*
 *  CLASS projectileScript
 *  Script for the flying projectiles
 */
public class projectileScript : MonoBehaviour
{
    // Object properties

    private SpriteRenderer mySpriteRenderer;         // Sprite renderer (to animate)
    /// <summary>
    /// SetProperties must be called before the lifetime ends, because Update reads the damage from
    /// this weapon without a null check.
    /// </summary>
    private BattleshipWeapon myWeapon;               // Weapon that launched the projectile
    /// <summary>
    /// This is a fixed world point. The step toward it is half the game speed per frame and is not
    /// scaled by deltaTime, so the flight speed depends on frame rate and stops at speed zero.
    /// </summary>
    private Vector3 targetPosition;                  // Destiny in screen
    public GameObject enemyShipExplosion;            // Enemy ship explosion reference
    public GameObject enemyShieldExplosion;          // Enemy shield explosion reference
    public GameObject enemySCText;                   // Text reference
    private int targetLocation;                         // Location locked by the player

    // Start is called before the first frame update
    void Start()
    {
        // Get the sprite renderer
        mySpriteRenderer = GetComponent<SpriteRenderer>();

        // Set the target position
        targetPosition = new Vector3(90, 30);

        // If there is an enemy, get its target location id
        if(CombatManager.enemyBattleship != null)
        {
            // The locked location is read once at spawn, so a later change of lock does not
            // redirect projectiles already in flight.
            targetLocation = CombatManager.enemyBattleship.GetTargetLocationId();
        }
    }

    // Lifetime of the projectile
    private float lifetime = 2.5f;

    // Update is called once per frame
    void Update()
    {
        // Move towards the target (target half speed for animation conservation)
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, gameTime.getGameSpeed() / 2);

        // Remove lifetime if time is running
        if(gameTime.getGameSpeed() != 0)
        {
            // Scaling by game speed freezes the countdown while speed is zero. For example, 2.5
            // units last 2.5 seconds at speed 1 and 1.25 seconds at speed 2.
            lifetime -= Time.deltaTime * gameTime.getGameSpeed();
        }

        // If the projectile has existed too long or the game ended
        if(lifetime <= 0 || !CanvasController.IsCombatCanvasActive())
        {
            // If enemy is destroyed, just dispose it without doing anything
            if(CombatManager.enemyBattleship.IsDestroyed() || !CanvasController.IsCombatCanvasActive() || !CanvasController.IsCombatCanvasEnabled())
            {
                // Free the memory of the projectile
                Destroy(gameObject);

                // Return flow
                return;
            }

            // Make the damage
            uint shieldDmg = myWeapon.GetShieldDmg();
            // Damage is read from the weapon at impact time, not at launch.
            uint hullDmg = myWeapon.GetHullDmg();

            // Apply the ship attack probability
            if (Globals.randomGenerator.randomInteger(0, 100) <= (Player.commander_controls.GetAttackPercentInt()))
            {
                // Hit !

                // Health left on the enemy
                string health = string.Empty;

                // Hit the enemy
                if (CombatManager.enemyBattleship.TakeDmg(shieldDmg, hullDmg, targetLocation, out health))
                {
                    // Search for the targetted object
                    string targetShip = string.Empty;

                    // Search for the ship in view
                    if (CombatManager.enemyBattleship.GetShipType() == "Small")
                    {
                        // Each ship type maps to the name of its image object in the scene, so
                        // these strings must match the hierarchy names for GameObject.Find.
                        targetShip = "SmallEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Medium")
                    {
                        targetShip = "MediumEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Heavy")
                    {
                        targetShip = "HeavyEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Cruiser")
                    {
                        targetShip = "CruiserEnemyShipImage";
                    }
                    
                    // Get the object reference
                    GameObject target = GameObject.Find(targetShip);

                    // Instantiate the explosion over the object
                    GameObject explosion = Instantiate(enemyShipExplosion, target.transform.position, Quaternion.identity) as GameObject;
                    // Parenting to the ship image makes the explosion follow it, and the next
                    // localPosition becomes relative to the image.
                    explosion.transform.SetParent(target.transform);
                    // The random offset scatters impacts across the ship image instead of stacking
                    // them on its centre.
                    explosion.transform.localPosition = new Vector3(Globals.randomGenerator.randomInteger(-24, 24), Globals.randomGenerator.randomInteger(-10, 10));

                    // Instantiate the message over the object
                    enemySCText = Instantiate(enemySCText, explosion.transform.position, Quaternion.identity) as GameObject;
                    enemySCText.transform.SetParent(target.transform);
                    enemySCText.transform.localPosition = explosion.transform.localPosition;
                    enemySCText.GetComponent<Text>().text = health;
                }
                else
                {
                    // Search for the targetted object
                    string targetShip = string.Empty;

                    // Search for the ship in view
                    if (CombatManager.enemyBattleship.GetShipType() == "Small")
                    {
                        targetShip = "SmallEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Medium")
                    {
                        targetShip = "MediumEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Heavy")
                    {
                        targetShip = "HeavyEnemyShipImage";
                    }
                    else if (CombatManager.enemyBattleship.GetShipType() == "Cruiser")
                    {
                        targetShip = "CruiserEnemyShipImage";
                    }

                    // Get the object reference
                    GameObject target = GameObject.Find(targetShip);

                    // Instantiate the explosion over the object
                    GameObject explosion = Instantiate(enemyShieldExplosion, target.transform.position, Quaternion.identity) as GameObject;
                    // TakeDmg returned false, so the shield explosion is shown instead of the hull
                    // one. The text still shows the health string it returned.
                    explosion.transform.SetParent(target.transform);
                    explosion.transform.localPosition = new Vector3(Globals.randomGenerator.randomInteger(-24, 24), Globals.randomGenerator.randomInteger(-10, 10));

                    // Instantiate the message over the object
                    enemySCText = Instantiate(enemySCText, explosion.transform.position, Quaternion.identity) as GameObject;
                    enemySCText.transform.SetParent(target.transform);
                    enemySCText.transform.localPosition = explosion.transform.localPosition;
                    enemySCText.GetComponent<Text>().text = health;
                }
            }
            else
            {
                // MISS !
                // Search for the targetted object
                string targetShip = string.Empty;

                // Search for the ship in view
                if (CombatManager.enemyBattleship.GetShipType() == "Small")
                {
                    targetShip = "SmallEnemyShipImage";
                }
                else if (CombatManager.enemyBattleship.GetShipType() == "Medium")
                {
                    targetShip = "MediumEnemyShipImage";
                }
                else if (CombatManager.enemyBattleship.GetShipType() == "Heavy")
                {
                    targetShip = "HeavyEnemyShipImage";
                }
                else if (CombatManager.enemyBattleship.GetShipType() == "Cruiser")
                {
                    targetShip = "CruiserEnemyShipImage";
                }

                // Add message to the console
                ShipMessages.AddMessage("MISSED", false);

                // Get the object reference
                GameObject target = GameObject.Find(targetShip);

                // Instantiate a missed message in the enemy
                enemySCText = Instantiate(enemySCText, target.transform.position, Quaternion.identity) as GameObject;
                enemySCText.transform.SetParent(target.transform);
                enemySCText.transform.localPosition = Vector3.zero;
                // Rich text colour tags are used, so the Text component needs rich text enabled to
                // show white.
                enemySCText.GetComponent<Text>().text = "<color=white>MISSED</color>";
            }

            // Free the memory of the projectile
            Destroy(gameObject);
        }
    }

    /*
     * Start the properties of the object
     * @param battleshipWeapon: weapon used to launch the projectile
     */
    public void SetProperties(BattleshipWeapon battleshipWeapon)
    {
        // Set the weapon
        myWeapon = battleshipWeapon;
    }

    /*
     * Called at the end of the frame
     */
    void LateUpdate()
    {
        // Check the current sprite
        string currentSprite = mySpriteRenderer.sprite.name;

        // Split the data
        string[] dataSprite = currentSprite.Split('_');

        // Get the image for the current sprite
        if (myWeapon != null && myWeapon.SpriteSheet != null)
        {
            // The animation names its frames with a numeric suffix after an underscore, and that
            // number picks the same frame from the weapon's own sheet. Convert.ToInt32 throws if
            // the name has no underscore or a non-numeric second part, and the number must be a
            // valid index into SpriteSheet.
            Sprite spriteCharged = myWeapon.SpriteSheet[System.Convert.ToInt32(dataSprite[1])];

            // Set sprite
            if (spriteCharged.name != currentSprite)
            {
                // The sprite is only reassigned when the names differ, so an already swapped frame
                // is left alone on later frames.
                mySpriteRenderer.sprite = spriteCharged;
            }
        }
    }
}
