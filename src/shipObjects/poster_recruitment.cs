/*
 * A non-selectable, size-2 wall poster for room type 2, whose GetBonus always returns 0.25.
 */
namespace shipObjects
{
	public class poster_recruitment : ship_object
	{
		public poster_recruitment ()
		{
			setSize (2);
			roomType = 2;
			objectType = Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT;

			name = "Recruitment Poster";
			isWallObject = true;
			IsSelectable = false;
		}

		public override double GetBonus ()
		{
			return 0.25;
		}
	}
}
