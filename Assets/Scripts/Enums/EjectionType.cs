/// <summary>
/// Two effect kinds; a default value reads as Buff.
/// </summary>
public enum EjectionType
{
    Buff = 0,
    Debuff = 1,
}
