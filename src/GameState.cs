/// <summary>
/// The game's phases Main, Gaming, Pass, Result and Defeat, numbered from zero in that order.
/// </summary>
public enum GameState
{
    Main,
    Gaming,
    Pass,
    Result,
    Defeat
}
