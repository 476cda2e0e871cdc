/// <summary>
/// Skill slots valued -1 to 3; the aliases are shifted by one, so One is NONE and Two is Skill0.
/// </summary>
public enum SkillPos
{
    NONE = -1,
    Skill0 = 0,
    Skill1 = 1,
    Skill2 = 2,
    Skill3 = 3,

    One = NONE,
    Two = Skill0, ACTIVITY_1 = Skill0, First = Skill0, A = Skill0,
    Three = Skill1, PASSIVE_1 = Skill1, Second = Skill1, B = Skill1,
    Four = Skill2, ACTIVITY_2 = Skill2,
    Five = Skill3, PASSIVE_2 = Skill3,
}
