/// <summary>
/// Two star sprite kinds; the default value is Star.
/// </summary>
public enum StarSpriteType
{
    Star = 0,
    Bomb = 1,
}
