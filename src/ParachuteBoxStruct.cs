/// <summary>
/// Plain data record for a parachute box: ID, GravityScale, ShowValue, box and parachute angles and
/// speeds, and FlashTime.
/// </summary>
public struct ParachuteBoxStruct
{
    public string ID;
    public double GravityScale;
    public int ShowValue;

    public double BoxAngle;
    public double BoxSpeed;
    public double ParachuteAngle;
    public double ParachuteSpeed;
    public double FlashTime;
}
