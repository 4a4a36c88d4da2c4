/// <summary>
/// Same field layout as BarrierCombine2Struct: a string ID plus BallID, HitCont, Dir and Coin
/// integer arrays, with no methods.
/// </summary>
public struct BarrierCombineStruct
{
    public string ID;
    public int[] BallID;
    public int[] HitCont;
    public int[] Dir;
    public int[] Coin;
}
