/// <summary>
/// Like BarrierCombineStruct, but with a single EndTime in place of the Dir array.
/// </summary>
public struct RewardCombineStruct
{
    public string ID;
    public int[] BallID;
    public int[] HitCont;
    public int EndTime;
    public int[] Coin;
}
