/*
 * Five build selection modes, explicitly numbered 0 to 4.
 */
namespace shipSelection
{

    public enum BuildSelections
    {
        WallSelection=0,
        ObjectSelection=1,
        DestroySelection=2,
        PowerArmorSelection=3,
        TurretSelection=4
    };

}
