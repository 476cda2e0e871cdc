/// <summary>
/// Languages valued 0 to 3, plus three aliases that share those values.
/// </summary>
public enum Language
{
    ZH_CN = 0,
    EN_US = 1,
    RU_RU = 2,
    Elsewhere = 3,

    Chinese = ZH_CN,
    US = EN_US,
    RU = RU_RU,
}
