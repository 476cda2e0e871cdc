/// <summary>
/// Extra immunity kinds with consecutive values 0 to 15; None is the zero default.
/// </summary>
public enum ImunityTypeExt
{
    None = 0,
    Skill1 = 1,
    Skill2 = 2,
    Skill3 = 3,
    Skill4 = 4,
    Skill5 = 5,
    Bomb = 6,
    Lock = 7,
    Net = 8,
    Persuade = 9,
    Freeze = 10,
    Exile = 11,
    Imprison = 12,
    ImunityToBallistic = 13,
    PABODY = 14,
    Supress = 15,
}
