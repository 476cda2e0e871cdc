// resource bundle names read through ResPathData
public static class ResPathData
{
    public const string ANIMATION = "ANIMATION";
}
