/*
 * Non-selectable one-tile decoration whose 0.5 bonus is added to each fun increase when bar_object
 * sums GetBonus over its room's objects.
 */
namespace shipObjects
{
    internal class plastic_flowerTree : ship_object
    {
        public plastic_flowerTree()
        {
            setSize(1);
            roomType = 28;
            name = "Plastic Flower Tree";
            IsSelectable = false;
        }

        public override double GetBonus()
        {
            return .5;
        }
    }
}
