/*
 * A non-selectable, size-2 wall poster for room type 2 that always returns a 0.25 bonus.
 */
namespace shipObjects
{
	public class poster_workout : ship_object
	{
		public poster_workout ()
		{
			setSize (2);
			roomType = 2;
			objectType = Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT;

			name = "Workout Poster";
			isWallObject = true;
			IsSelectable = false;
		}

		public override double GetBonus ()
		{
			return 0.25;
		}
	}
}
