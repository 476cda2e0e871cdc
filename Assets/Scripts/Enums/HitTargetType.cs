/// <summary>
/// Two hit targets; MySelf is an alias equal to Self.
/// </summary>
public enum HitTargetType
{
    Defender = 0,
    Self = 1,

    MySelf = Self,
}
