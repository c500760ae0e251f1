/*
 * A grid cell for pathfinding: an x and y position, an occupied flag with getter and setter, and
 * the floorValue and roomType codes that decide whether a step onto it is allowed. shipFloor
 * starts at 0.
 */
namespace PathFinding
{
    public class tile
    {
        public bool isOccupied;
        public int xLoc;
        public int yLoc;
        public int floorValue;
        public int roomType;
        public int shipFloor = 0;

        public tile()
        {
        }

        public tile(int aXLocation, int aYLocation, bool aOccupied)
        {
            xLoc = aXLocation;
            yLoc = aYLocation;
            isOccupied = aOccupied;
        }

        public void setOccupied(bool aOccupiedSetting)
        {
            isOccupied = aOccupiedSetting;
        }

        public bool getOccupied()
        {
            return isOccupied;
        }
    }
}
