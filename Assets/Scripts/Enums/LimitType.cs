/// <summary>
/// Limit kinds; only Level, value 1, exists, and zero is unnamed.
/// </summary>
public enum LimitType
{
    Level = 1,
}
