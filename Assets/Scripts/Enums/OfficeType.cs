/// <summary>
/// Two office ranks valued 1 and 2; the zero value is unnamed.
/// </summary>
public enum OfficeType
{
    President = 1,
    ELite = 2,
}
