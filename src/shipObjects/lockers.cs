/*
 * A unique, non-selectable, size-3 crew-room object fixed to unique location 0, whose GetBonus
 * always returns 0.55.
 */
namespace shipObjects
{
	public class lockers : ship_object
	{
		public lockers ()
		{
			setSize (3);
			roomType = 2;
			objectType = Globals.ObjectList.ObjectTypes.LOCKERS;

			// this is a unique object
			isUnique = true;
			name = "Crew Lockers";
			IsUniqueLoc = true;
			IsSelectable = false;
			uniqueLoc = 0;   
		}

		public override double GetBonus ()
		{
			return 0.55;
		}
	}
}
