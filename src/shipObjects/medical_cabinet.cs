/*
 * Passive two-cell medical room fixture with no use, interaction or status behaviour of its own.
 */
using Globals;

namespace shipObjects
{
    public class medical_cabinet : ship_object
    {
        public medical_cabinet()
        {
            setSize(2);
            roomType = 18;
            objectType = ObjectList.ObjectTypes.MEDICAL_CABINET;
            name = "Medical Cabinet";
        }
    }
}
