/// <summary>
/// Plain data record for a coin entry: string ID, ItemType, Cost, Probability, and rotate and
/// disappear speeds.
/// </summary>
public struct CoinStruct
{
    public string ID;
    public int ItemType;
    public int Cost;
    public double RotateSpeed;
    public double DisappearSpeed;
    public int Probability;
}
