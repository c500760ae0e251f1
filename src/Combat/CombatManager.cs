using UnityEngine;
using System.Collections.Generic;
using Weapons;
using shipSelection;
using System;

/// <summary>
/// Combat manager.
/// Control all the combat with by the help of this class.
/// </summary>
namespace Combat
{
    /// <summary>
    /// Static, so the current combat, the selection and the mission stay in place across scene
    /// loads until replaced.
    /// </summary>
    public static class CombatManager
    {
        #region Variables

        /// <summary>
        /// Height of the combat menu
        /// </summary>
        const int MenuHeight = 72;

        /// <summary>
        /// Black texture for the menu.
        /// </summary>
        private static Texture2D BlackTexture;

        /// <summary>
        /// The current combat
        /// </summary>
        public static Combat CurrentCombat
        {
            get{ return m_Combat; }
            private set { m_Combat = value; }
        }

        public static Combat m_Combat;

        /// <summary>
        /// Current menu selection
        /// </summary>
        private static int MenuSelection = 0;

        /// <summary>
        /// Index of the selected fighter.
        /// </summary>
        private static int SelectedFighter = 0;
        private static missionTypes.mission CombatMission = null;
        public static EventGameSystem.EnemyBattleshipDef enemyBattleship = null;
        static List<CrewMembers.Pilot> pilots =  new List<CrewMembers.Pilot>();
        #endregion

        #region GETSETS
        /// <summary>
        /// enemyBattleship must be set before a hit arrives. The killed-ship name returned through
        /// the out parameter is not used.
        /// </summary>
        public static void HitEnemyShip(uint shieldDmg, uint hullDmg)
        {
            string enemyShipKilled = string.Empty;
            enemyBattleship.TakeDmg(shieldDmg, hullDmg,0, out enemyShipKilled);
        }
        #endregion

        #region LOGIC METHODS

        /// <summary>
        /// Initializes the combat manager.
        /// </summary>
        public static void InitializeCombatManager()
        {
            BlackTexture = Resources.Load("black_bg") as Texture2D;
            WeaponSystem.InitializeWeapons();
            // Only the test scene builds a combat on start. Elsewhere, BeginCombat supplies the
            // player's fighters.
            if (Application.loadedLevelName == "combatTest")
            {
                CombatManager.CurrentCombat = new Combat();
            }
        }

        public static void BeginCombat(List<Fighter> playerFighters)
        {
            CombatManager.CurrentCombat = new Combat(playerFighters);
        }

        private static void PlayBattleMusic()
        {
            // The main camera needs an AudioSource. The combat track replaces its clip and loops.
            AudioClip battleMusic = Resources.Load("Sound/Music/Combat Music") as AudioClip;
            AudioSource playMusic = Camera.main.GetComponent<AudioSource>();
            playMusic.clip = battleMusic;
            playMusic.loop = true;
            playMusic.Play();
        }

        private static void initializeTestItems()
        {
        }

        /// <summary>
        /// Gets the ship location.
        /// </summary>
        /// <returns>The ship location.</returns>
        /// <param name="location">Location.</param>
        private static Vector3 GetShipLocation(int location)
        {
            switch(location)
            {
                case 0:
                    return new Vector3(4995.5f,5001,0);
                case 1:
                    return new Vector3(4994, 5003, 0);
                case 2:
                    return new Vector3(4994,-4999,0);
                default:
                    return new Vector3(4996.5f,5001,0);
            }
        }

        /// <summary>
        /// Update the selected fighter.
        /// </summary>
        private static void UpdateSelection()
        {
            ChangePlayerFighterIcon(SelectedFighter, true);
        }

        /// <summary>
        /// CurrentCombat must be set before the first call.
        /// </summary>
        public static void Update()
        {
            CurrentCombat.Update();
        }

        /// <summary>
        /// Change the icon above a target.
        /// </summary>
        /// <param name="targetId">Target identifier.</param>
        /// <param name="enableSprite">If set to <c>true</c> enable sprite.</param>
        private static void ChangeTargetIcon(int targetId, bool enableSprite)
        {
            // Find returns null for a ship that was never spawned or has been destroyed, and that
            // case is skipped.
            GameObject ship = GameObject.Find("enemy_" + targetId);
            if (ship != null)
            {
                GameObject targetIcon = ship.transform.FindChild("targetIcon").gameObject;
                targetIcon.GetComponent<SpriteRenderer>().enabled = enableSprite;
            }
        }

        /// <summary>
        /// Change the fighter icon.
        /// </summary>
        /// <param name="fighterId">Fighter itentifier.</param>
        /// <param name="enableSprite">If set to <c>true</c> enable sprite.</param>
        public static void ChangePlayerFighterIcon(int fighterId, bool enableSprite)
        {
            GameObject ship = GameObject.Find("playerCombat_" + fighterId);

            if (ship != null)
            {
                GameObject targetIcon = ship.transform.FindChild("targetIcon").gameObject;
                targetIcon.GetComponent<SpriteRenderer>().enabled = enableSprite;
            }
        }

        /// <summary>
        /// Update the selected enemy from a player.
        /// </summary>
        /// <param name="enemyId">Enemy identifier.</param>
        public static void SelectedEnemyUpdate(int enemyId)
        {
            // Icons change only when the target actually changes, so reselecting the current enemy
            // leaves its icon on. Target is written either way.
            int previousTarget = CurrentCombat.GetPlayerFighter(SelectedFighter).Target;
            if (previousTarget != enemyId)
            {
                ChangeTargetIcon(previousTarget, false);
                ChangeTargetIcon(enemyId, true);
            }

            CurrentCombat.GetPlayerFighter(SelectedFighter).Target = enemyId;
        }

        private static void ClearAllTargets()
        {
            if (CurrentCombat != null && CurrentCombat.GetEnemyFighters() != null)
            {
                for (int i = 0; i < CurrentCombat.GetEnemyFighters().Count; i++)
                {
                    // Indices come from the enemy count and are used for both sides' icons, so
                    // player icons past that count are left as they are.
                    ChangeTargetIcon(i, false);
                    ChangePlayerFighterIcon(i, false);
                }
            }
        }

        /// <summary>
        /// Update the selected fighter.
        /// </summary>
        /// <param name="fighterId">Fighter identifier.</param>
        public static void SelectedFighterUpdate(int fighterId)
        {
            //stop all animations and icons
            ClearAllTargets();
            //if we aren't reselecting same fighetr
            if (fighterId != SelectedFighter && CurrentCombat.IsCombatActive())
            {
                // This branch runs only for a new selection during active combat: the old fighter
                // and its target go dark, and the new fighter and its target light up. Otherwise
                // only the fighter icon is lit, and its target icon stays off after
                // ClearAllTargets.
                ChangePlayerFighterIcon(SelectedFighter, false);
                ChangeTargetIcon(CurrentCombat.GetPlayerFighter(SelectedFighter).Target, false);
                ChangePlayerFighterIcon(fighterId, true);
                ChangeTargetIcon(CurrentCombat.GetPlayerFighter(fighterId).Target, true);
            }
            else
            {
                ChangePlayerFighterIcon(fighterId, true);
            }
            // Stored last, because the branch above compares against the previous value.
            SelectedFighter = fighterId;
        }
        #endregion

        #region GUI STUFF
        /// <summary>
        /// Draw the combat.
        /// </summary>
        /// <returns><c>true</c>, if combat was drawn, <c>false</c> otherwise.</returns>
        public static bool DrawCombatCheck()
        {
            // Stays true after the fight while a mission is attached. That keeps the completion
            // button drawing until the mission is handed back.
            return CombatManager.CurrentCombat.IsCombatActive() || CombatMission != null;
        }

		/// <summary>
		/// Draws the combat GU.
		/// Draw the combat menu.
		/// </summary>
		public static void DrawCombatGUI()
        {
            if (CurrentCombat == null)
            {
                return;
            }
            if (CurrentCombat.IsCombatActive())
            {
                // Greys out the controls drawn next; DrawCombatControls turns GUI.enabled back on
                // for its own buttons.
                GUI.enabled = false;
                //weapons will only be drawn if the combat is active.
                GUI.DrawTexture(new Rect(0 , Screen.height - MenuHeight, Screen.width / 3, MenuHeight), BlackTexture);

                //draw the squad view for health and shields
                DrawSquadView();
                //keep the middle as black
                GUI.DrawTexture(new Rect(Screen.width / 3, Screen.height - MenuHeight, Screen.width * 0.6666667f, MenuHeight), BlackTexture);

                // Auto and enemy fire are checked on every GUI event while combat is active,
                // whichever menu tab is shown; a shot resets its fighter's combat timer.
                CurrentCombat.CheckAutoFire();
                CurrentCombat.CheckEnemyFire();

                //now we want to draw the weapons
                DrawCombatControls();
            }
            else
            {
                if (Application.loadedLevelName == "combatTest")
                {
                    if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), "RESET COMBAT"))
                    {
                        // The old instance is cleared first, because its ships are found by name
                        // and the new combat spawns ships with the same names.
                        CurrentCombat.ClearCombat();
                        CurrentCombat = new Combat();
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), "COMBAT COMPLETE"))
                    {
                        //we are removing the combat cameras
                        //move off screen
                        if (CombatMission != null)
                        {
                            // The mission is resumed before the reference is dropped. Dropping it
                            // also stops DrawCombatCheck from staying true through it.
                            CombatMission.NeedPlayerInteraction = false;
                            CombatMission.ContinueMission();
                            CombatMission = null;
                        }
                        // reset time
                        time.gameTime.setGameSpeed(1);
                        // reset the camera position
                        Camera.main.transform.position = new Vector3( 0, 0, -10);
                    }  
                }
            }
        }


        /// <summary>
        /// Draw the combat controls.
        /// </summary>
        private static void DrawTactics()
        {

        }

        /// <summary>
        /// Draw the combat controls.
        /// </summary>
        private static void DrawPower()
        {

        }

        private static void EnableWeapon(int slotId)
        {

        }

        /// <summary>
        /// Draw the combat controls.
        /// </summary>
        private static void DrawWeapons()
        {
            //the weapons will only show if the combat is active.
            if (CurrentCombat.IsCombatActive()) 
            {
                // DrawCombatControls disabled the GUI before calling here, so the weapon buttons
                // need it on. It is turned off again at the end, which keeps the WEAPONS tab drawn
                // next greyed.
                GUI.enabled = true; 
            }
            else
            {
                return;
            }

            //first we need to create a rectangle to hold our position
            //we need to get the total you shoudl be able to draw for weapons so that we can make the positioning bests
            //this is start drawing at 0.333 and going until the middle of the screen
            Rect weaponRect = new Rect(Screen.width / 3 + 100, Screen.height - MenuHeight, 100, MenuHeight);

            List<Weapon> weapons = CurrentCombat.GetPlayerFighter(SelectedFighter).FighterWeapons;
            for (int i = 0; i < weapons.Count; i++)
            {
                string weaponButtonString = "Test";

                weaponButtonString = weapons[i].WeaponName;

                //if the weapons are set they are auto fire
                if (CurrentCombat.GetPlayerFighter(SelectedFighter).IsAutoFire(i))
                {
                    weaponButtonString += "\n" + "AutoFire";
                }

                //if we hit the button
                if (GUI.Button(weaponRect, weaponButtonString))
                {
                    //fire the current mouse button for the weapons the weapons.
                    if (Event.current.button == 0)
                    {
                        //if the weapon is charged you can shoot it
                        double combat_time = CurrentCombat.GetPlayerFighter(SelectedFighter).GetCombatTime();
                        // Left click fires only once the combat time reaches 10; an uncharged
                        // click does nothing.
                        if(combat_time  >= 10 )
                        {
                            CurrentCombat.FireWeapon(i,SelectedFighter);
                        }
                    }
                    //if right click we want to set the weapon to auto
                    else if (Event.current.button == 1)
                    {
                        // Right click hands the slot to SetAutoFire instead of firing.
                        CurrentCombat.GetPlayerFighter(SelectedFighter).SetAutoFire(i);
                    }
                }
                // Buttons start 100 px right of the tab column and advance 100 px each. On a 1200
                // px wide screen they sit at x 500, 600 and 700.
                weaponRect.x += 100;
            }
            GUI.enabled = false;
        }

        /// <summary>
        /// Draws the combat controls.
        /// </summary>
        private static void DrawCombatControls()
        {
            //make the buttons appear so we can operate them.
            GUI.enabled = true;

            //if we are on the weapons menu selection
            if (MenuSelection == 0)
            {
                //make the menu options not selectable.
                GUI.enabled = false;
                // The selected tab and its contents are drawn greyed, so the tab shows as current
                // and cannot be clicked again.
                DrawWeapons();
            }

            //draw the weapons menu option regardless.
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height - MenuHeight, 100, 24), "WEAPONS"))
            {
                // Tabs are 24 px tall at 72, 48 and 24 px above the bottom, stacking exactly
                // within the 72 px menu.
                MenuSelection = 0;
            }

            //enable GUI for button
            GUI.enabled = true;

            //if we are on the tactics menu selection
            if (MenuSelection == 1)
            {
                //make the menu options not selectable.
                GUI.enabled = false;
                DrawTactics();
            }

            //draw the tactics menu option regardless.
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height - 48, 100, 24), "TACTICS"))
            {
                MenuSelection = 1;
            }

            //enable GUI for button
            GUI.enabled = true;

            //if we are on the power menu selection
            if (MenuSelection == 2)
            {
                //make the menu options not selectable.
                GUI.enabled = false;
                DrawPower();
            }

            //draw the power menu option regardless.
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height - 24, 100, 24), "POWER"))
            {
                MenuSelection = 2;
            }
        }
        #endregion

        #region combatLogic

        /// <summary>
        /// Removes the enemy target.
        /// This is used for if/when an enemy is destroyed. This will retarget all the player fighters to the first in line that is alive.
        /// </summary>
        /// <param name="targetName">Target name.</param>
        public static void RemoveEnemyTarget(string targetName)
        {
            // The number after the first underscore is read as a player fighter index, so
            // "playerCombat_1" gives 1. A name without an underscore, or with a non-numeric part
            // there, throws.
            int currentTargetId = Convert.ToInt32(targetName.Split('_')[1]);

            foreach (Fighter enemyFighter in CurrentCombat.GetEnemyFighters())
            {
                //if it was in player fighter's targets retarget it
                if (enemyFighter.Target == currentTargetId)
                {
                    //loop through player figthers to see which is alive
                    for (int i = 0; i < CurrentCombat.GetPlayerFighters().Count; i++)
                    {
                        //We want to set the new target to the first player fighter that is alive
                        if (!CurrentCombat.GetPlayerFighter(i).IsDead)
                        {
                            //set the enemy fighter's new target
                            enemyFighter.Target = i;
                            // Enemies aimed at that player fighter move to the first living one.
                            // If none is alive, their Target is left unchanged.
                            break;
                        }
                    }
                }
            }
            // Selection moves only if the removed fighter is dead and was the selected one. With
            // none alive, int.MaxValue is passed on.
            if(CurrentCombat.GetPlayerFighter(currentTargetId).IsDead)
            {
                if (currentTargetId == SelectedFighter)
                {
                    SelectedFighterUpdate(CurrentCombat.GetAliveFighter());
                }
            }
        }

        /// <summary>
        /// Removes the player target.
        /// This i used for if/when a player fighter is destroyed. This will retarget all the enemy fighters target that was dead to the first in line fighter that is alive.
        /// </summary>
        /// <param name="targetName">Target name.</param>
        public static void RemovePlayerTarget(string targetName)
        {
            // The same parsing, but here the number is an enemy index, as in "enemy_2" giving 2.
            int currentTargetId = Convert.ToInt32(targetName.Split('_')[1]);
            foreach (Fighter playerFighter in CurrentCombat.GetPlayerFighters())
            {
                //if it was in player fighter's targets retarget it
                if (playerFighter.Target == currentTargetId)
                {
                    //loop through player figthers to see which is alive
                    for (int i = 0; i < CurrentCombat.GetEnemyFighters().Count; i++)
                    {
                        //We want to set the new target to the first player fighter that is alive
                        if (!CurrentCombat.GetEnemyFighter(i).IsDead)
                        {
                            //set the fighter's new target
                            playerFighter.Target = i;
                            //if the selected fighter is this new target turn on its icon
                            if (playerFighter == CurrentCombat.GetPlayerFighter(SelectedFighter))
                            {
                                // Only the selected fighter's new target gets its icon lit.
                                ChangeTargetIcon(i, true);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the enemy animations.
        /// </summary>
        /// <param name="shipPanel">Ship panel.</param>
        public static void ResetEnemyAnimations(GameObject shipPanel)
        {
            Animator anim = shipPanel.GetComponent<Animator>();
            // Plays only when not already idle, so a running idle loop is not restarted. Passing
            // -1 lets the Animator pick the layer that holds ShipIdle.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("ShipIdle"))
            {
                anim.Play("ShipIdle", -1);
            }
        }
        #endregion

        public static void OnMission(missionTypes.mission currentMission)
        {
            CombatMission = currentMission;
        }

        private static void DrawSquadView()
        {
            int i = 0;
            int ySize = 24;
            // Textures are loaded once and cached in Globals; both are reloaded if either is
            // missing.
            if (Globals.GlobalVariables.emptyProgressBar == null || Globals.GlobalVariables.filledProgressBar == null)
            {
                Globals.GlobalVariables.emptyProgressBar = Resources.Load("_SciFi_GUISkin_/bars/progress_bar_background") as Texture2D;
                Globals.GlobalVariables.filledProgressBar = Resources.Load("_SciFi_GUISkin_/bars/progress_bar") as Texture2D;

               
            }
            
            foreach (Fighter playerFighter in CurrentCombat.GetPlayerFighters())
            {
                // Rows are 24 px apart from the menu top, so three fighters fill the 72 px menu.
                // On a 600 px screen they sit at y 528, 552 and 576. getPilot must not return
                // null.
                GUI.Label(new Rect(0, Screen.height - MenuHeight + ySize * i, 100, 24), playerFighter.getPilot().firstName + " " + playerFighter.getPilot().lastName);
                GUI.Label(new Rect(100, Screen.height - MenuHeight + ySize * i, 100, 24), "Hull " + playerFighter.hull);
                GUI.Label(new Rect(200, Screen.height - MenuHeight + ySize * i, 100, 24), "Shields " + playerFighter.shields);
                GUI.DrawTexture(new Rect(300, Screen.height - MenuHeight + ySize * i, 90, 24), Globals.GlobalVariables.emptyProgressBar);
                // Bar width is 90 px times combat time over 10, so a time of 5 gives 45 px. The
                // width is not clamped and grows past 90 above 10.
                GUI.DrawTexture(new Rect(300, Screen.height - MenuHeight + ySize * i, (float)(90 * (playerFighter.GetCombatTime() / 10.0)),24), Globals.GlobalVariables.filledProgressBar);
                i++;
            }
        }
    }
}
