/*
 * Models one enemy ship in combat: the XML constructor builds a template and the copy constructor
 * makes a fight-ready instance with hull and shields rolled fresh between their limits. Each frame
 * UpdateTime charges the weapon, spawns a projectile when charged, and slowly repairs subsystems
 * and shields. TakeDmg applies player shots through shields to hull and to the subsystem picked
 * with SelectTarget, and it ends combat when hull reaches zero. Shield, weapon and engine health
 * are shared state that scale shield regeneration, firing speed and dodge chance, and
 * BeginScanShip must find a subsystem before its color shows its status.
 */
using System;
using System.Xml;
using EventGameSystem;
using Globals;
using shipEvents;
using Steamworks;
using UnityEngine;

namespace EventGameSystem
{
	/// <summary>
	/// Enemy battleship definition is used in combat.
	/// It contains all the general combat details you need, along with an image and sounds.
	/// </summary>
	public class EnemyBattleshipDef
	{
		/// <summary>
		/// Enemy unit texture does not match the combat Id, by design.
		/// The textureId matches the video of it in AfterEffects.
		/// Looks more random that way, since I only have so many different images.
		/// </summary>
		private uint Id;
		/// <summary>
		/// Current shield points, rolled between minShields and maxShields and drained by TakeDmg.
		/// </summary>
		private uint shields;
		private uint hull;
		private uint minShields;
		private uint maxShields;
		private uint minHull;
		private uint maxHull;
		private uint rechargeRate;
		/// <summary>
		/// Time between repair ticks, in the same units as the timeChange passed to UpdateTime.
		/// </summary>
		private uint RepairTimer = 2;
		private uint dodgeChance;
		private uint minShieldDmg;
		private uint maxShieldDmg;
		private uint minHullDmg;
		private uint maxHullDmg;
		/// <summary>
		/// The three subsystem healths start at MaxSubSystemHealth and are divided by it to give
		/// the 0 to 1 factors used for dodge, recharge and shield regeneration.
		/// </summary>
		private uint ShieldsHealth;
		private uint EnginesHealth;
		private uint WeaponsHealth;
		private uint MaxSubSystemHealth;

		/// <summary>
		/// Spawn point for each enemy projectile.
		/// </summary>
		private Vector3 EnemyShipStartPosition = new Vector3(90, 30);
		private float rechargeRemaining = 0;
		private float repairTimeRemaining = 0;
		private String shipType = String.Empty;
		private Sprite[] enemySprites;
		private uint textureId;
		private String particleEffect = "blue";
		private GameObject EnemyProjectileObject;
		private AudioClip weaponSoundEffect;
		private bool EnginesFound = false;
		private bool ShieldsFound = false;
		private bool WeaponsFound = false;
		/// <summary>
		/// Hull starts as the target, matching GetTargetLocationId's fallback of 0.
		/// </summary>
		private bool HullTargeted = true;
		private bool EnginesTargeted = false;
		private bool ShieldsTargeted = false;
		private bool WeaponsTargeted = false;

		/// <summary>
		/// Easy constructor
		/// </summary>
		public EnemyBattleshipDef()
		{
		}

		/// <summary>
		/// Reads a node from an XML file
		/// </summary>
		public EnemyBattleshipDef(XmlNode xmlNode)
		{
			Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);

			minHull = Convert.ToUInt32(xmlNode.Attributes["minHull"].Value);
			maxHull = Convert.ToUInt32(xmlNode.Attributes["maxHull"].Value);
			minShields = Convert.ToUInt32(xmlNode.Attributes["minShields"].Value);
			maxShields = Convert.ToUInt32(xmlNode.Attributes["maxShields"].Value);
			rechargeRate = Convert.ToUInt32(xmlNode.Attributes["rechargeRate"].Value);
			// enemyShipIndex names the sprite folder and is also kept as textureId, which the copy
			// constructor uses to reload the sprites.
			enemySprites = Resources.LoadAll<Sprite> ("EnemyBattleships/" + xmlNode.Attributes["enemyShipIndex"].Value);
			textureId = Convert.ToUInt32(xmlNode.Attributes["enemyShipIndex"].Value);

			minShieldDmg = Convert.ToUInt32(xmlNode.Attributes["minShieldDmg"].Value);
			maxShieldDmg = Convert.ToUInt32(xmlNode.Attributes["maxShieldDmg"].Value);
			minHullDmg = Convert.ToUInt32(xmlNode.Attributes["minHullDmg"].Value);
			maxHullDmg = Convert.ToUInt32(xmlNode.Attributes["maxHullDmg"].Value);
			hull = Globals.randomGenerator.randomInteger(minHull, maxHull);
			shields = Globals.randomGenerator.randomInteger(minShields, maxShields);
			dodgeChance = Convert.ToUInt32(xmlNode.Attributes["shipDodge"].Value);
			shipType = xmlNode.Attributes["shipType"].Value.ToString();

			particleEffect = xmlNode.Attributes["particleEffect"].Value.ToString();
			// Projectile prefab and sound are found by name: a particleEffect of "blue" loads
			// "EnemyBattleships/blueProjectile" and "EnemyBattleships/SoundEffects/blue".
			EnemyProjectileObject = Resources.Load("EnemyBattleships/" + particleEffect + "Projectile") as GameObject;
			weaponSoundEffect = Resources.Load("EnemyBattleships/SoundEffects/" + particleEffect) as AudioClip;

			// Subsystem health starts at half the rolled hull using integer division, so hull 101
			// gives 50.
			ShieldsHealth = hull/2;
			EnginesHealth = hull/2;
			WeaponsHealth = hull/2;
			MaxSubSystemHealth = hull/2;
		}

		/// <summary>
		/// Copy constructor from an XML def.
		/// </summary>
		public EnemyBattleshipDef(EnemyBattleshipDef aEnemyBattleship)
		{
			Id = aEnemyBattleship.Id;

			minHull = aEnemyBattleship.minHull;
			maxHull = aEnemyBattleship.maxHull;
			minShields = aEnemyBattleship.minShields;
			maxShields = aEnemyBattleship.maxShields;
			minShieldDmg = aEnemyBattleship.minShieldDmg;
			maxShieldDmg = aEnemyBattleship.maxShieldDmg;
			minHullDmg = aEnemyBattleship.minHullDmg;
			maxHullDmg = aEnemyBattleship.maxHullDmg;
			particleEffect = aEnemyBattleship.particleEffect;
			weaponSoundEffect = aEnemyBattleship.weaponSoundEffect;
			// The sprite path is rebuilt from the template's textureId.
			enemySprites = Resources.LoadAll<Sprite>("EnemyBattleships/" + aEnemyBattleship.textureId);

			// Each copy rolls its own hull and shields, so two fights with the same template can
			// differ.
			hull = Globals.randomGenerator.randomInteger(minHull, maxHull);
			shields = Globals.randomGenerator.randomInteger(minShields, maxShields);
			rechargeRate = aEnemyBattleship.rechargeRate;
			dodgeChance = aEnemyBattleship.dodgeChance;
			shipType = aEnemyBattleship.shipType;

			EnemyProjectileObject = Resources.Load("EnemyBattleships/" + particleEffect + "Projectile") as GameObject;

			// Subsystem health is copied from the template, so it follows the template's hull
			// rather than this copy's new roll.
			ShieldsHealth = aEnemyBattleship.ShieldsHealth;
			EnginesHealth = aEnemyBattleship.EnginesHealth;
			WeaponsHealth = aEnemyBattleship.WeaponsHealth;
			MaxSubSystemHealth = aEnemyBattleship.MaxSubSystemHealth;
		}

		/// <summary>
		/// Returns the weapon sound effect.
		/// </summary>
		public AudioClip GetWeaponClip()
		{
			return weaponSoundEffect;
		}

		/// <summary>
		/// Returns the ship type
		/// </summary>
		public String GetShipType()
		{
			return shipType;
		}

		/// <summary>
		/// Returns dodge chance modified by engine status
		/// </summary>
		public uint GetDodgeChance()
		{
			// Dodge scales with engine health: dodge 20 with engines at 25 of 50 gives 10.
			return Convert.ToUInt32(dodgeChance * (Convert.ToDouble(EnginesHealth) / Convert.ToDouble(MaxSubSystemHealth)));
		}

		/// <summary>
		/// Gets the sprites. - outdated
		/// </summary>
		public Sprite[] GetSprites()
		{
			return enemySprites;
		}

		/// <summary>
		/// Gets the shields. (as in the random # between min and max given)
		/// </summary>
		public uint GetShields()
		{
			return shields;
		}

		/// <summary>
		/// Gets the hull. (as in the random # between min and max given)
		/// </summary>
		public uint GetHull()
		{
			return hull;
		}

		/// <summary>
		/// Gets the amount of dmg to do to hull, if it hits this time around.
		/// </summary>
		public uint GetHullDmg()
		{
			// A new value is rolled on every call.
			return randomGenerator.randomInteger(minHullDmg, maxHullDmg);
		}

		/// <summary>
		/// Same as above, but for shields.
		/// </summary>
		public uint GetShieldDmg()
		{
			return randomGenerator.randomInteger(minShieldDmg, maxShieldDmg);
		}

		public void FireWeapon()
		{
		}

		/// <summary>
		/// Updates the time.
		/// </summary>
		/// <returns><c>true</c>, if the enemy unit was to fire.</returns>
		public bool UpdateTime(float timeChange)
		{
			// When the stored charge plus this step reaches rechargeRate, the charge resets and a
			// projectile spawns if both ships still stand; true is returned only then, and that
			// frame skips the repair step.
			if(this.rechargeRemaining + timeChange >= this.rechargeRate)
			{
				this.rechargeRemaining = 0;

				if(!this.IsDestroyed() && !Player.Commander.commanderShip.ShipDestroyed)
				{
					GameObject.Instantiate(EnemyProjectileObject, EnemyShipStartPosition, Quaternion.identity);
					return true;
				}
			}
			else
			{
				// Charge grows in proportion to weapon health, so weapons at half health take
				// twice as long to fire.
				this.rechargeRemaining += timeChange * (float)(Convert.ToDouble(WeaponsHealth) / Convert.ToDouble(MaxSubSystemHealth));
			}

			// A repair tick runs every RepairTimer units of time while the hull is above zero.
			if(this.repairTimeRemaining + timeChange >= this.RepairTimer && hull > 0)
			{
				this.repairTimeRemaining = 0;

				double percentIncrease = Convert.ToDouble(MaxSubSystemHealth * .01);
				// Each subsystem gains 1% of MaxSubSystemHealth only if that keeps it below the
				// maximum: with a maximum of 200, 197 rises to 199, but 198 stays 198.
				WeaponsHealth += WeaponsHealth + percentIncrease < MaxSubSystemHealth ? Convert.ToUInt32(percentIncrease) : 0;
				ShieldsHealth += ShieldsHealth + percentIncrease < MaxSubSystemHealth ? Convert.ToUInt32(percentIncrease) : 0;
				EnginesHealth += EnginesHealth + percentIncrease < MaxSubSystemHealth ? Convert.ToUInt32(percentIncrease) : 0;

				double percentShieldRegen = Convert.ToDouble(this.maxShields*.03);
				// Regeneration is 3% of maxShields, with 1 as the floor when maxShields is 0.
				percentShieldRegen = percentShieldRegen > 0 ? percentShieldRegen : 1;
				if(this.shields + percentShieldRegen < this.maxShields)
				{
					// The gain is scaled by shield subsystem health: maxShields 100 with shields
					// at half health adds 1.5, rounded to 2.
					this.shields += Convert.ToUInt32(percentShieldRegen*(Convert.ToDouble(ShieldsHealth) / Convert.ToDouble(MaxSubSystemHealth)));
				}
			}
			else
			{
				this.repairTimeRemaining += timeChange;
			}
			return false;
		}

		/// <summary>
		/// Player shot at enemy.
		/// </summary>
		public bool TakeDmg(uint shieldDmg, uint hullDmg, int targetLocation, out String damageText)
		{
			damageText = String.Empty;

			// Shields absorb up to shieldDmg; blockedByShields records how much was absorbed and
			// feeds the hull scaling below.
			UInt32 blockedByShields = 0;
			if (this.shields < shieldDmg)
			{
				blockedByShields = this.shields;
				
				if(this.shields > 0)
				{
					damageText = String.Format("<color=cyan>{0}</color> ", this.shields);
				}
				this.shields = 0;
			}
			else
			{
				this.shields -= shieldDmg;
				blockedByShields = shieldDmg;
				damageText = String.Format("<color=cyan>{0}</color> ", shieldDmg);
			}

			// Hull and subsystems are damaged only once shields are at zero, whether they were
			// empty already or broken by this shot.
			if (this.shields == 0)
			{
				if (blockedByShields > 0)
				{
					// Hull damage shrinks by the share of shield damage the shields absorbed:
					// shields 10, shieldDmg 40 and hullDmg 20 give (1 - 10/40) * 20 = 15. Shields
					// exactly equal to shieldDmg absorb all of it, leaving 0 hull damage.
					hullDmg = Convert.ToUInt32((1 - Convert.ToDouble(blockedByShields) /Convert.ToDouble(shieldDmg)) * hullDmg);
				}

				if (targetLocation > 0)
				{
					// A subsystem shot quarters the hull damage and deals twice that to the
					// subsystem: 15 becomes 4 to hull and 8 to the subsystem.
					hullDmg = Convert.ToUInt32(Convert.ToDouble(hullDmg) * .25);
					UInt32 subSystemDamage = hullDmg * 2;

					// Location ids match SelectTarget: 1 shields, 2 weapons, 3 engines; a
					// subsystem already at 0 takes nothing more.
					if (targetLocation == 1 && this.ShieldsHealth > 0)
					{
						this.ShieldsHealth = this.ShieldsHealth >= subSystemDamage ? this.ShieldsHealth - subSystemDamage : 0;
					}
					else if (targetLocation == 2 && this.WeaponsHealth > 0)
					{
						this.WeaponsHealth = this.WeaponsHealth >= subSystemDamage ? this.WeaponsHealth - subSystemDamage : 0;
					}
					else if (targetLocation == 3 && this.EnginesHealth > 0)
					{
						this.EnginesHealth = this.EnginesHealth >= subSystemDamage ? this.EnginesHealth - subSystemDamage : 0;
					}
				}

				// A killing blow sets hull to 0, records the Steam achievements when Steam is
				// running, plays the explosion on the panel named from shipType, and ends combat.
				if (this.hull <= hullDmg)
				{	
					damageText += String.Format("<color=grey>{0}</color> ", hullDmg);
					this.hull = 0;

					if(SteamManager.Initialized)
					{
						SteamManager steam = GameObject.Find("SteamworksGameObject").gameObject.GetComponent<SteamManager>();

						SteamUserStats.SetAchievement("Victory");

						if (this.GetShipType() == "Cruiser")
						{
							SteamUserStats.SetAchievement("DeserveAMedal");
						}
						SteamUserStats.StoreStats();
					}

					GameObject.Find("Target" + shipType + "Panel").GetComponent<Animator>().Play("ShipExplode", -1);
					EventManager.EndCombat();
				}
				else
				{
					this.hull -= hullDmg;
					damageText += String.Format("<color=grey>{0}</color> ", hullDmg);
				}
				ShipMessages.AddMessage(String.Format("HIT SHIELD={0} HULL={1}", blockedByShields, hullDmg), false);
				// Returns true when the shot reached the hull and false when shields held.
				return true;
			}
			ShipMessages.AddMessage(String.Format("HIT SHIELD={0}", blockedByShields), false);
			return false;
		}

		/// <summary>
		/// Determines whether this unit is destroyed.
		/// </summary>
		public bool IsDestroyed()
		{
			return (this.hull == 0);
		}

		public bool IsEnginesFound()
		{
			return EnginesFound;
		}

		public bool IsShieldsFound()
		{
			return ShieldsFound;
		}

		public bool IsWeaponsFound()
		{
			return WeaponsFound;
		}

		public Color GetHullTargetColor()
		{
			// Hull color thresholds: at or above 66% white, at or above 33% yellow, else red, so
			// 30 of 100 shows red.
			double percentfull = hull/Convert.ToDouble(maxHull);

			if(percentfull >= .66)
			{
				return Color.white;
			}
			else if (percentfull >= .33)
			{
				return Color.yellow;
			} 
			else
			{
				return Color.red;
			}
		}

		public Color GetWeaponsTargetColor()
		{
			double percentfull = Convert.ToDouble(WeaponsHealth) / Convert.ToDouble(MaxSubSystemHealth);

			// A subsystem stays grey until a scan has found it, whatever its health.
			if(WeaponsFound)
			{
				if(percentfull >= .66)
				{
					return Color.white;
				}
				else if (percentfull >= .33)
				{
					return Color.yellow;
				} 
				else
				{
					return Color.red;
				}
			}
			return Color.grey;
		}

		public Color GetShieldsTargetColor()
		{
			double percentfull = Convert.ToDouble(ShieldsHealth) / Convert.ToDouble(MaxSubSystemHealth);

			if(ShieldsFound)
			{
				if(percentfull >= .66)
				{
					return Color.white;
				}
				else if (percentfull >= .33)
				{
					return Color.yellow;
				} 
				else
				{
					return Color.red;
				}
			}
			return Color.grey;
		}

		public Color GetEnginesTargetButton()
		{
			double percentfull = Convert.ToDouble(EnginesHealth) / Convert.ToDouble(MaxSubSystemHealth);
			if(EnginesFound)
			{
				if(percentfull >= .66)
				{
					return Color.white;
				}
				else if (percentfull >= .33)
				{
					return Color.yellow;
				} 
				else
				{
					return Color.red;
				}
			}
			return Color.grey;
		}

		public String GetHullTargetPercent()
		{
			// The percentage is rounded to the nearest whole number.
			UInt32 percentfull = Convert.ToUInt32((hull/Convert.ToDouble(maxHull)) * 100);

			return String.Format("Status - {0}%", percentfull);
		}

		public String GetShieldsTargetPercent()
		{
			UInt32 percentfull = Convert.ToUInt32((Convert.ToDouble(ShieldsHealth)/Convert.ToDouble(MaxSubSystemHealth)) * 100);

			return String.Format("Status - {0}%", percentfull);
		}

		public String GetWeaponsTargetPercent()
		{
			UInt32 percentfull = Convert.ToUInt32((Convert.ToDouble(WeaponsHealth)/Convert.ToDouble(MaxSubSystemHealth)) * 100);

			return String.Format("Status - {0}%", percentfull);
		}

		public String GetEnginesTargetPercent()
		{
			UInt32 percentfull = Convert.ToUInt32((Convert.ToDouble(EnginesHealth)/Convert.ToDouble(MaxSubSystemHealth)) * 100);

			return String.Format("Status - {0}%", percentfull);
		}

		public String BeginScanShip(int scanLevel)
		{
			// The three subsystems are tried in order, engines, shields, weapons; a failed or
			// already found one moves on to the next, and the call stops at the first success, so
			// it finds at most one.
			if(!EnginesFound && Globals.randomGenerator.randomInteger(0, 101) <= scanLevel)
			{
				EnginesFound = true;
				return "<color=lime>FOUND ENGINES</color>";

			}
			else if(!ShieldsFound && Globals.randomGenerator.randomInteger(0, 101) <= scanLevel)
			{
				ShieldsFound = true;
				return "<color=lime>SHIELDS FOUND</color>";

			}
			else if(!WeaponsFound && Globals.randomGenerator.randomInteger(0, 101) <= scanLevel)
			{
				WeaponsFound = true;
				return "<color=lime>WEAPONS FOUND</color>";

			}
			else
			{
				return "<color=red>NOTHING FOUND</color>";
			}
		}

		/// <summary>
		/// Sets what part of ship to target with attack.
		/// </summary>
		/// <param name="targetLocation">Target location.</param>
		public void SelectTarget(int targetLocation)
		{
			// Ids 0 to 3 pick hull, shields, weapons or engines; any other value clears every
			// flag, and GetTargetLocationId then falls back to 0.
			this.HullTargeted = targetLocation == 0 ? true : false;
			this.ShieldsTargeted = targetLocation == 1 ? true : false;
			this.WeaponsTargeted = targetLocation == 2 ? true : false;
			this.EnginesTargeted = targetLocation == 3 ? true : false;
		}

		/// <summary>
		/// Gets the id of the target location.
		/// </summary>
		public int GetTargetLocationId()
		{
			if(this.HullTargeted)
			{
				return 0;
			}
			else if(this.ShieldsTargeted)
			{
				return 1;
			}
			else if(this.WeaponsTargeted)
			{
				return 2;
			}
			else if(this.EnginesTargeted)
			{
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// Returns True if Hull is the currently targeted location
		/// </summary>
		public bool IsHullTargetted()
		{
			return this.HullTargeted;
		}

		/// <summary>
		/// Returns true if Shields are the currently targeted location
		/// </summary>
		public bool IsShieldsTargetted()
		{
			return this.ShieldsTargeted;
		}

		/// <summary>
		/// Returns true if Weapons are the currently targeted location
		/// </summary>
		public bool IsWeaponsTargetted()
		{
			return this.WeaponsTargeted;
		}

		/// <summary>
		/// Returns true if Engines are the currently targeted location
		/// </summary>
		public bool IsEnginesTargetted()
		{
			return this.EnginesTargeted;
		}
	}
}
