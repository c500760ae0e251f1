/*
 * Three fighter menu options, numbered 0 to 2.
 */
namespace shipSelection
{

    public enum FighterMenuOptions
    {
        FighterStatus=0,
        FighterWeapons,
        FighterSubsystems
    }


}
