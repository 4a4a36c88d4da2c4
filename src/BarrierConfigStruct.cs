/// <summary>
/// Plain data record of per-barrier tuning values keyed by a string ID: physics doubles such as
/// Force, GravityScale and RotateSpeed, a DivideCount with DivideIDs, and Scales.
/// </summary>
public struct BarrierConfigStruct
{
    public string ID;
    public double Force;
    public double GravityScale;
    public double SideForce;
    public double DivideSideForce;
    public double DivideUpForce;
    public double RotateSpeed;
    public int DivideCount;
    public double[] Scales;
    public double DOMoveSpeed;
    public double HitEffect;
    public double HitRate;
    public int[] DivideIDs;
    public int ShowValue;
}
