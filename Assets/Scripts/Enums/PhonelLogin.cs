// GameConfig.LOGINWAY values (SDKFactory: 1 = Android SDK)
public static class PhonelLogin
{
    public static class LoginWay
    {
        public const int Android = 1;
    }
}
