// resource bundle names read through PathCfg
public static class PathCfg
{
    public const string texturePath = "TEXTURE";
}
