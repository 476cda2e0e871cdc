/// <summary>
/// Holds the code type enum: exchange codes are 0 and invitation codes 1.
/// </summary>
public static class Global
{
    public enum CodeType
    {
        Exchange = 0,
        Invitation = 1,
    }
}
