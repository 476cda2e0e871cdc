/// <summary>
/// Login ways numbered 1 to 3; no member has the value zero.
/// </summary>
public enum LoginWay
{
    VISITOR = 1,
    MOBILE_NAME = 2,
    MOBILE_QUICK = 3,
}
