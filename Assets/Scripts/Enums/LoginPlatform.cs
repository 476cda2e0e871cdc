/// <summary>
/// A platform constant equal to SDKPlatform.Facebook, under this name.
/// </summary>
public static class LoginPlatform
{
    public const SDKPlatform Faccebook = SDKPlatform.Facebook;
}
