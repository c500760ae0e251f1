/*
 * Defines battleship turret weapons loaded from an XML resource, a small fighter weapon record,
 * and a static registry that builds and serves both. WeaponSystem.InitializeWeapons parses each
 * BattleshipWeapon node into a BattleshipWeapon keyed by its Id, creates two fighter weapons, and
 * loads the shared charge and fire sound clips; GetBattleshipWeapon runs it on first use. Each
 * BattleshipWeapon tracks its own charge through UpdateTime and FireWeapon, and works out its
 * recharge rate and damage from the research level each time they are read, so research gains
 * apply without reloading. The static GetNext methods turn a research key into preview text for
 * the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;
using Research; //added to get the weapon upgrade functions

namespace Weapons 
{
    /// <summary>
    /// Holds one turret's stats, sprites and charge state; the Mod fields set how fast research
    /// levels raise damage in GetWeaponLevelDmg.
    /// </summary>
    public class BattleshipWeapon
    {
        public BattleshipWeapon() { }

        /// <summary>
        /// Reads every stat from attributes of one XML node. A missing attribute makes the indexer
        /// return null and the constructor throw, and Convert.ToUInt32 throws on negative or
        /// non-numeric text. turretType picks the sprite sheet, the menu sprite and the research
        /// branches used later.
        /// </summary>
        public BattleshipWeapon(XmlNode xmlNode)
        {
            Id = Convert.ToUInt32(xmlNode.Attributes["Id"].Value);
            PowerCost = Convert.ToUInt32(xmlNode.Attributes["powerCost"].Value);
            // Assigns through the property setter, which stores the raw value; research reductions
            // apply only when the rate is read, and from XML it is always a whole number.
            RechargeRate = Convert.ToUInt32(xmlNode.Attributes["rechargeRate"].Value);
            ShieldsMinDmg = Convert.ToUInt32(xmlNode.Attributes["minShieldsDmg"].Value);
            ShieldsMinDmgMod = Convert.ToUInt32(xmlNode.Attributes["minShieldsDmgMod"].Value);
            ShieldsMaxDmg = Convert.ToUInt32(xmlNode.Attributes["maxShieldsDmg"].Value);
            ShieldsMaxDmgMod = Convert.ToUInt32(xmlNode.Attributes["maxShieldsDmgMod"].Value);
            HullMinDmg = Convert.ToUInt32(xmlNode.Attributes["minHullDmg"].Value);
            HullMinDmgMod = Convert.ToUInt32(xmlNode.Attributes["minHullDmgMod"].Value);
            HullMaxDmg = Convert.ToUInt32(xmlNode.Attributes["maxHullDmg"].Value);
            HullMaxDmgMod = Convert.ToUInt32(xmlNode.Attributes["maxHullDmgMod"].Value);
            // The icon is found by numeric index, while the sprite sheet and menu sprite are found
            // by turret type; Resources.Load yields null when no asset exists at the path.
            Icon = Resources.Load<Sprite>("battleship/Turret/" + Convert.ToUInt32(xmlNode.Attributes["battleshipWeaponIconIndex"].Value));
            SpriteSheet = Resources.LoadAll<Sprite>("battleShip/Turret/" + xmlNode.Attributes["turretType"].Value + "Turret");
            WeaponType = xmlNode.Attributes["turretType"].Value;
            MenuSprite = Resources.Load<Sprite>("battleship/Turret/" + WeaponType + "MenuItem");
        }

        /// <summary>
        /// Builds a weapon from values already in memory; only the menu sprite is loaded here,
        /// derived from the weapon type.
        /// </summary>
        public BattleshipWeapon(uint id, uint powerCost, float rechargeRate, uint shieldsMinDmg, uint shieldsMaxDmg, uint hullMinDmg,
                                uint hullMaxDmg, Sprite icon, Sprite[] spriteSheet, string weaponType,
                                uint shieldsMinDmgMod, uint shieldsMaxDmgMod, uint hullMinDmgMod, uint hullMaxDmgMod)
        {
            Id = id;
            PowerCost = powerCost;
            RechargeRate = rechargeRate;
            ShieldsMinDmg = shieldsMinDmg;
            ShieldsMinDmgMod = shieldsMinDmgMod;
            ShieldsMaxDmg = shieldsMaxDmg;
            ShieldsMaxDmgMod = shieldsMaxDmgMod;
            HullMinDmg = hullMinDmg;
            HullMinDmgMod = hullMinDmgMod;
            HullMaxDmg = hullMaxDmg;
            HullMaxDmgMod = hullMaxDmgMod;
            Icon = icon;
            SpriteSheet = spriteSheet;
            WeaponType = weaponType;
            MenuSprite = Resources.Load<Sprite>("battleship/Turret/" + WeaponType + "MenuItem");
        }

        public uint Id;
        public uint PowerCost;
        /// <summary>
        /// Base recharge time before research; read it through RechargeRate.
        /// </summary>
        private float m_RechargeRate;
        public uint ShieldsMaxDmg;
        public uint HullMinDmg;
        public uint HullMaxDmg;
        /// <summary>
        /// Charge gathered since the last shot, in the same units as the timeChange given to
        /// UpdateTime; UpdateTime caps it at RechargeRate and FireWeapon resets it to zero.
        /// </summary>
        public float rechargeRemaining;
        public uint HullMinDmgMod;
        public uint HullMaxDmgMod;
        public uint ShieldsMinDmgMod;
        public uint ShieldsMaxDmgMod;
        public Sprite Icon;
        public string WeaponType;
        public Sprite[] SpriteSheet;
        public Sprite MenuSprite;

        /// <summary>
        /// Subtracts 0.1 per research level of the matching weapon branch from the base rate, with
        /// a floor of 0.1: a base of 2.0 at level 5 gives 1.5, and at level 19 or more gives 0.1.
        /// Types other than plasma, laser and ion, such as flakcannon, get the base rate unchanged.
        /// </summary>
        public float RechargeRate
        {
            get
            {
                float recharge = m_RechargeRate;

                // Type matching here ignores case, and these branches use the Weapon research
                // keys, separate from the Turret keys GetWeaponLevel reads for damage.
                if(WeaponType.ToLower() == "plasma")
                {
                    if (recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.PlasmaWeapon) * .1f) <= .1f)
                    {
                        return .1f;
                    }
                    else
                    {
                        return recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.PlasmaWeapon) * .1f);
                    }
                }
                else if(WeaponType.ToLower() == "laser")
                {
                    if (recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.LaserWeapons) * .1f) <= .1f)
                    {
                        return .1f;
                    }
                    else
                    {
                        return recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.LaserWeapons) * .1f);
                    }
                }
                else if(WeaponType.ToLower() == "ion")
                {
                    if (recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.IonWeapons) * .1f) <= .1f)
                    {
                        return .1f;
                    }
                    else
                    {
                        return recharge - (ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.IonWeapons) * .1f);
                    }
                }
                else
                {
                    return m_RechargeRate;
                }
                 
            }
            set
            {
               m_RechargeRate = value;          
            }
        }
        public uint ShieldsMinDmg { get; set; }

        public Sprite GetMenuSprite()
        {
            return MenuSprite;
        }

        /// <summary>
        /// Adds elapsed time to the charge and clamps it at RechargeRate, so waiting longer than
        /// needed simply leaves the weapon fully charged: rate 1.5, charge 1.4 and timeChange 0.3
        /// give 1.5.
        /// </summary>
        public void UpdateTime(float timeChange)
        {
            if ((rechargeRemaining + timeChange) >= RechargeRate)
            {
                rechargeRemaining = RechargeRate;
            }
            else
            {
                rechargeRemaining += timeChange;
            }
        }

        /// <summary>
        /// Fires only when fully charged: it takes PowerCost from the commander ship's current
        /// weapon power, resets the charge and returns true; otherwise it changes nothing and
        /// returns false. The &gt;= test also passes when the charge sits above a rate that
        /// research lowered after charging.
        /// </summary>
        public bool FireWeapon()
        {
            if(rechargeRemaining.Equals(RechargeRate) || rechargeRemaining >= RechargeRate)
            {
                Player.Commander.commanderShip.currentWeaponPower -= PowerCost;
                rechargeRemaining = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the type to a display name, ignoring case; any unlisted type gets "No title".
        /// </summary>
        public string GetName()
        {
            if (this.WeaponType.ToLower() == "plasma")
                return "Plasma Turret";
            else if (this.WeaponType.ToLower() == "laser")
                return "Laser Turret";
            else if (this.WeaponType.ToLower() == "ion")
                return "Ion Turret";
            else if (this.WeaponType.ToLower() == "flakcannon")
                return "Flak Cannon";
            else
                return "No title";
        }

        /// <summary>
        /// Builds a multi-line tooltip of research-adjusted shield and hull ranges in rich-text
        /// green tags, then, after a blank line, the power cost and the adjusted recharge rate.
        /// </summary>
        public string GetDmgText()
        {
            System.Text.StringBuilder dmgString = new System.Text.StringBuilder();

            dmgString.AppendLine(String.Format("Shield Dmg: <color=green>{0}</color> - <color=green>{1}</color>",
                GetWeaponLevelDmg(ShieldsMinDmg, ShieldsMinDmgMod),
                GetWeaponLevelDmg(ShieldsMaxDmg, ShieldsMaxDmgMod)));

            dmgString.AppendLine(String.Format("Hull Dmg: <color=green>{0}</color> - <color=green>{1}</color>",
                GetWeaponLevelDmg(HullMinDmg, HullMinDmgMod),
                GetWeaponLevelDmg(HullMaxDmg, HullMaxDmgMod)));

            dmgString.AppendLine();
            dmgString.AppendLine(String.Format("Energy Cost: {0}", PowerCost));
            dmgString.AppendLine(String.Format("Recharge Rate: {0}", RechargeRate));
             
            return dmgString.ToString();
        }

        /// <summary>
        /// Same levelled shield range as the first line of GetDmgText, without the label.
        /// </summary>
        public string GetShieldDmgRange()
        {
            return String.Format("<color=green>{0}</color> - <color=green>{1}</color>",
                GetWeaponLevelDmg(ShieldsMinDmg, ShieldsMinDmgMod), GetWeaponLevelDmg(ShieldsMaxDmg, ShieldsMaxDmgMod));
        }

        public string GetHullDmgRange()
        {
            return String.Format("<color=green>{0}</color> - <color=green>{1}</color>",
                GetWeaponLevelDmg(HullMinDmg, HullMinDmgMod), GetWeaponLevelDmg(HullMaxDmg, HullMaxDmgMod));
        }

        /// <summary>
        /// Rolls a shield damage value between the levelled minimum and maximum using the shared
        /// random generator.
        /// </summary>
        public uint GetShieldDmg()
        {
            return Globals.randomGenerator.randomInteger(
                GetWeaponLevelDmg(ShieldsMinDmg, ShieldsMinDmgMod),
                GetWeaponLevelDmg(ShieldsMaxDmg, ShieldsMaxDmgMod));
        }

        /// <summary>
        /// Adds a research bonus of 1000 × level ÷ (mod + level), truncated by integer division:
        /// with base 10, mod 50 and level 2 the bonus is 2000/52 = 38, giving 48, and level 3 gives
        /// 3000/53 = 56, giving 66. The bonus grows ever more slowly toward 1000, and a larger mod
        /// slows it further. mod + level must not be zero, or the division throws.
        /// </summary>
        public uint GetWeaponLevelDmg(uint baseDmg, uint modDmg)
        {
            return Convert.ToUInt32(baseDmg + (1000 * GetWeaponLevel()) / (modDmg + GetWeaponLevel()));                   
        }

        /// <summary>
        /// Same formula at the current level shifted by levelMod, used to preview the next research
        /// level.
        /// </summary>
        public uint GetWeaponLevelDmg(uint baseDmg, uint modDmg, int levelMod)
        {
            return Convert.ToUInt32(baseDmg + (1000 * (GetWeaponLevel() + levelMod)) / (modDmg + (GetWeaponLevel() + levelMod)));
        }

        //DIVIDE THIS BY TEN TO GET TO CORRECT DAMAGE
        public uint GetRifleWeaponDmg(uint baseDmg, uint modDmg, int weaponLevel)
        {
            // Same formula with an explicit level in place of the research lookup: base 100, mod
            // 20, level 1 gives 100 + 1000/21 = 147.
            return Convert.ToUInt32(baseDmg + (1000 * weaponLevel) / (modDmg + weaponLevel));
        }

        /// <summary>
        /// Formats the hull and shield ranges one research level ahead, each followed by its gain
        /// over the current level; with the GetWeaponLevelDmg example, 48 rising to 66 shows as
        /// 66(+18). For a positive mod the bonus grows with the level, so these unsigned
        /// differences stay non-negative.
        /// </summary>
        public string GetNextResearchDmgText()
        {
            uint hullMaxDmgLow = GetWeaponLevelDmg(HullMinDmg, HullMinDmgMod, 1);
            uint hullMaxDmgLowCurrent = GetWeaponLevelDmg(HullMinDmg, HullMinDmgMod);
            uint hullMaxDmgHigh = GetWeaponLevelDmg(HullMaxDmg, HullMaxDmgMod, 1);
            uint hullMaxDmgHighCurrent = GetWeaponLevelDmg(HullMaxDmg, HullMaxDmgMod);
            uint shieldMaxDmgLow = GetWeaponLevelDmg(ShieldsMinDmg, ShieldsMinDmgMod, 1);
            uint shieldMaxDmgLowCurrent = GetWeaponLevelDmg(ShieldsMinDmg, ShieldsMinDmgMod);
            uint shieldMaxDmgHigh = GetWeaponLevelDmg(ShieldsMaxDmg, ShieldsMaxDmgMod, 1);
            uint shieldMaxDmgHighCurrent = GetWeaponLevelDmg(ShieldsMaxDmg, ShieldsMaxDmgMod);

            return String.Format("Hull Dmg = {0}(<color=green>+{1}</color>) - {2}(<color=green>+{3}</color>)\n"+
                                 "Shield Dmg = {4}(<color=green>+{5}</color>) - {6}(<color=green>+{7}</color>)",
                hullMaxDmgLow, hullMaxDmgLow - hullMaxDmgLowCurrent, hullMaxDmgHigh, hullMaxDmgHigh - hullMaxDmgHighCurrent,
                shieldMaxDmgLow, shieldMaxDmgLow - shieldMaxDmgLowCurrent, shieldMaxDmgHigh, shieldMaxDmgHigh - shieldMaxDmgHighCurrent);
        }

        /// <summary>
        /// Same preview using the rifle formula at the given level and the next, each divided by
        /// ten with truncation: with base 100 and mod 20, level 1 gives 147/10 = 14 and level 2
        /// gives 190/10 = 19, shown as 19(+5).
        /// </summary>
        public string GetNextResearchRifleDmgText(int weaponLevel)
        {
            uint hullMaxDmgLow = GetRifleWeaponDmg(HullMinDmg, HullMinDmgMod, weaponLevel + 1) / 10;
            uint hullMaxDmgLowCurrent = GetRifleWeaponDmg(HullMinDmg, HullMinDmgMod, weaponLevel) / 10;
            uint hullMaxDmgHigh = GetRifleWeaponDmg(HullMaxDmg, HullMaxDmgMod, weaponLevel + 1) / 10;
            uint hullMaxDmgHighCurrent = GetRifleWeaponDmg(HullMaxDmg, HullMaxDmgMod, weaponLevel) / 10;
            uint shieldMaxDmgLow = GetRifleWeaponDmg(ShieldsMinDmg, ShieldsMinDmgMod, weaponLevel + 1) / 10;
            uint shieldMaxDmgLowCurrent = GetRifleWeaponDmg(ShieldsMinDmg, ShieldsMinDmgMod, weaponLevel) / 10;
            uint shieldMaxDmgHigh = GetRifleWeaponDmg(ShieldsMaxDmg, ShieldsMaxDmgMod, weaponLevel + 1) / 10;
            uint shieldMaxDmgHighCurrent = GetRifleWeaponDmg(ShieldsMaxDmg, ShieldsMaxDmgMod, weaponLevel) / 10;

            return String.Format("Hull Dmg = {0}(<color=green>+{1}</color>) - {2}(<color=green>+{3}</color>)\n"+
                                 "Shield Dmg = {4}(<color=green>+{5}</color>) - {6}(<color=green>+{7}</color>)",
                hullMaxDmgLow, hullMaxDmgLow - hullMaxDmgLowCurrent, hullMaxDmgHigh, hullMaxDmgHigh - hullMaxDmgHighCurrent,
                shieldMaxDmgLow, shieldMaxDmgLow - shieldMaxDmgLowCurrent, shieldMaxDmgHigh, shieldMaxDmgHigh - shieldMaxDmgHighCurrent);
        }

        /// <summary>
        /// Previews one more 0.1 reduction of the adjusted rate as the new rate plus a red step; at
        /// the 0.1 floor it shows the current rate with a step of 0.
        /// </summary>
        public string GetNextResearchRechargeText()
        {
            double rechargeRate = this.RechargeRate;
            double currentRechargeRate = .1;

            // Compares in float against the same 0.1f floor the getter returns, so a weapon
            // already at the floor takes the else branch.
            if ((float)rechargeRate > .1f)
            {
                rechargeRate = rechargeRate - currentRechargeRate;
            }
            else
            {
                currentRechargeRate = 0;
            }

            // Rounding hides float-to-double noise: 1.4f read as a double is slightly below 1.4,
            // so 1.3 would otherwise print with many digits.
            rechargeRate = Math.Round(rechargeRate, 2);

            return String.Format("Recharge Rate = {0}(<color=red>-{1}</color>)",
                                 rechargeRate, currentRechargeRate);
        }

        public uint GetHullDmg()
        {
            return Globals.randomGenerator.randomInteger(
                GetWeaponLevelDmg(HullMinDmg, HullMinDmgMod),
                GetWeaponLevelDmg(HullMaxDmg, HullMaxDmgMod));
        }

        public Sprite GetIcon()
        {
            return Icon;
        }

        /// <summary>
        /// Returns charge progress as a fraction, 0 just after firing and 1 when ready; a charge of
        /// 0.75 on a 1.5 rate gives 0.5. It can pass 1 if research lowers the rate after UpdateTime
        /// last capped the charge.
        /// </summary>
        public float GetRechargeTime()
        {
            return rechargeRemaining / RechargeRate;
        }

        public uint GetCost()
        {
            return PowerCost;
        }

        /// <summary>
        /// Looks up the damage research level for this turret type through the Turret research
        /// keys; the switch matches exact lowercase strings, and any other type or casing gets
        /// level 0.
        /// </summary>
        private int GetWeaponLevel()
        {
            int researchLevel = 0;
            switch (WeaponType)
            {
                case "flakcannon":
                    researchLevel = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.FlakCannon);
                    break;
                case "laser":
                    researchLevel = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.LaserTurret);
                    break;
                case "plasma":
                    researchLevel = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.PlasmaTurret);
                    break;
                case "ion":
                    researchLevel = ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.IonTurret);
                    break;
            }

            return researchLevel;
        }

        /// <summary>
        /// Returns the shared charge clip for this type, matched by exact string; the clips stay
        /// null until InitializeWeapons has run, and unlisted types get null.
        /// </summary>
        public AudioClip GetChargedWeaponSound()
        {
            if (WeaponType == "plasma")
            {
                return WeaponSystem.plasmaChargedClip;
            }
            if (WeaponType == "laser")
            {
                return WeaponSystem.laserChargedClip;
            }
            if (WeaponType == "ion")
            {
                return WeaponSystem.ionChargedClip;
            }
            if (WeaponType == "flakcannon")
            {
                return WeaponSystem.flakCannonChargedClip;
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetChargedWeaponSound, for the fire clips.
        /// </summary>
        public AudioClip GetFiredWeaponSound()
        {
            if (WeaponType == "plasma")
            {
                return WeaponSystem.plasmaFiredClip;
            }
            if (WeaponType == "laser")
            {
                return WeaponSystem.laserFiredClip;
            }
            if (WeaponType == "ion")
            {
                return WeaponSystem.ionFiredClip;
            }
            if (WeaponType == "flakcannon")
            {
                return WeaponSystem.flakCannonFiredClip;
            }

            return null;
        }

        static private Dictionary<string, int> bd;

    }

    /// <summary>
    /// Record for a fighter weapon: name, damage values, a prefab resource path and a mount
    /// texture.
    /// </summary>
    public class Weapon
    {
        public uint ShieldDmg;
        public uint HullDmg;
        public Texture2D WeaponTexture;
        public string WeaponName = string.Empty;
        public string GameObjectString = string.Empty;

        public Weapon(string name, WeaponSystem.WeaponTypes weaponType, uint shieldDmg, uint hullDmg, string gameObjectString, string weaponTextureString)
        {
            this.WeaponName = name;
            this.SetFiringMechanism(weaponType);
            this.ShieldDmg = shieldDmg;
            this.HullDmg = hullDmg;
            this.GameObjectString = gameObjectString;
            // The as cast leaves WeaponTexture null if the path holds no asset or one that is not
            // a Texture2D.
            this.WeaponTexture = Resources.Load(weaponTextureString) as Texture2D;
        }

        private void SetFiringMechanism(WeaponSystem.WeaponTypes weaponType)
        {
        }
    }

    /// <summary>
    /// Static registry shared by all callers; InitializeWeapons fills it once, and the
    /// WeaponsInitialized flag stops later calls from adding entries again.
    /// </summary>
    public static class WeaponSystem
    {

        public enum WeaponTypes
        {
            BULLET,
            MISSILE,
            LASER
        }

        public enum FiringMechanic
        {
            HEAT,
            ENERGY,
            LOCK
        }

        /// <summary>
        /// Fighter weapons by index; AvailableFighterWeapons is the set ChangeWeapon cycles
        /// through, and that method expects keys 0 to Count-1 with no gaps.
        /// </summary>
        private static Dictionary<int, Weapon> FighterWeapons = new Dictionary<int, Weapon>();
        private static Dictionary<int, Weapon> AvailableFighterWeapons = new Dictionary<int, Weapon>();

        //Battleship Shenanigans
        public const uint MaxBattleshipWeapons = 5;
        /// <summary>
        /// Battleship weapons keyed by the Id attribute of their XML node.
        /// </summary>
        static private Dictionary<uint, BattleshipWeapon> BattleshipWeapons = new Dictionary<uint, BattleshipWeapon>();

        static private bool WeaponsInitialized = false;

        public static AudioClip ionChargedClip;
        public static AudioClip ionFiredClip;
        public static AudioClip laserChargedClip;
        public static AudioClip laserFiredClip;
        public static AudioClip plasmaChargedClip;
        public static AudioClip plasmaFiredClip;
        public static AudioClip flakCannonChargedClip;
        public static AudioClip flakCannonFiredClip;

        /// <summary>
        /// Triggers initialization on first use, then returns the weapon with that Id, or null when
        /// none exists.
        /// </summary>
        public static BattleshipWeapon GetBattleshipWeapon(uint weaponId)
        {
            if (!WeaponsInitialized)
                InitializeWeapons();
            if (BattleshipWeapons.ContainsKey(weaponId))
                return BattleshipWeapons[weaponId];
            return null;
        }

        /// <summary>
        /// A missing BattleshipWeaponDefs resource leaves bindData null and the .text read throws,
        /// and malformed XML makes LoadXml throw, both before anything is registered.
        /// </summary>
        public static void InitializeWeapons()
        {
            if (!WeaponsInitialized)
            {
                //Start by Loading all the XML
                TextAsset bindData = (TextAsset)Resources.Load("GameData/BattleshipWeaponDefs", typeof(TextAsset));
                XmlDocument bdXML = new XmlDocument();
                bdXML.LoadXml(bindData.text);
                XmlNodeList nodes = bdXML.SelectNodes("/BattleshipWeapons/BattleshipWeapon");
                foreach (XmlNode node in nodes)
                {
                    BattleshipWeapon bw = new BattleshipWeapon(node);
                    // Dictionary.Add throws on a repeated Id, which stops loading before the flag
                    // is set.
                    BattleshipWeapons.Add(Convert.ToUInt32(node.Attributes["Id"].Value), bw);
                }

                // Both fighter weapons get the same keys in both dictionaries, so ChangeWeapon
                // cycles between indices 0 and 1.
                Weapon bullet = new Weapon("BULLET TEST", WeaponTypes.BULLET, 1, 5, "fighters/Effects/Bullets/BaseBullet", "fighters/Mounts/GunMount");

                Weapon missile = new Weapon("MISSLE TEST", WeaponTypes.MISSILE, 15, 15, "fighters/Effects/Bullets/SmokyRocket", "fighters/Mounts/MissileMount");

                FighterWeapons.Add(0, bullet);
                FighterWeapons.Add(1, missile);

                AvailableFighterWeapons.Add(0, bullet);
                AvailableFighterWeapons.Add(1, missile);

                WeaponsInitialized = true;

                ionChargedClip = Resources.Load("Sound/ionCharging") as AudioClip;
                ionFiredClip = Resources.Load("Sound/ionFire") as AudioClip;
                laserChargedClip = Resources.Load("Sound/laserCharging") as AudioClip;
                laserFiredClip = Resources.Load("Sound/laserFire") as AudioClip;
                plasmaChargedClip = Resources.Load("Sound/plasmaCharging") as AudioClip;
                plasmaFiredClip = Resources.Load("Sound/plasmaFire") as AudioClip;

                flakCannonFiredClip = Resources.Load("Sound/flakCannonFire") as AudioClip;
                flakCannonChargedClip = Resources.Load("Sound/flakCannonCharge") as AudioClip;

            }
        }

        /// <summary>
        /// Returns the recharge preview of the first battleship weapon whose type matches the
        /// recharge research key; dictionary order decides which one wins if several share a type.
        /// It does not initialize the registry, so before InitializeWeapons, or with no match, it
        /// returns an empty string.
        /// </summary>
        public static string GetNextBattleshipWeaponRecharge(uint newResearchLevel, ResearchShipWeapons shipWeaponType)
        {
            foreach (KeyValuePair<uint, BattleshipWeapon> entry in BattleshipWeapons)
            {
                if (entry.Value.WeaponType == "laser" && shipWeaponType == ResearchShipWeapons.LaserWeapons)
                {
                    return entry.Value.GetNextResearchRechargeText();
                }
                else if (entry.Value.WeaponType == "plasma" && shipWeaponType == ResearchShipWeapons.PlasmaWeapon)
                {
                    return entry.Value.GetNextResearchRechargeText();
                }
                else if (entry.Value.WeaponType == "ion" && shipWeaponType == ResearchShipWeapons.IonWeapons)
                {
                    return entry.Value.GetNextResearchRechargeText();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same search for the Turret damage research keys, flak cannon included, returning the
        /// next-level damage preview.
        /// </summary>
        public static string GetNextBattleshipWeaponStats(uint newResearchLevel, ResearchShipWeapons shipWeaponType)
        {
            foreach (KeyValuePair<uint, BattleshipWeapon> entry in BattleshipWeapons)
            {
                if (entry.Value.WeaponType == "flakcannon" && shipWeaponType == ResearchShipWeapons.FlakCannon)
                {
                    return entry.Value.GetNextResearchDmgText();
                }
                else if (entry.Value.WeaponType == "laser" && shipWeaponType == ResearchShipWeapons.LaserTurret)
                {
                    return entry.Value.GetNextResearchDmgText();
                }
                else if (entry.Value.WeaponType == "plasma" && shipWeaponType == ResearchShipWeapons.PlasmaTurret)
                {
                    return entry.Value.GetNextResearchDmgText();
                }
                else if (entry.Value.WeaponType == "ion" && shipWeaponType == ResearchShipWeapons.IonTurret)
                {
                    return entry.Value.GetNextResearchDmgText();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Matches rifle research keys to the battleship weapon of the same type and previews that
        /// weapon's stats with the rifle formula at the current rifle research level.
        /// </summary>
        public static string GetNextRifleWeaponStats(uint newResearchLevel, ResearchShipWeapons shipWeaponType)
        {
            foreach (KeyValuePair<uint, BattleshipWeapon> entry in BattleshipWeapons)
            {
                if (entry.Value.WeaponType == "laser" && shipWeaponType == ResearchShipWeapons.LaserRifle)
                {
                    return entry.Value.GetNextResearchRifleDmgText(ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.LaserRifle));
                }
                else if (entry.Value.WeaponType == "plasma" && shipWeaponType == ResearchShipWeapons.PlasmaRifle)
                {
                    return entry.Value.GetNextResearchRifleDmgText(ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.PlasmaRifle));
                }
                else if (entry.Value.WeaponType == "ion" && shipWeaponType == ResearchShipWeapons.IonRifle)
                {
                    return entry.Value.GetNextResearchRifleDmgText(ResearchSystem.GetResearchWeaponLevel(ResearchShipWeapons.IonRifle));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Steps to the previous or next available fighter weapon by key, wrapping at both ends:
        /// with keys 0 and 1, decreasing from 0 gives 1 and increasing from 1 gives 0. The match is
        /// by reference, and a weapon not in the set is returned unchanged.
        /// </summary>
        public static Weapon ChangeWeapon(Weapon currentWeapon, bool decreaseChoice)
        {
            foreach (KeyValuePair<int, Weapon> entry in AvailableFighterWeapons)
            {
                if (entry.Value == currentWeapon)
                {
                    if (decreaseChoice)
                    {
                        if (entry.Key == 0)
                        {
                            return AvailableFighterWeapons[AvailableFighterWeapons.Count - 1];
                        }
                        else
                        {
                            return AvailableFighterWeapons[entry.Key - 1];
                        }
                    }
                    else
                    {
                        if (entry.Key == (AvailableFighterWeapons.Count - 1))
                        {
                            return AvailableFighterWeapons[0];
                        }
                        else
                        {
                            return AvailableFighterWeapons[entry.Key + 1];
                        }
                    }
                }
            }

            return currentWeapon;
        }

        /// <summary>
        /// Indexes the fighter table directly, so an unknown id throws KeyNotFoundException; it
        /// does not run InitializeWeapons first.
        /// </summary>
        public static Weapon GetWeapon(int weaponId)
        {
            return FighterWeapons[weaponId];
        }
    }
}
