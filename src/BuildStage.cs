/// <summary>
/// Two build stages; Production, the first member, is the default value.
/// </summary>
public enum BuildStage
{
    Production,
    Development
}
