/// <summary>
/// Plain data record for one fire power upgrade step: Level, a double Power value and its Cost.
/// </summary>
public struct FirePowerStruct
{
    public int Level;
    public double Power;
    public int Cost;
}
