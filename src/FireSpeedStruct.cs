/// <summary>
/// Plain data record for one fire speed upgrade step: Level, an integer Count and its Cost.
/// </summary>
public struct FireSpeedStruct
{
    public int Level;
    public int Count;
    public int Cost;
}
