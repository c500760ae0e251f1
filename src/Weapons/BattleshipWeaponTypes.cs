/*
 * Empty is 0; the weapon kinds Ion to FlakCannon take 1 to 4.
 */
namespace Weapons
{

    public enum BattleshipWeaponTypes
    {
        Empty=0,
        Ion=1, 
        Plasma,
        Laser,
        FlakCannon,
        
    };

}
