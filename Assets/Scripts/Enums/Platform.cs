// platform ids GameConfig.PLATFORM is compared with
public static class Platform
{
    public const SDKPlatform Facebook = SDKPlatform.Facebook;
    public const SDKPlatform GUEST = SDKPlatform.Guest;
}
