/// <summary>
/// View name constants for the main, battle, result, background, property, grade and item tutorial
/// screens, each value equal to its constant's name.
/// </summary>
public static class Views
{
    public const string MAIN_VIEW = "MAIN_VIEW";
    public const string BATTLE_VIEW = "BATTLE_VIEW";
    public const string RESULT_VIEW = "RESULT_VIEW";
    public const string BACKGROUND_VIEW = "BACKGROUND_VIEW";
    public const string PROPERTY_VIEW = "PROPERTY_VIEW";
    public const string GRADE_VIEW = "GRADE_VIEW";
    public const string ITEMTUTORIAL_VIEW = "ITEMTUTORIAL_VIEW";
}
