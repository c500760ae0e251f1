using UnityEngine;
using System.Collections.Generic;
using shipSelection;
using Weapons;

namespace Combat
{
    /// <summary>
    /// Holds both squads for one battle. Index i in shipFighters matches the scene object
    /// "playerCombat_i", and index i in enemyShips matches "enemy_i". Firing, icons, clearing and
    /// retargeting all find ships by these names, so list order and names must stay aligned.
    /// </summary>
    public class Combat
    {
        #region variables
        /// <summary>
        /// These are the player's fighters
        /// </summary>
        List<Fighter> shipFighters = new List<Fighter>();

        /// <summary>
        /// These are the enemy fighters
        /// </summary>
        List<Fighter> enemyShips = new List<Fighter>();

        #endregion

        #region functions

        /// <summary>
        /// Initializes the combat class with test fighters.
        /// </summary>
        public Combat()
        {
            // CurrentCombat is not yet this instance here, because the property is assigned only
            // after the constructor returns. Anything reached from here sees the previous combat,
            // or null on first run.
            initializeTestItems();
            //setting this to 0 will default the icon on fighter 0.
            CombatManager.SelectedFighterUpdate(0);
            // The ship slots lie around x 4994 to 5006 and y 4999 to 5003, so the camera is moved
            // there. At z -10 it sits in front of ships placed at z 0.
            Camera.main.transform.position = new Vector3(5000, 5000, -10);
        }

        /// <summary>
        /// Initializes the combat with the player's fighters.
        /// </summary>
        /// <param name="playerFighters">Player fighters.</param>
        public Combat(List<Fighter> playerFighters)
        {
            //go through all the player fighters.
            for (int i = 0; i < playerFighters.Count; i++)
            {
                // Only LightPowerArmor and MediumPowerArmor get a prefab path; any other type
                // leaves the path empty.
                string sLoadString = string.Empty;

                //here we get the specific class type
                if (playerFighters[i] is LightPowerArmor)
                {
                    sLoadString = "fighters/scoutCombat";
                }
                else if (playerFighters[i] is MediumPowerArmor)
                {
                    sLoadString = "fighters/lightFighterCombat";
                }

                //create a new game object from a combat fighter prefab
                GameObject combatFighterPrefab = Resources.Load(sLoadString) as GameObject;

                //we need to give that fighter a game object to spawn in with
                playerFighters[i].spaceShipObject = GameObject.Instantiate(combatFighterPrefab, GetShipLocation(i), Quaternion.identity) as GameObject;
                //we name it.
                playerFighters[i].spaceShipObject.name = ("playerCombat_" + i);
                //we tell it its default target.
                playerFighters[i].Target = 0;

                //get the component of the combat fighter script so we can set its values
                playerFighterBattle setValues = playerFighters[i].spaceShipObject.GetComponentInChildren<playerFighterBattle>();
                //we set it's fighter the current fighter for easy updates
                setValues.currentFighter = playerFighters[i];
                //add the object to the combat manager list.
                shipFighters.Add(playerFighters[i]);
            }

            //Add 3 enemy fighters
            for(int i = 0; i < 3; i++)
            {
                //create a fake fighter
                MediumPowerArmor enemyFake = new MediumPowerArmor();
                // Added in loop order, so its list index equals the i in "enemy_i".
                enemyShips.Add(enemyFake);

                //create a new game object from a prefab and then assign it to the fake fighter
                GameObject combatEnemy = Resources.Load("fighters/enemy") as GameObject;
                combatEnemy = GameObject.Instantiate(combatEnemy, GetEnemyShipLocation(i), Quaternion.identity) as GameObject;
                combatEnemy.name = ("enemy_" + i);

                enemyFighterBattle setValues = combatEnemy.GetComponentInChildren<enemyFighterBattle>();
                setValues.myFighter = enemyFake;
            }
        }

        private void initializeTestItems()
        {
            //just do some random stuff for testing.
            for (int i = 0; i < 3; i++)
            {
                MediumPowerArmor fighterFake = new MediumPowerArmor();

                //create a new game object from a combat fighter prefab
                GameObject combatFighter = Resources.Load("fighters/playerCombat") as GameObject;

                //we need to give that fighter a game object to spawn in with
                fighterFake.spaceShipObject = GameObject.Instantiate(combatFighter, GetShipLocation(i), Quaternion.identity) as GameObject;
                // Uses the same naming as the list constructor, so an enemy's Target can be
                // resolved to this object.
                fighterFake.spaceShipObject.name = ("playerCombat_" + i);
                // Every test fighter starts on enemy 0, which is why only enemy 0's icon is
                // switched on below.
                fighterFake.Target = 0;

                //get the component of the combat fighter script so we can set its values
                playerFighterBattle setValues = fighterFake.spaceShipObject.GetComponentInChildren<playerFighterBattle>();
                setValues.currentFighter = fighterFake;

                shipFighters.Add(fighterFake);


                MediumPowerArmor enemyFake = new MediumPowerArmor();

                enemyShips.Add(enemyFake);

                //create a new game object from a combat fighter prefab
                GameObject combatEnemy = Resources.Load("fighters/enemy") as GameObject;
                combatEnemy = GameObject.Instantiate(combatEnemy, GetEnemyShipLocation(i), Quaternion.identity) as GameObject;
                combatEnemy.name = ("enemy_" + i);

                enemyFighterBattle setEnemyValues = combatEnemy.GetComponentInChildren<enemyFighterBattle>();
                setEnemyValues.myFighter = enemyFake;
            }
            // The lookups behind these calls have no null check, so both ships must already exist.
            ChangePlayerFighterIcon(0, true);
            ChangeTargetIcon(0, true);
        }

        /// <summary>
        /// Ends the combat.
        /// Remove the combat game objects.
        /// Remove things in lists
        /// </summary>
        public void ClearCombat()
        {
            int playerCount = shipFighters.Count;
            // With both lists empty, IsCombatActive reports false from here on.
            enemyShips.Clear();
            shipFighters.Clear();

            // Indices 0 to 2 are always looked up, matching the three ships per side that the test
            // setup and the enemy loop spawn, plus any further player fighters.
            for (int i = 0; i < Mathf.Max(3, playerCount); i++)
            {
                GameObject combatPlayer = GameObject.Find("playerCombat_" + i);
                if (combatPlayer != null)
                {
                    GameObject.Destroy(combatPlayer);
                }

                GameObject combatEnemy = GameObject.Find("enemy_" + i);
                if (combatEnemy != null)
                {
                    GameObject.Destroy(combatEnemy);
                }
            }
        }

        /// <summary>
        /// Change the icon above a target.
        /// </summary>
        /// <param name="targetId">Target identifier.</param>
        /// <param name="enableSprite">If set to <c>true</c> enable sprite.</param>
        private static void ChangeTargetIcon(int targetId, bool enableSprite)
        {
            GameObject ship = GameObject.Find("enemy_" + targetId);
            // Each ship prefab needs a child named "targetIcon" with a SpriteRenderer.
            GameObject targetIcon = ship.transform.FindChild("targetIcon").gameObject;
            targetIcon.GetComponent<SpriteRenderer>().enabled = enableSprite;
        }

        /// <summary>
        /// Change the fighter icon.
        /// </summary>
        /// <param name="fighterId">Fighter itentifier.</param>
        /// <param name="enableSprite">If set to <c>true</c> enable sprite.</param>
        private static void ChangePlayerFighterIcon(int fighterId, bool enableSprite)
        {
            GameObject ship = GameObject.Find("playerCombat_" + fighterId);
            GameObject targetIcon = ship.transform.FindChild("targetIcon").gameObject;
            targetIcon.GetComponent<SpriteRenderer>().enabled = enableSprite;
        }

        #region GETTERS AND SETTERS
        /// <summary>
        /// Gets a player fighter based on the id.
        /// </summary>
        /// <returns>The player fighter.</returns>
        /// <param name="id">Identifier.</param>
        public Fighter GetPlayerFighter(int id)
        {
            return shipFighters[id];
        }

        /// <summary>
        /// Gets all player fighters.
        /// </summary>
        /// <returns>The player fighters.</returns>
        public List<Fighter> GetPlayerFighters()
        {
            return shipFighters;
        }

        /// <summary>
        /// Returns the index of the first living player fighter. It returns int.MaxValue when none
        /// is alive or the list is empty, so check for that value before using the result as an
        /// index.
        /// </summary>
        public int GetAliveFighter()
        {
            for (int i = 0; i < shipFighters.Count; i++)
            {
                if (!shipFighters[i].IsDead)
                {
                    return i;
                }
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Gets an enemy fighter based on the id.
        /// </summary>
        /// <returns>The enemy fighter.</returns>
        /// <param name="id">Identifier.</param>
        public Fighter GetEnemyFighter(int id)
        {
            return enemyShips[id];
        }

        /// <summary>
        /// Gets all enemy fighters.
        /// </summary>
        /// <returns>The enemy fighters.</returns>
        public List<Fighter> GetEnemyFighters()
        {
            return enemyShips;
        }
        #endregion

        #region UPDATE METHODS
        /// <summary>
        /// Is the combat active?
        /// </summary>
        /// <returns><c>true</c>, if combat active was ised, <c>false</c> otherwise.</returns>
        public bool IsCombatActive()
        {
            bool isEnemyAlive = false;
            bool isPlayerAlive = false;

            foreach (Fighter enemyFighter in enemyShips)
            {
                if (!enemyFighter.IsDead)
                {
                    isEnemyAlive = true;
                    break;
                }
            }

            foreach (Fighter playerFighter in shipFighters)
            {
                if (!playerFighter.IsDead)
                {
                    isPlayerAlive = true;
                }
            }

            // Active only while each side has at least one living fighter. An empty list counts as
            // a side with none alive.
            return isEnemyAlive && isPlayerAlive;
        }

        /// <summary>
        /// Update this instance.
        /// Use for if we want to update the combat at specific intervals.
        /// </summary>
        public void Update()
        {
            if (IsCombatActive())
            {
                foreach (Fighter playerFighter in shipFighters)
                {
                    if (!playerFighter.IsDead)
                    {
                        // The step scales frame time by the combat speed, so progress follows game
                        // speed rather than frame rate. At 60 fps and speed 2, each frame passes
                        // about 0.033.
                        playerFighter.incrementTarget(Time.deltaTime * time.gameTime.getCombatSpeed());
                    }
                }

                foreach (Fighter enemyFighter in enemyShips)
                {
                    if (!enemyFighter.IsDead)
                    {
                        enemyFighter.incrementTarget(Time.deltaTime * time.gameTime.getCombatSpeed());
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the ship location.
        /// </summary>
        /// <returns>The ship location.</returns>
        /// <param name="location">Location.</param>
        private Vector3 GetShipLocation(int location)
        {
            // Slots 0 to 2 are fixed positions. Every other index shares the default slot, so a
            // fourth fighter and later ones overlap there.
            switch(location)
            {
                case 0:
                    return new Vector3(4995.5f,5001,0);
                case 1:
                    return new Vector3(4994, 5003, 0);
                case 2:
                    return new Vector3(4994,4999,0);
                default:
                    return new Vector3(4996.5f,5001,0);
            }
        }

        /// <summary>
        /// Enemy slots sit to the right of x 5000, facing the player slots. Indices past 2 share
        /// one position.
        /// </summary>
        private Vector3 GetEnemyShipLocation(int location)
        {
            switch (location)
            {
                case 0:
                    return new Vector3(5004.5f, 5001.5f, 0);
                case 1:
                    return new Vector3(5006.5f, 5003.5f, 0);
                case 2:
                    return new Vector3(5006.5f, 4999.5f, 0);
                default:
                    return new Vector3(5006, 5001, 0);
            }
        }

        public void CheckEnemyFire()
        {
            for (int enemyId = 0; enemyId < enemyShips.Count; enemyId++)
            {
                //enemies fire constantly
                if (!enemyShips[enemyId].IsDead)
                {
                    for (int slotId = 0; slotId < enemyShips[enemyId].weaponSlots; slotId++)
                    {
                        //does the lazer reload?
                        if (enemyShips[enemyId].GetCombatTime() >= 10)
                        {
                            FireEnemyWeapon(0, enemyId);
                        }
                    }
                }
            }
        }

        public void CheckAutoFire()
        {
            for (int fighterId = 0; fighterId < shipFighters.Count; fighterId++)
            {
                if (!shipFighters[fighterId].IsDead)
                {
                    for (int slotId = 0; slotId < shipFighters[fighterId].weaponSlots; slotId++)
                    {
                        // Firing resets this fighter's timer. A later slot in the same pass fires
                        // only if the timer still reads 10 or more afterwards.
                        if (shipFighters[fighterId].IsAutoFire(slotId) && shipFighters[fighterId].GetCombatTime() >= 10)
                        {
                            FireWeapon(slotId, fighterId);
                        }
                    }
                }
            }
        }

        public void FireEnemyWeapon(int slotID, int enemyId)
        {
            Fighter fighter = GetEnemyFighter(enemyId);
            Weapons.Weapon weapon = fighter.FighterWeapons[slotID];
            GameObject lazerPrefab = Resources.Load(weapon.GameObjectString) as GameObject;
                 // The shot spawns at the enemy's fixed slot position, not at its object's current
                 // position.
                 lazerPrefab= GameObject.Instantiate(lazerPrefab, GetEnemyShipLocation(enemyId), Quaternion.identity) as GameObject;
            lazerPrefab.transform.rotation = Quaternion.Euler(90f, 90f, 0f);
            // The name carries the damage values after underscores. With Instantiate's "(Clone)"
            // suffix, a prefab "lazer" with ShieldDmg 5 and HullDmg 3 yields
            // "enemylazer(Clone)_5_3".
            lazerPrefab.name = string.Format("enemy{0}_{1}_{2}",lazerPrefab.name,weapon.ShieldDmg,weapon.HullDmg);

            // For an enemy, Target is a player list index, resolved through the "playerCombat_"
            // name.
            GameObject targetPlayer = GameObject.Find("playerCombat_" + fighter.Target);
            BulletScript tempScript = lazerPrefab.GetComponentInChildren<BulletScript>();
            tempScript.target = targetPlayer;
            // Marks the shot as enemy fire; FireWeapon leaves this field as it is.
            tempScript.isPlayer = false;
            fighter.ResetCombatTimer();
        }
        //create a prefab based off the fighters selected weapons
        public void FireWeapon(int slotID, int fighterId)
        {
            Fighter fighter = GetPlayerFighter(fighterId);
            Weapons.Weapon weapon = fighter.FighterWeapons[slotID];
            GameObject lazerPrefab = Resources.Load(weapon.GameObjectString) as GameObject;
            // The shot spawns at the fighter's fixed slot from GetShipLocation.
            lazerPrefab = GameObject.Instantiate(lazerPrefab, GetShipLocation(fighterId), Quaternion.identity) as GameObject;
            lazerPrefab.transform.rotation = Quaternion.Euler(90f, 90f, 0f);
            lazerPrefab.name = string.Format("player{0}_{1}_{2}",lazerPrefab.name,weapon.ShieldDmg,weapon.HullDmg);

            // For a player fighter, Target is an enemy list index, resolved through the "enemy_"
            // name.
            GameObject targetEnemy = GameObject.Find("enemy_" + fighter.Target);
            BulletScript tempScript = lazerPrefab.GetComponentInChildren<BulletScript>();
            tempScript.target = targetEnemy;
            //have the weapons fire at the targeted enemy
            fighter.ResetCombatTimer();
        }

        /// <summary>
        /// Counts living player fighters; the result is 0 when the list is empty.
        /// </summary>
        public int GetActivePlayerFighters()
        {
            int fighters = 0;
            foreach (Fighter playerFighter in shipFighters)
            {
                if (!playerFighter.IsDead)
                {
                    fighters++;
                }
            }
            return fighters;
        }
        #endregion
    }
}
