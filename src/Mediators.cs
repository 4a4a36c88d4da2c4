/// <summary>
/// Names used for mediators and view notifications: screen names such as MAIN, BATTLE and RESULT,
/// plus init, hide, hand tween, tutorial, progress, ice, continue, score, coin and heart messages.
/// Every value equals its constant's name except BATTLE_VIEW_INIT, whose value is "BATTLE_INIT", so
/// anything that matches notifications by string must use that text. MAIN holds the same string as
/// Proxys.MAIN.
/// </summary>
public static class Mediators
{
	public const string MAIN = "MAIN";
	public const string BATTLE = "BATTLE";
    public const string RESULT = "RESULT";
    public const string BACKGROUND = "BACKGROUND";
    public const string PROPERTY = "PROPERTY";
    public const string GRADE = "GRADE";
    public const string ITEM_TUTORIAL = "ITEM_TUTORIAL";

    public const string MAIN_INIT = "MAIN_INIT";
    public const string MAIN_HIDE = "MAIN_HIDE";
    public const string MAIN_HANDTWEEN = "MAIN_HANDTWEEN";
    public const string MAIN_TUTORIAL_SET_ACTIVE = "MAIN_TUTORIAL_SET_ACTIVE";

    public const string PROPERTY_INIT = "PROPERTY_INIT";

    public const string BG_INIT = "BG_INIT";
	public const string BATTLE_VIEW_INIT = "BATTLE_INIT";
	public const string BATTLE_SET_PROGRESS = "BATTLE_SET_PROGRESS";
	public const string BATTLE_SET_PROGRESS_TIMER = "BATTLE_SET_PROGRESS_TIMER";
	public const string BATTLE_SET_ICE = "BATTLE_SET_ICE";
	public const string CONTINUE_INIT = "CONTINUE_INIT";


    public const string RESULT_INIT = "RESULT_INIT";
    public const string PASS_WOMMAN_INIT = "PASS_WOMMAN_INIT";


    public const string SET_SCORE = "SET_SCORE";
    public const string SET_COIN = "SET_COIN";
    public const string SET_TEMPCOIN = "SET_TEMPCOIN";
    public const string SET_HEART = "SET_HEART";

}
