/*
 * Decorative wall object of size 3 that overrides nothing, so the base class's use, status and
 * interaction defaults apply.
 */
using Globals;

namespace shipObjects
{
    public class electric_cell : ship_object
    {
        public electric_cell()
        {
            setSize(3);
            roomType = 10;
            objectType = ObjectList.ObjectTypes.ELECTRIC_CELL_WALL;
            userLayerMod--;
            isWallObject = true;
            name = "Electric Cell";
        }
    }
}
