/// <summary>
/// Upgradeable properties FireSpeed, FirePower, Heart and Offline, numbered zero to three.
/// </summary>
public enum Property
{
    FireSpeed,
    FirePower,
    Heart,
    Offline
}
