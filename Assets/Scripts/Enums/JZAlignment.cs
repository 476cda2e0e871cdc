/// <summary>
/// Three alignments valued 0 to 2; the default value is Left.
/// </summary>
public enum JZAlignment
{
    Left = 0,
    center = 1,
    right = 2,
}
