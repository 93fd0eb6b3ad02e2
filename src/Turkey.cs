/// <summary>
/// Plays the response's audio as Halloween does.
/// </summary>
public class Turkey : Halloween
{
}
