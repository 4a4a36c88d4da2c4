// Stand-in for the ad SDK's C# side: the version base class that HippoSDKVersion reports through.
public abstract class Version
{
    public abstract string Number { get; }
}
