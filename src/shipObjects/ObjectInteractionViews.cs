/*
 * Five object interaction views, explicitly numbered 0 to 4.
 */
namespace shipObjects
{

    public enum ObjectInteractionViews
    {
        Durability=0,
        ShipAssignment=1,
        PilotAssignment=2,
        ShipPowerMonitor=3,
        ShipOutputMonitor=4
    }

}
