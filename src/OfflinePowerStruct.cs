/// <summary>
/// Plain data record for one offline earnings step: Level, a double Power value and its Cost.
/// </summary>
public struct OfflinePowerStruct
{
    public int Level;
    public double Power;
    public int Cost;
}
