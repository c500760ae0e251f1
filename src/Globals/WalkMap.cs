/*
 * Labels for walk-map cells. Each room is followed by its entrance, so for rooms from 0 to 21 an
 * entrance is its room's value plus one, e.g. BAR 4 and BAR_ENTRANCE 5.
 */
namespace Globals
{
	
	public static class WalkMap
	{
		
		public enum walkPositions
		{
			COMMAND_DECK = 0,
			COMMAND_DECK_ENTRANCE,
			CREW_QUARTERS,
			CREW_QUARTERS_ENTRANCE,
			BAR,
			BAR_ENTRANCE,
			BATHROOM,
			BATHROOM_ENTRANCE,
            BRIEFING_ROOM,
            BRIEFING_ROOM_ENTRANCE,
            BRIG,
            BRIG_ENTRANCE,
            CAFETERIA,
            CAFETERIA_ENTRANCE,
            CAPTAIN_ROOM,
            CAPTAIN_ROOM_ENTRANCE,
            ENGINES,
            ENGINES_ENTRANCE,
            MEDICAL,
            MEDICAL_ENTRANCE,
            HANGAR,
            HANGAR_ENTRANCE,
            WALKWAY,
            SHIP_WALKWAY,
            SHIP_OBJECT,
            SHIP_HALF_OBJECT,
            ROOM_WALL,
            TUNNEL_ENTRANCE,
            ALL_ROOMS,
            /// <summary>
            /// Stairs and walkability markers are pinned to 97–100, clear of the consecutive values
            /// ending at ALL_ROOMS = 28.
            /// </summary>
            STAIRS_UP = 97,
            STAIRS_DOWN = 98,

			UNWALKABLE = 99,
			WALKABLE = 100
		
		};
		
	}
	
}
