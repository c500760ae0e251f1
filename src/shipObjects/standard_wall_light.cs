/*
 * Non-selectable one-tile wall decoration with room type 28; it only sets placement data and
 * overrides no behaviour.
 */
namespace shipObjects
{
    public class standard_wall_light : ship_object
    {
        public standard_wall_light()
        {
            setSize(1);
            roomType = 28;
            name = "Standard Wall Light";
            isWallObject = true;
            IsSelectable = false;
        }
    }
}
