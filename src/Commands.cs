/// <summary>
/// String constants naming game flow notifications, from main screen and start through pass, next,
/// fail, continue, hurt, result and upgrade; every value equals its constant's name.
/// </summary>
public static class Commands
{
    public const string GAME_MAIN = "GAME_MAIN";
    public const string GAME_START = "GAME_START";
    public const string GAME_PASS = "GAME_PASS";
    public const string GAME_NEXT = "GAME_NEXT";
    public const string GAME_FAIL = "GAME_FAIL";
    public const string GAME_UPGRADE= "GAME_UPGRADE";
    public const string GAME_CONTINUE= "GAME_CONTINUE";
    public const string GAME_HURT= "GAME_HURT";
    public const string GAME_RESULT = "GAME_RESULT";
    public const string GAME_AD_UPGRADE= "GAME_AD_UPGRADE";
}
