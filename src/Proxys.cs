/// <summary>
/// Proxy name constants MAIN and GAMING, each value matching its name.
/// </summary>
public static class Proxys
{
    public const string MAIN = "MAIN";
    public const string GAMING = "GAMING";
}
