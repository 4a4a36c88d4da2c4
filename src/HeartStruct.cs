/// <summary>
/// Plain data record for one heart upgrade step: Level, a double Power value and its Cost.
/// </summary>
public struct HeartStruct
{
    public int Level;
    public double Power;
    public int Cost;
}
