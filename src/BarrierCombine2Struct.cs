/// <summary>
/// Plain data record holding a string ID plus BallID, HitCont, Dir and Coin integer arrays, with no
/// behaviour.
/// </summary>
public struct BarrierCombine2Struct
{
    public string ID;
    public int[] BallID;
    public int[] HitCont;
    public int[] Dir;
    public int[] Coin;
}
