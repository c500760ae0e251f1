/*
 * Names eleven icon kinds, numbered 0 to 10 in order.
 */
namespace Icons
{
	public enum Icon
	{

		SHIELD = 0,
		WEAPON,
		FIXING,
		TIME,
		CLEAN,
		SELECTION,
		FUN,
		TOILET,
		EAT,
		HEAL,
		SLEEP
		
	};
	
}
