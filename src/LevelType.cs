/// <summary>
/// Level categories: Common is zero and Reward follows as one.
/// </summary>
public enum LevelType
{
    Common = 0,
    Reward
}
