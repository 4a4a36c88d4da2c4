/*
 * Plain data record for one level: Type, CombineIDs, InitPos, BgID, BarrierID and ShowBound.
 */
using System;

public struct LevelStruct
{
    public string ID;
    public int Type;
    public int[] CombineIDs;
    public double[] InitPos;
    public int BgID;
    public int BarrierID;
    public int ShowBound;
}
