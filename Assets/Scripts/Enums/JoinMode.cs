// guild join mode, compared with the byte GetGuildSetting.joinMode
public static class JoinMode
{
    public const byte Free = 0;
    public const byte Null = 2;
}
