/// <summary>
/// Two platform values, Android and iOS, with no other members.
/// </summary>
public enum Plateform
{
    Android,
    iOS
}
