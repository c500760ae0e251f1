/*
 * Non-selectable one-tile decoration that adds 0.5 to each bar fun increase through GetBonus when
 * it is in the bar's room.
 */
namespace shipObjects
{
    internal class plastic_shrub : ship_object
    {
        public plastic_shrub()
        {
            setSize(1);
            roomType = 28;
            name = "Plastic Shrub";
            IsSelectable = false;
        }

        public override double GetBonus()
        {
            return .5;
        }
    }
}
