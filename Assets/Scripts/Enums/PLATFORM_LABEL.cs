/// <summary>
/// A platform label constant; KONGREGATE equals SDKPlatform.LORVARA_Kongregate_Web.
/// </summary>
public static class PLATFORM_LABEL
{
    public const SDKPlatform KONGREGATE = SDKPlatform.LORVARA_Kongregate_Web;
}
