/*
 * Names four fighter classes, numbered 0 to 3 in declaration order.
 */
namespace Globals
{
	 
	public static class FighterList
	{
		public enum FighterTypes{
			HEAVY = 0,
			LIGHT,
			MEDIUM,
			BOMBER
		};
		
	}
	
}
