/*
 * A non-selectable, size-2 wall poster whose fixed 0.25 bonus game_board adds to fun, once for
 * each copy in the room.
 */
namespace shipObjects
{
	public class poster_female_bathing_suit : ship_object
	{
		public poster_female_bathing_suit ()
		{
			setSize (2);
			roomType = 2;
			objectType = Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT;

			name = "Swimsuit Poster";
			isWallObject = true;
			IsSelectable = false;
		}

		public override double GetBonus ()
		{
			return 0.25;
		}
	}
}
