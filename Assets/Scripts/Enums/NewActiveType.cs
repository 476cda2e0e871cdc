// NewActivityManager activity ids
public static class NewActiveType
{
    public const int firstReCharge = 1000;
}
