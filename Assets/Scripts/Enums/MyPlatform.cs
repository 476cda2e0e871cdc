// numeric platform ids: 10007 Kongregate (Kreds), 11004 QQ Zone (Q points)
public static class MyPlatform
{
    public const SDKPlatform TYPE_10007 = SDKPlatform.LORVARA_Kongregate_Web;
    public const SDKPlatform TYPE_11004 = SDKPlatform.DORVEVIA_QQZONE_WEB;
}
