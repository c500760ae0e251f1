/// <summary>
/// Build indices of the scenes. The intro scene also serves as the ship intermission: a new ship is
/// chosen there.
/// </summary>
public enum GameScenes
{
    MainMenu = 1,
    ShipIntermission = 2,
    LoadedGame = 4
}
